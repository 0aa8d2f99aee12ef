// Stand-in for Unity's Handheld (UnityEngine): vibration is only counted.
namespace UnityEngine
{
    public static class Handheld
    {
        // Not in Unity: how many times Vibrate was called, for the host to read.
        public static int vibrateCount { get; private set; }

        public static void Vibrate()
        {
            vibrateCount++;
        }
    }
}
