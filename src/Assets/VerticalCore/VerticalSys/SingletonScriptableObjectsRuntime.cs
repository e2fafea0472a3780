/*
 * A scene component that passes each of its own Unity lifecycle calls on to every loaded singleton
 * asset.
 */
using System;
using UnityEngine;

namespace VerticalSys
{
    public class SingletonScriptableObjectsRuntime : MonoBehaviour
    {
        void Awake() { forEachLoaded(s => s.MonoBehaviourAwake()); }
        void Start() { forEachLoaded(s => s.Start()); }
        void Update() { forEachLoaded(s => s.Update()); }
        void LateUpdate() { forEachLoaded(s => s.LateUpdate()); }
        void FixedUpdate() { forEachLoaded(s => s.FixedUpdate()); }
        void OnApplicationQuit() { forEachLoaded(s => s.OnApplicationQuit()); }

        void forEachLoaded(Action<SingletonScriptableObject> action)
        {
            // Destroyed assets compare equal to null in Unity, so they are pruned first; the copy
            // lets a hook load new singletons during the loop.
            SingletonScriptableObject.loaded.RemoveAll(s => s == null);
            foreach (SingletonScriptableObject s in SingletonScriptableObject.loaded.ToArray()) action(s);
        }
    }
}
