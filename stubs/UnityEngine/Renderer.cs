// Stand-in for Unity's Renderer family (UnityEngine): enabled, sorting order, and a per-renderer material copy.
namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_SharedMaterial;
        [System.NonSerialized] Material m_Instance;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public int sortingOrder { get; set; }

        // The first read makes this renderer's own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = m_SharedMaterial == null ? new Material("Default-Material") : new Material(m_SharedMaterial);
                    m_SharedMaterial = m_Instance;
                }
                return m_Instance;
            }
            set
            {
                m_SharedMaterial = value;
                m_Instance = value;
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
