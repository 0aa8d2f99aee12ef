// Stand-in for Unity's Graphic and MaskableGraphic (UnityEngine.UI): the colour, material and rect of a UI element; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;
        private Material m_Material;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>
        /// The graphic's material: a blank one of its own, made when first asked for.
        /// </summary>
        public virtual Material material
        {
            get
            {
                if (m_Material == null)
                    m_Material = new Material("Default UI Material");
                return m_Material;
            }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        /// <summary>
        /// Rendering is not simulated, so there is no mesh to rebuild.
        /// </summary>
        public virtual void SetVerticesDirty()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
