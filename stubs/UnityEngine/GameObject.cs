// Stand-in of Unity's GameObject, Transform and RectTransform (flat 2D, no layout engine). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        public RectTransform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, unlike Unity, where a new GameObject gets a
            // plain Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            refreshTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform)) return transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            Cloner.initSerialized(c);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) { Engine.behaviours.Add(b); refreshTree(); }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.tree().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in components.ToList()) received |= Messages.Send(c, methodName, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components.ToList()) received |= Messages.Send(c, methodName, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver on " + name);
        }

        // Awake for every object of this tree that became active, then OnEnable and OnDisable as they changed.
        internal void refreshTree()
        {
            var tree = transform.tree().SelectMany(t => t.gameObject.components.OfType<Behaviour>()).ToList();
            foreach (var b in tree.Where(b => !b.awoken && b.gameObject.activeInHierarchy)) { b.awoken = true; Messages.Send(b, "Awake"); }
            foreach (var b in tree)
            {
                bool run = b.gameObject.activeInHierarchy && b.enabled && !b.destroyed;
                if (run && !b.running) { b.running = true; Messages.Send(b, "OnEnable"); }
                else if (!run && b.running) { b.running = false; Messages.Send(b, "OnDisable"); }
            }
        }

        internal void destroyTree()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToList()) child.gameObject.destroyTree();
            foreach (var c in components.ToList()) destroyComponent(c);
            transform.SetParent(null);
            markDestroyed();
        }

        internal void destroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.running) { b.running = false; Messages.Send(b, "OnDisable"); }
                if (b.awoken) Messages.Send(b, "OnDestroy");
                Engine.behaviours.Remove(b);
                if (b is MonoBehaviour mb) mb.coroutines.Clear();
            }
            if (c != transform) components.Remove(c);
            c.markDestroyed();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
            gameObject.refreshTree();
        }

        public void SetAsFirstSibling() { if (parentTransform != null) { parentTransform.children.Remove(this); parentTransform.children.Insert(0, this); } }

        public Vector3 position
        {
            // World position is the sum of the local positions up the parent chain, ignoring
            // rotation and scale, unlike Unity.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 TransformPoint(Vector3 p) => position + p;
        /// <summary>
        /// Matches only a direct child's name, unlike Unity, which also accepts a slash-separated
        /// path.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        internal IEnumerable<Transform> tree()
        {
            yield return this;
            foreach (var c in children.ToList())
                foreach (var t in c.tree()) yield return t;
        }
    }

    // The local position is the anchored position: a child's rect is laid from its parent's position, y up.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// The default pivot is the top-left corner, unlike Unity, whose default is the center.
        /// </summary>
        public Vector2 pivot = new Vector2(0, 1);
        public Vector2 offsetMin, offsetMax;

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        public void GetWorldCorners(Vector3[] corners)
        {
            Vector3 p = position;
            Rect r = rect;
            corners[0] = new Vector3(p.x + r.xMin, p.y + r.yMin, p.z);
            corners[1] = new Vector3(p.x + r.xMin, p.y + r.yMax, p.z);
            corners[2] = new Vector3(p.x + r.xMax, p.y + r.yMax, p.z);
            corners[3] = new Vector3(p.x + r.xMax, p.y + r.yMin, p.z);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            // Ignores the camera and always returns true, unlike Unity, which returns false when
            // the point does not hit the rectangle's plane.
            return true;
        }
    }
}
