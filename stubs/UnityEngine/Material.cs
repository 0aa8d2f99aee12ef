// Stand-in for Unity's Material and Shader (UnityEngine): colour and float properties kept as state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
        readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();

        internal Material(string name)
        {
            m_Name = name;
        }

        public Material(Material source)
        {
            m_Name = source.m_Name;
            m_Colors = new Dictionary<int, Color>(source.m_Colors);
            m_Floats = new Dictionary<int, float>(source.m_Floats);
        }

        public Color color
        {
            get { return GetColor(Shader.PropertyToID("_Color")); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }

        public void SetColor(int nameID, Color value) { m_Colors[nameID] = value; }

        Color GetColor(int nameID)
        {
            Color c;
            return m_Colors.TryGetValue(nameID, out c) ? c : Color.white;
        }

        public void SetFloat(int nameID, float value) { m_Floats[nameID] = value; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        Shader()
        {
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_Ids.TryGetValue(name, out id))
            {
                // Ids count up from 1 in the order names are first asked for, while Unity assigns
                // its own values; code can only rely on equal names giving equal ids.
                id = s_Ids.Count + 1;
                s_Ids[name] = id;
            }
            return id;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; } = new Material("Skybox");
    }
}
