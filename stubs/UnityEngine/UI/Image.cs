// Stand-in for Unity's Image (UnityEngine.UI): keeps the sprite and fill amount the game sets and reads back.
using System;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>
        /// Share of the image shown, kept within 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
        }
    }
}
