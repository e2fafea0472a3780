/*
 * A ScriptableObject that holds one value and notifies listeners when it changes. The setter
 * clamps the value and ignores it if it equals the current one. Otherwise it saves the old value
 * in lastValue and calls the plain listeners, then the value listeners. Enabling the asset resets
 * it to initialValue through the same setter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VerticalSys
{
    public abstract class GameVariable<T> : ScriptableObject
    {
        public T initialValue;
        [NonSerialized] public T lastValue;

        T currentValue;
        readonly List<Action> listeners = new List<Action>();
        readonly List<Action<T>> valueListeners = new List<Action<T>>();

        public T Value
        {
            get { return currentValue; }
            set
            {
                T newValue = clamp(value);
                // Equal assignments return early, so listeners hear only real changes; setting 5
                // twice in a row notifies once.
                if (EqualityComparer<T>.Default.Equals(newValue, currentValue)) return;
                lastValue = currentValue;
                currentValue = newValue;
                foreach (Action l in listeners.ToArray()) l();
                foreach (Action<T> l in valueListeners.ToArray()) l(currentValue);
            }
        }

        void OnEnable()
        {
            reset();
        }

        protected virtual T clamp(T value) { return value; }

        public void reset()
        {
            Value = initialValue;
        }

        public void register(Action listener) { listeners.Add(listener); }
        public void register(Action<T> listener) { valueListeners.Add(listener); }
        public void unregister(Action listener) { listeners.Remove(listener); }
        public void unregister(Action<T> listener) { valueListeners.Remove(listener); }

        public override string ToString()
        {
            return currentValue.ToString();
        }
    }
}
