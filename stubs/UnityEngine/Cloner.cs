// Stand-in for the Unity engine's Instantiate: clones an object tree and points inner references at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(root, map, null);
            copy.name = root.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component src) CopyFields(src, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Host.Activate(copy);
            return original is GameObject ? (Object)copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, Transform parent)
        {
            var dst = new GameObject(src.name);
            dst.activeSelfFlag = false;
            dst.tag = src.tag; dst.layer = src.layer;
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (parent != null) { dst.transform.parentT = parent; parent.children.Add(dst.transform); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = dst;
                dst.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children.ToArray()) CopyTree(child.gameObject, map, dst.transform);
            dst.activeSelfFlag = src.activeSelfFlag;
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !engineType) continue;
                    bool serialized = f.IsPublic;
                    // Private fields of game types are skipped even when marked SerializeField,
                    // which Unity's Instantiate copies to the clone.
                    if (!engineType && !serialized && t != typeof(Behaviour)) continue;
                    if (t == typeof(Behaviour) && f.Name != "_enabled") continue;
                    if (f.FieldType == typeof(List<Transform>) || f.Name == "parentT") continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Events.UnityEventBase ev) return ev.CloneFor(map);
            // Any other value, such as a plain class or a list of non-engine items, is shared by
            // reference here, where Unity's Instantiate gives the clone its own serialized copy of
            // serializable classes and lists.
            return value;
        }
    }
}
