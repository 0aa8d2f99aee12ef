// Stand-in for Unity's BaseMeshEffect and Shadow (UnityEngine.UI): mesh modifiers that copy a graphic's vertices with an offset and a colour.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        /// <summary>
        /// The Graphic on the same object.
        /// </summary>
        protected Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);
        private bool m_UseGraphicAlpha = true;

        public Color effectColor
        {
            get { return m_EffectColor; }
        }

        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
        }

        /// <summary>
        /// Puts one shadow copy of the mesh under it.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }

        /// <summary>
        /// Appends an unchanged copy of verts[start..end) to the list, then turns the block itself
        /// into the shadow: moved by (x, y) and given color, whose alpha is scaled by each vertex's
        /// own alpha (useGraphicAlpha, on by default). Repeated calls on the appended block (start =
        /// end, end += block size) thus leave one shadow per call and the plain mesh last.
        /// </summary>
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex vertex = verts[i];
                verts.Add(vertex);

                Color32 shadowColor = color;
                if (m_UseGraphicAlpha)
                    shadowColor.a = (byte)(shadowColor.a * vertex.color.a / 255);
                vertex.position = new Vector3(vertex.position.x + x, vertex.position.y + y, vertex.position.z);
                vertex.color = shadowColor;
                verts[i] = vertex;
            }
        }
    }
}
