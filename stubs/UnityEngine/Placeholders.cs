// Stand-in for the scene and prefab content Unity's editor would provide (UnityEngine): blank placeholder objects and assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, where a serialized reference left unassigned stays null and an empty list
    /// stays empty, FillFields gives a component's non-engine classes their empty serialized
    /// fields: each field of a type it can make gets a blank child object, component, texture,
    /// sprite, material, clip or font named after the field without any m_ prefix, and each empty
    /// list or array gets ten such items.
    /// </summary>
    internal static class Placeholders
    {
        // Items made for a List<> or array field of a placeholder component.
        internal const int PlaceholderListCount = 10;

        static readonly Assembly s_Engine = typeof(Placeholders).Assembly;
        static int s_Depth;

        // A missing concrete component asked of a placeholder is added.
        internal static bool CanAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && !typeof(Transform).IsAssignableFrom(type)
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        internal static Transform NewChild(Transform parent, string name)
        {
            GameObject go = new GameObject(name, true, parent.m_GameObject.m_IsAsset);
            go.m_Transform.SetParent(parent, false);
            return go.m_Transform;
        }

        static Transform Child(Transform parent, string name)
        {
            return parent.FindDirect(name) ?? NewChild(parent, name);
        }

        internal static Object BlankAsset(Type type, string name)
        {
            if (type == typeof(Texture2D) || type == typeof(Texture))
                return new Texture2D(64, 64) { m_Name = name };
            if (type == typeof(Sprite))
            {
                Texture2D tex = new Texture2D(64, 64) { m_Name = name };
                return Sprite.Create(tex, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
            }
            if (type == typeof(Material))
                return new Material(name);
            if (type == typeof(AudioClip))
                return AudioClip.Blank(name);
            if (type == typeof(Font))
                return new Font { m_Name = name };
            return null;
        }

        // Fills the still-empty serialized fields of a component just added to a placeholder, as the editor would have.
        internal static void FillFields(Component c)
        {
            if (s_Depth > 8)
                return;
            s_Depth++;
            try
            {
                for (Type t = c.GetType(); t != null && t.Assembly != s_Engine; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (Cloner.IsSerialized(f))
                            Fill(c, f);
                    }
                }
            }
            finally
            {
                s_Depth--;
            }
        }

        static void Fill(Component c, FieldInfo f)
        {
            string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
            object current = f.GetValue(c);
            Type element = Cloner.ElementType(f.FieldType);
            if (element == null)
            {
                if (current is Object o ? (bool)o : current != null)
                    return;
                if (!Fillable(f.FieldType))
                    return;
                f.SetValue(c, Make(c.transform, name, f.FieldType));
                return;
            }
            if (current is IList existing && existing.Count > 0 || !Fillable(element))
                return;
            IList list = f.FieldType.IsArray ? (IList)Array.CreateInstance(element, PlaceholderListCount) : (IList)Activator.CreateInstance(f.FieldType);
            for (int i = 0; i < PlaceholderListCount; i++)
            {
                object item = Make(c.transform, name + i, element);
                if (f.FieldType.IsArray)
                    list[i] = item;
                else
                    list.Add(item);
            }
            f.SetValue(c, list);
        }

        static bool Fillable(Type type)
        {
            if (type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type))
                return true;
            if (typeof(Component).IsAssignableFrom(type))
                return CanAdd(type) && (type.Assembly == s_Engine || !World.DeclaresMessages(type));
            return type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Material) || type == typeof(AudioClip) || type == typeof(Font);
        }

        static object Make(Transform parent, string name, Type type)
        {
            if (type == typeof(GameObject))
                return Child(parent, name).m_GameObject;
            if (typeof(Transform).IsAssignableFrom(type))
                return Child(parent, name);
            if (typeof(Component).IsAssignableFrom(type))
                return Child(parent, name).m_GameObject.GetComponent(type);
            return BlankAsset(type, name);
        }
    }
}
