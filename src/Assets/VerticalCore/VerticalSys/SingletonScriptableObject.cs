/*
 * Gives ScriptableObject managers a lazily found single instance and engine-style hooks. Each
 * instance adds itself to a shared list on Awake, and the runtime component walks that list to
 * pass on Awake, Start, per-frame and quit calls. Instance takes the first loaded object of the
 * type found in memory and caches it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VerticalSys
{
    public abstract class SingletonScriptableObject : ScriptableObject
    {
        internal static readonly List<SingletonScriptableObject> loaded = new List<SingletonScriptableObject>();

        void Awake()
        {
            loaded.Add(this);
            ScriptableObjectAwake();
        }

        public virtual void ScriptableObjectAwake() { }
        public virtual void MonoBehaviourAwake() { }
        public virtual void Start() { }
        public virtual void Update() { }
        public virtual void LateUpdate() { }
        public virtual void FixedUpdate() { }
        public virtual void OnApplicationQuit() { }
    }

    public abstract class SingletonScriptableObject<T> : SingletonScriptableObject where T : SingletonScriptableObject<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.FindObjectsOfTypeAll<T>().FirstOrDefault();
                }
                return instance;
            }
        }
    }
}
