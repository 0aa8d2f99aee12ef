// Stand-in for Unity's TextAsset (UnityEngine): the text of a data file under Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text;
        }

        public string text { get { return m_Text; } }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
