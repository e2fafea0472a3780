// Stand-in of Unity's engine core (UnityEngine): objects, game objects, components, messages found by name,
// Instantiate/Destroy and the frame that the host runs. Written for the game's scripts, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal static readonly HashSet<Object> live = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        internal bool destroyed;
        string objectName = "";

        public Object() { live.Add(this); }

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.destroyTree();
            else if (obj is Transform t) t.gameObject.destroyTree();
            else if (obj is Component c) c.gameObject.destroyComponent(c);
            else { Messages.Send(obj, "OnDisable"); Messages.Send(obj, "OnDestroy"); obj.markDestroyed(); }
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity keeps the target's object alive when a new
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal void markDestroyed() { destroyed = true; live.Remove(this); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type);
            Cloner.initSerialized(so);
            so.load();
            return so;
        }

        // The way the host loads an asset as Unity does: its fields first, then Awake and OnEnable.
        public static T LoadAsset<T>(string name, Action<T> fill = null) where T : ScriptableObject, new()
        {
            var so = new T { name = name };
            Cloner.initSerialized(so);
            fill?.Invoke(so);
            so.load();
            return so;
        }

        internal void load()
        {
            Messages.Send(this, "Awake");
            Messages.Send(this, "OnEnable");
        }
    }

    public static class Resources
    {
        public static Object[] FindObjectsOfTypeAll(Type type) => Object.live.Where(o => type.IsInstanceOfType(o) && !o.destroyed).ToArray();
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessageUpwards(methodName, value, options);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;
        internal bool awoken, running, started;

        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled != value) { isEnabled = value; if (gameObject != null) gameObject.refreshTree(); } }
        }
        public bool isActiveAndEnabled => running;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            coroutines.Add(c);
            c.step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName, 0).Invoke(this, null));
        public void StopAllCoroutines() => coroutines.Clear();
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator routine;
        readonly int startFrame = Time.frameCount;
        float waitUntil;
        internal bool done;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        internal void step(bool fromLoop = false)
        {
            if (done || Time.time < waitUntil || (fromLoop && startFrame == Time.frameCount)) return;
            if (!routine.MoveNext()) { done = true; return; }
            // Only WaitForSeconds delays the routine here; any other yielded value, including a
            // Coroutine, lets it resume on the next frame, whereas Unity waits for a yielded
            // Coroutine to finish.
            if (routine.Current is WaitForSeconds w) waitUntil = Time.time + w.seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } public string fileName { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            if (cache.TryGetValue((type, name, argCount), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == argCount || (argCount == 1 && m.GetParameters().Length == 0)));
            return cache[(type, name, argCount)] = found;
        }

        internal static bool Send(object target, string name, object arg = null, bool withArg = false)
        {
            var m = Find(target.GetType(), name, withArg ? 1 : 0);
            if (m == null) return false;
            object result = null;
            Engine.guard(() => result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null));
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }
    }

    // The frame and the state that Unity's player loop keeps. The host drives it.
    public static class Engine
    {
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            var snapshot = behaviours.Where(b => b.running).ToList();
            foreach (var b in snapshot.Where(b => !b.started)) { b.started = true; Messages.Send(b, "Start"); }
            foreach (var b in snapshot.Where(b => b.running)) Messages.Send(b, "Update");
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.mb) Messages.Send(inv.mb, inv.method);
            }
            foreach (var mb in snapshot.OfType<MonoBehaviour>().Where(b => b.running))
                foreach (var c in mb.coroutines.ToList()) { guard(() => c.step(true)); if (c.done) mb.coroutines.Remove(c); }
            DG.Tweening.DOTween.update(Time.deltaTime);
            foreach (var b in snapshot.Where(b => b.running)) Messages.Send(b, "LateUpdate");
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList()) { destroyQueue.Remove(d); Object.DestroyImmediate(d.obj); }
            Input.endFrame();
        }

        // As Unity does for a script's call: an exception is logged and the frame goes on.
        internal static void guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        // Sends a message such as OnApplicationQuit or OnApplicationFocus to every running behaviour.
        public static void Broadcast(string message, object arg = null)
        {
            foreach (var b in behaviours.Where(b => b.running).ToList()) Messages.Send(b, message, arg, arg != null);
        }

        public static void Reset()
        {
            foreach (var o in Object.live.ToList()) o.markDestroyed();
            behaviours.Clear(); destroyQueue.Clear(); invokes.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            AudioSource.played.Clear();
            Time.time = 0; Time.timeScale = 1;
            Input.endFrame(); Input.mousePosition = Vector3.zero;
        }
    }

    static class Cloner
    {
        // As Unity's serializer does, a new object's serialized events and lists are never null.
        internal static void initSerialized(object o)
        {
            // Only public fields are filled in this stub, so a private [SerializeField] list or
            // event stays null, unlike Unity, whose serializer treats such a field as it does a
            // public one.
            foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(o) == null && !f.IsNotSerialized && (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))))
                    f.SetValue(o, Activator.CreateInstance(f.FieldType));
        }

        internal static Object Clone(Object original)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType());
                copy.name = so.name + "(Clone)";
                copyFields(so, copy, new Dictionary<Object, Object>());
                copy.load();
                return copy;
            }
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = cloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map) if (pair.Key is Component) copyFields(pair.Key, pair.Value, map);
            clone.refreshTree();
            return map[original];
        }

        static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.activeSelfValue = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parentTransform = parent;
            parent?.children.Add(go.transform);
            foreach (var comp in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(comp.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                if (copy is Behaviour b) Engine.behaviours.Add(b);
                map[comp] = copy;
            }
            foreach (var child in source.transform.children) cloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void copyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(ScriptableObject) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly) continue;
                    f.SetValue(to, copyValue(f.GetValue(from), map));
                }
        }

        static object copyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Events.UnityEventBase e: return e.cloneWith(o => (Object)copyValue(o, map));
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(copyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(copyValue(item, map));
                    return copy;
                // Any other reference, such as an instance of a serializable class like
                // AnimationCurve or RectOffset, is shared between the original and the clone,
                // whereas Unity's Instantiate gives the clone its own copy of serializable class
                // fields.
                default: return value;
            }
        }
    }
}
