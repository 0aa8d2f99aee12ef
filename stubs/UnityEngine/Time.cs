// Stand-in for Unity's Time (UnityEngine): a simulated clock advancing 0.02 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 0.02f;

        public static float time { get { return (float)World.Now; } }

        public static float deltaTime { get { return Step; } }

        public static float fixedDeltaTime { get { return Step; } }

        public static float unscaledDeltaTime { get { return Step; } }

        public static float realtimeSinceStartup { get { return (float)World.Now; } }

        public static int frameCount { get { return World.FrameCount; } }
    }
}
