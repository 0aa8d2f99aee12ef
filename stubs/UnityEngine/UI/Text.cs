// Stand-in for Unity's Text (UnityEngine.UI): keeps the string, font and font size the game sets and reads back.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string m_Text = "";
        private Font m_Font;
        private int m_FontSize = 14;

        /// <summary>
        /// Never null: setting null stores the empty string.
        /// </summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
    }
}
