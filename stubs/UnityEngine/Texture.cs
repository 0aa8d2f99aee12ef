// Stand-in for Unity's Texture, Texture2D and Sprite (UnityEngine): sizes and rects, no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        internal Texture()
        {
        }

        public virtual int width { get { return m_Width; } }

        public virtual int height { get { return m_Height; } }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;

        Sprite()
        {
        }

        /// <summary>
        /// The pivot argument is ignored in this stub, unlike Unity, where it sets the sprite's
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect, m_Name = texture == null ? "" : texture.name };
        }

        public Texture2D texture { get { return m_Texture; } }

        public Rect rect { get { return m_Rect; } }
    }
}
