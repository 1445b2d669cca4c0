// Stand-in for the Unity engine's object model: objects, components, game objects and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) Host.pendingDestroy.Add(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            // Unity ignores a target that is not on a root object and logs a warning. This stub
            // instead marks the target's root as kept, so the whole hierarchy survives LoadScene.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }
        public static Object Instantiate(Object original) { return Cloner.Clone(original); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Host.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && this == null); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (go != null && go.activeInHierarchy && awoken) Host.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.InvokeEntry { target = this, method = methodName, at = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.InvokeEntry { target = this, method = methodName, at = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.target == (object)this); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return Host.invokes.Any(i => i.target == (object)this && i.method == methodName); }
        public bool IsInvoking() { return Host.invokes.Any(i => i.target == (object)this); }
        /// <summary>
        /// The routine starts even when the object is inactive, whereas Unity refuses to start it
        /// and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Host.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object gets a RectTransform, where Unity gives a plain Transform unless a UI
            // component needs one, so type checks on transform differ.
            transform = new RectTransform();
            transform.go = this;
            this.components.Add(transform);
            Host.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (!was && now) Host.Activate(this);
            else if (was && !now) Host.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> list)
        {
            if (!inactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents<T>());
            foreach (var child in g.transform.children.ToArray()) Collect(child.gameObject, inactive, list);
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Host.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    var parts = path.Split('/');
                    if (go.name != parts[parts.Length - 1]) continue;
                    var t = go.transform; bool ok = true;
                    for (int i = parts.Length - 2; i >= 0; i--)
                    {
                        t = t.parent;
                        if (t == null || t.name != parts[i]) { ok = false; break; }
                    }
                    if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
                }
                else if (go.name == name) return go;
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;

        /// <summary>
        /// Unlike Unity, world position here is the plain sum of local positions up the tree,
        /// ignoring parent rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept, so the world position moves
        /// with the new parent even when true is passed. Unity would adjust the local values
        /// instead.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Host.Activate(gameObject);
            else if (was && !now) Host.Deactivate(gameObject);
        }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
        }
        /// <summary>
        /// Rotate and Translate add straight to the local values, whereas Unity by default turns
        /// and moves along the object's own axes.
        /// </summary>
        public void Rotate(Vector3 euler) { localEulerAngles += euler; }
        public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
        public void Translate(Vector3 v) { localPosition += v; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchoredPosition, anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f), offsetMin, offsetMax;
        /// <summary>
        /// Unity derives rect from the anchors, the parent's size and the pivot. This stub uses
        /// only sizeDelta, placed at the origin.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } public AddComponentMenu(string menu, int order) { } }
}
