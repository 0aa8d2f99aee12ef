// Stand-in for Unity's Scrollbar (UnityEngine.UI): handle size and position, each kept within 0..1.
using System;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float m_Size = 0.2f;
        private float m_Value;

        public float size
        {
            get { return m_Size; }
            set { m_Size = Math.Clamp(value, 0f, 1f); }
        }

        public float value
        {
            get { return m_Value; }
            set { m_Value = Math.Clamp(value, 0f, 1f); }
        }
    }
}
