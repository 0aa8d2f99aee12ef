// Stand-in for Unity's AudioClip and AudioSource (UnityEngine): no sound, only the state the game sets and reads.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float m_Length = 1f;

        AudioClip()
        {
        }

        internal static AudioClip Blank(string name)
        {
            return new AudioClip { m_Name = name };
        }

        public float length { get { return m_Length; } }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_Playing;
        double m_PlayStart;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public bool mute { get; set; }

        // Playing from Play until Stop, or until the clip's length has passed when not looping.
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null || !isActiveAndEnabled)
                    return false;
                return loop || World.Now - m_PlayStart < clip.length;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_PlayStart = World.Now;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
