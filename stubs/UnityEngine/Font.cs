// Stand-in for Unity's Font (UnityEngine): a named font asset.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font()
        {
        }
    }
}
