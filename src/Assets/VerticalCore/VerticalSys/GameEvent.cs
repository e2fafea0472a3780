/*
 * A ScriptableObject event channel. Listeners register with or without an object argument. Raise
 * first stores the argument in parameterObject, then calls the plain listeners, then the ones that
 * take the argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VerticalSys
{
    [CreateAssetMenu(menuName = "VerticalSys/GameEvent")]
    public class GameEvent : ScriptableObject
    {
        [NonSerialized] public UnityEngine.Object parameterObject;

        readonly List<Action> listeners = new List<Action>();
        readonly List<Action<UnityEngine.Object>> parameterListeners = new List<Action<UnityEngine.Object>>();

        public void Raise()
        {
            Raise(null);
        }

        public void Raise(UnityEngine.Object parameter)
        {
            parameterObject = parameter;
            // Looping over copies lets a listener register or unregister during a raise without
            // breaking the loop; such a change takes effect from the next raise.
            foreach (Action l in listeners.ToArray()) l();
            foreach (Action<UnityEngine.Object> l in parameterListeners.ToArray()) l(parameter);
        }

        public void register(Action listener) { listeners.Add(listener); }
        public void register(Action<UnityEngine.Object> listener) { parameterListeners.Add(listener); }
        public void unregister(Action listener) { listeners.Remove(listener); }
        public void unregister(Action<UnityEngine.Object> listener) { parameterListeners.Remove(listener); }
    }
}
