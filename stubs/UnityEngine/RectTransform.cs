// Stand-in for Unity's RectTransform (UnityEngine): every GameObject's transform; centred anchors, rect from sizeDelta.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_OffsetMin = new Vector2(-50f, -50f);
        internal Vector2 m_OffsetMax = new Vector2(50f, 50f);

        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        /// <summary>
        /// sizeDelta, anchors, offsets and anchoredPosition are separate fields here, and rect
        /// reads only sizeDelta. In Unity these values are derived from one another, so setting one
        /// changes the others.
        /// </summary>
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }

        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }

        public Vector2 offsetMin { get { return m_OffsetMin; } set { m_OffsetMin = value; } }

        public Vector2 offsetMax { get { return m_OffsetMax; } set { m_OffsetMax = value; } }

        public Rect rect
        {
            get { return new Rect(-m_SizeDelta.x * 0.5f, -m_SizeDelta.y * 0.5f, m_SizeDelta.x, m_SizeDelta.y); }
        }
    }
}
