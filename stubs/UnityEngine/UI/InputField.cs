// Stand-in for Unity's InputField (UnityEngine.UI): holds the typed text; there is no keyboard.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        private string m_Text = "";

        /// <summary>
        /// Never null: setting null stores the empty string.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
