// Stand-in for Unity's Resources (UnityEngine): data files beside the assemblies, placeholders for the missing art and prefabs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + "|" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached)
                return cached;
            Object asset = Find(path, systemTypeInstance);
            if (asset != null)
                s_Cache[key] = asset;
            return asset;
        }

        static Object Find(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                foreach (string ext in new[] { ".json", ".txt" })
                    if (File.Exists(file + ext))
                    {
                        Console.WriteLine("[Resources] read " + path + ext);
                        return new TextAsset(File.ReadAllText(file + ext)) { m_Name = Path.GetFileName(path) };
                    }
                if (type == typeof(TextAsset))
                    return null;
            }
            // A path that matches nothing still gives a placeholder GameObject or a blank asset
            // here, unlike Unity's Resources.Load, which returns null.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || type == typeof(GameObject))
                return new GameObject(name, true, true);
            return Placeholders.BlankAsset(type, name);
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }
    }
}
