// Stand-in for Unity's GameObject (UnityEngine): components, activation, Find, tag and layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal RectTransform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsPlaceholder;
        internal bool m_IsAsset;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        internal GameObject(string name, bool placeholder, bool asset)
        {
            m_Name = name;
            m_IsPlaceholder = placeholder;
            m_IsAsset = asset;
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset)
                World.Objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }

        public int layer { get; set; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset)
                    return false;
                return ActiveChain;
            }
        }

        // activeSelf of this object and every ancestor.
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was)
                World.Deactivate(this);
            else if (activeInHierarchy)
                World.Activate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
                return m_Transform;
            Component c = AddComponentRaw(componentType);
            if (m_IsPlaceholder)
                Placeholders.FillFields(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
                World.AwakeAndEnable(mb);
            return c;
        }

        internal Component AddComponentRaw(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
                World.Behaviours.Add(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public Component GetComponent(Type type)
        {
            Component found = FindComponent(type);
            // On a placeholder object a missing component is created and returned. Unity's
            // GetComponent never adds a component; it returns null.
            if (found == null && m_IsPlaceholder && Placeholders.CanAdd(type))
                found = AddComponent(type);
            return found;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> result = new List<T>();
            if (ActiveChain)
                CollectInChildren(m_Transform, typeof(T), result);
            return result.ToArray();
        }

        static void CollectInChildren<T>(Transform t, Type type, List<T> result)
        {
            foreach (Component c in t.m_GameObject.m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    result.Add((T)(object)c);
            foreach (Transform child in t.m_Children)
                if (child.m_GameObject.m_ActiveSelf)
                    CollectInChildren(child, type, result);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                Component c = t.m_GameObject.FindComponent(typeof(T));
                if (c != null)
                    return (T)(object)c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            bool rootOnly = name.StartsWith("/");
            string[] parts = path.Split('/');
            foreach (GameObject go in World.Objects.ToArray())
            {
                if (go.m_Destroyed || go.m_Name != parts[0] || !go.activeInHierarchy)
                    continue;
                if (rootOnly && go.m_Transform.m_Parent != null)
                    continue;
                Transform t = go.m_Transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.FindDirect(parts[i]);
                if (t != null && t.m_GameObject.activeInHierarchy)
                    return t.m_GameObject;
            }
            return null;
        }
    }
}
