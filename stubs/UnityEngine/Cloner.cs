// Stand-in for the game engine's API (UnityEngine), headless: Instantiate's copy of an object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // A shallow copy, so reference-type fields are shared with the original; Unity
                // copies an asset by serializing its fields.
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            int first = World.Objects.Count;
            World.BeginDefer();
            GameObject root;
            try
            {
                root = CopyTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
                root.name = source.name + "(Clone)";
                if (position.HasValue)
                    root.transform.position = position.Value;
                if (rotation.HasValue)
                    root.transform.rotation = rotation.Value;
            }
            finally
            {
                World.EndDefer(first);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject to = new GameObject(from.name);
            map[from] = to;
            to.tag = from.tag;
            to.layer = from.layer;
            if (!from.activeSelf)
                to.SetActive(false);
            Transform ft = from.transform, tt = to.transform;
            map[ft] = tt;
            if (parent != null)
            {
                parent.children.Add(tt);
                tt.SetParentSilently(parent);
            }
            tt.localPosition = ft.localPosition;
            tt.localRotation = ft.localRotation;
            tt.localScale = ft.localScale;
            foreach (Component c in from.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = to;
                    to.components.Add(copy);
                    map[c] = copy;
                }
            foreach (Transform child in ft.children)
                CopyTree(child.gameObject, tt, map);
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1)
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
