// Stand-in for Unity's VertexHelper (UnityEngine.UI): a UI mesh kept as a plain triangle list (three vertices per triangle).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<UIVertex> m_Vertices = new List<UIVertex>();

        /// <summary>
        /// Replaces the contents of stream with the mesh's triangle list.
        /// </summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(m_Vertices);
        }

        public void Clear()
        {
            m_Vertices.Clear();
        }

        /// <summary>
        /// Adds the triangles of a triangle list (three vertices each) to the mesh.
        /// </summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            m_Vertices.AddRange(verts);
        }
    }
}
