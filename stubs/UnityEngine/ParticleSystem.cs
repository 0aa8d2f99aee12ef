// Stand-in for Unity's ParticleSystem (UnityEngine): playing state and settings, modules as proxies writing through to the system.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // Unity's defaults for a new system; it plays on awake.
        bool m_Playing = true;
        bool m_Loop = true;
        bool m_EmissionEnabled = true;
        float m_Duration = 5f;
        float m_StartLifetime = 5f;
        float m_StartDelay;
        float m_StartSize = 1f;
        float m_EmissionRate = 10f;
        Vector3 m_ShapeScale = Vector3.one;

        public bool isPlaying { get { return m_Playing && gameObject.activeInHierarchy; } }

        public void Play() { m_Playing = true; }

        public void Pause() { m_Playing = false; }

        /// <summary>
        /// Stop only clears the playing flag, the same as Pause. Unity's Stop ends emission and
        /// lets live particles die out or clears them, while its Pause freezes them in place.
        /// </summary>
        public void Stop() { m_Playing = false; }

        public float duration { get { return m_Duration; } }

        public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }

        public float startDelay { get { return m_StartDelay; } set { m_StartDelay = value; } }

        public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }

        public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }

        public MainModule main { get { return new MainModule(this); } }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }

            /// <summary>
            /// This stub accepts a new duration at any time, while Unity refuses with an error to
            /// change the duration while the system is still playing.
            /// </summary>
            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_System;

            internal ShapeModule(ParticleSystem system) { m_System = system; }

            public Vector3 scale { get { return m_System.m_ShapeScale; } set { m_System.m_ShapeScale = value; } }
        }
    }
}
