// Stand-in for Unity's Instantiate: copies a hierarchy and every component's fields, then points
// references into the original hierarchy at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Instantiate carries over only serialized fields. Here every field of each component
    /// is copied, including private and [NonSerialized] ones. CopyTree first shares each field's
    /// value, then Clone replaces each non-engine field with what CopyValue returns.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // Every instance field of type and its bases, the base's first.
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        // Fields the engine keeps for itself: copied by hand, never re-pointed.
        private static bool IsEngineField(FieldInfo f)
        {
            Type d = f.DeclaringType;
            return d == typeof(Object) || d == typeof(Component) || d == typeof(Behaviour) || d == typeof(Transform) || d == typeof(GameObject);
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!Object.IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject;
            if (sourceGo == null && original is Component comp)
            {
                sourceGo = comp.gameObject;
            }
            if (sourceGo == null)
            {
                Object copy = (Object)CopyPlain(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(sourceGo, map, pairs);
            root.name = sourceGo.name + "(Clone)";

            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                if (p.Key is Transform)
                {
                    Transform from = (Transform)p.Key;
                    Transform to = (Transform)p.Value;
                    to.m_LocalPosition = from.m_LocalPosition;
                    to.m_LocalRotation = from.m_LocalRotation;
                    to.m_LocalScale = from.m_LocalScale;
                }
                foreach (FieldInfo f in Fields(p.Key.GetType()))
                {
                    if (IsEngineField(f))
                    {
                        continue;
                    }
                    f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map));
                }
            }

            Transform rt = root.m_Transform;
            Transform st = sourceGo.m_Transform;
            if (placed)
            {
                if (parent != null)
                {
                    rt.SetParentQuiet(parent);
                }
                rt.position = position;
                rt.rotation = rotation;
            }
            else if (parent != null)
            {
                if (worldPositionStays)
                {
                    Vector3 pos = st.position;
                    Quaternion rot = st.rotation;
                    rt.SetParentQuiet(parent);
                    rt.position = pos;
                    rt.rotation = rot;
                }
                else
                {
                    rt.SetParentQuiet(parent);
                }
            }
            else
            {
                rt.m_LocalPosition = st.position;
                rt.m_LocalRotation = st.rotation;
            }

            EngineLoop.Activate(root);
            if (original is Component)
            {
                return (Object)map[original];
            }
            return root;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            if (source.m_Transform is RectTransform)
            {
                go.AddComponent<RectTransform>();
            }
            map[source.m_Transform] = go.m_Transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.m_Transform, go.m_Transform));
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                // No constructor or field initializer runs on the copy. Unity constructs the new
                // component, so its initializers still set the fields it does not serialize.
                Component copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    f.SetValue(copy, f.GetValue(c));
                }
                copy.NewInstanceID();
                copy.m_Destroyed = false;
                copy.m_GameObject = go;
                Behaviour b = copy as Behaviour;
                if (b != null)
                {
                    b.m_Awoken = false;
                    b.m_Started = false;
                    b.m_EnableSent = false;
                }
                go.m_Components.Add(copy);
                EngineLoop.Register(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map, pairs);
                childCopy.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        private static bool IsDeepCopied(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            if (t.Assembly == typeof(object).Assembly)
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            // A listener on an object of the copied hierarchy calls that object's copy, as a persistent
            // listener does.
            Delegate call = value as Delegate;
            object target;
            // Unity carries over no plain delegate field; only serialized UnityEvent listeners
            // reach its copy.
            if (call != null && call.Target is Object && map.TryGetValue(call.Target, out target))
            {
                return Delegate.CreateDelegate(call.GetType(), target, call.Method);
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate)
            {
                return value;
            }
            if (!t.IsValueType)
            {
                object done;
                if (map.TryGetValue(value, out done))
                {
                    return done;
                }
            }
            if (value is Array arr)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[value] = copy;
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object item in src)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Unity serializes no dictionary, set or queue, so its copy keeps whatever its own
            // constructor set; here it gets the original's items.
            if (t.IsGenericType && value is IEnumerable && t.Assembly == typeof(List<>).Assembly)
            {
                // Other collections (dictionaries, sets, queues): a copy of their own, not re-pointed.
                try
                {
                    object copy = Activator.CreateInstance(t, value);
                    map[value] = copy;
                    return copy;
                }
                catch (MissingMethodException)
                {
                    return value;
                }
            }
            if (IsDeepCopied(t))
            {
                return CopyPlainInto(value, map);
            }
            // An instance of a class without [Serializable] ends up shared by original and copy;
            // Unity carries no such field over.
            return value;
        }

        private static object CopyPlainInto(object value, Dictionary<object, object> map)
        {
            Type t = value.GetType();
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType)
            {
                map[value] = copy;
            }
            foreach (FieldInfo f in Fields(t))
            {
                f.SetValue(copy, CopyValue(f.GetValue(value), map));
            }
            return copy;
        }

        // A copy of an object that is no GameObject or Component (a material, a sprite...).
        private static object CopyPlain(Object original, Dictionary<object, object> map)
        {
            Type t = original.GetType();
            Object copy = (Object)RuntimeHelpers.GetUninitializedObject(t);
            map[original] = copy;
            foreach (FieldInfo f in Fields(t))
            {
                f.SetValue(copy, IsEngineField(f) ? f.GetValue(original) : CopyValue(f.GetValue(original), map));
            }
            copy.NewInstanceID();
            copy.m_Destroyed = false;
            return copy;
        }
    }
}
