// Stand-in for Unity's UIVertex (UnityEngine): one vertex of a UI mesh, as the mesh effects copy it.
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
