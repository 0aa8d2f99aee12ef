// Stand-in for Unity's Object.Instantiate (UnityEngine): deep copy of a hierarchy, references inside it remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_Engine = typeof(Cloner).Assembly;

        internal static Object Instantiate(Object original)
        {
            Transform src = original is GameObject g ? g.m_Transform : original is Component oc ? oc.transform : null;
            return src == null ? Instantiate(original, null, Vector3.zero, Quaternion.identity)
                : Instantiate(original, null, src.position, src.rotation);
        }

        // The clone goes under parent (scene root when null) at the given world pose, then wakes if active.
        internal static Object Instantiate(Object original, Transform parent, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
                return Clone(go, null, parent, position, rotation);
            if (original is Component c)
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                Clone(c.m_GameObject, map, parent, position, rotation);
                return map[c];
            }
            // The copy keeps the source's name, unlike Unity, which adds "(Clone)" to the name of
            // every object it instantiates, materials included.
            if (original is Material m)
                return new Material(m);
            // Only game objects, components and materials can be cloned here, while Unity can
            // instantiate any Object, for example a ScriptableObject.
            throw new ArgumentException("Instantiate is not supported for " + original.GetType().Name + " in this stand-in.");
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map, Transform parent, Vector3 position, Quaternion rotation)
        {
            if (map == null)
                map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Transform src = source.m_Transform;
            GameObject root = CloneTree(src, null, map);
            root.m_Name = source.m_Name + "(Clone)";
            if (parent != null)
            {
                root.m_Transform.m_Parent = parent;
                parent.m_Children.Add(root.m_Transform);
            }
            root.m_Transform.position = position;
            root.m_Transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            if (root.activeInHierarchy)
                World.Activate(root);
            return root;
        }

        static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject s = src.m_GameObject;
            GameObject copy = new GameObject(s.m_Name, s.m_IsPlaceholder, false);
            copy.m_ActiveSelf = s.m_ActiveSelf;
            copy.tag = s.tag;
            copy.layer = s.layer;
            RectTransform t = copy.m_Transform, rs = (RectTransform)src;
            t.m_LocalPosition = src.m_LocalPosition;
            t.m_LocalRotation = src.m_LocalRotation;
            t.m_LocalScale = src.m_LocalScale;
            t.m_SizeDelta = rs.m_SizeDelta;
            t.m_AnchorMin = rs.m_AnchorMin;
            t.m_AnchorMax = rs.m_AnchorMax;
            t.m_OffsetMin = rs.m_OffsetMin;
            t.m_OffsetMax = rs.m_OffsetMax;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            map[s] = copy;
            map[src] = t;
            foreach (Component c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component cc = copy.AddComponentRaw(c.GetType());
                if (c is Behaviour b)
                    ((Behaviour)cc).m_Enabled = b.m_Enabled;
                map[c] = cc;
            }
            foreach (Transform child in src.m_Children)
                CloneTree(child, t, map);
            return copy;
        }

        // Copies what the editor would have serialized: for the game's types, public or [SerializeField] fields of
        // serializable types; for the stand-in's own components, their state (not their events or caches).
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!engine && !IsSerialized(f))
                        continue;
                    object value;
                    if (TryCopy(f.GetValue(from), f.FieldType, engine, map, out value))
                        f.SetValue(to, value);
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                return false;
            return IsSerializableType(f.FieldType, true);
        }

        static bool IsSerializableType(Type type, bool allowCollection)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                return true;
            if (type.IsValueType)
                return type.Assembly == s_Engine || type.IsDefined(typeof(SerializableAttribute), false);
            Type element = ElementType(type);
            if (element != null)
                return allowCollection && IsSerializableType(element, false);
            // Class types marked [Serializable] are rejected, so such fields are not copied to the
            // clone. Unity serializes those fields and gives the clone its own copy of their
            // contents.
            return false;
        }

        internal static Type ElementType(Type type)
        {
            if (type.IsArray)
                return type.GetElementType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return type.GetGenericArguments()[0];
            return null;
        }

        static bool TryCopy(object value, Type type, bool engine, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null)
                return !engine || typeof(Object).IsAssignableFrom(type);
            if (value is Object o)
            {
                Object mapped;
                if (map.TryGetValue(o, out mapped))
                    result = mapped;
                return true;
            }
            if (value is string || value.GetType().IsValueType)
                return true;
            Type element = ElementType(type);
            if (element == null || !(value is IList source))
                return false;
            IList list = type.IsArray ? (IList)Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < source.Count; i++)
            {
                object item;
                if (!TryCopy(source[i], element, engine, map, out item))
                    return false;
                if (type.IsArray)
                    list[i] = item;
                else
                    list.Add(item);
            }
            result = list;
            return true;
        }
    }
}
