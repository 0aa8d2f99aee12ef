// Stand-in for Unity's Screen (UnityEngine): a fixed 1080x1920 portrait screen and the sleep setting.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }

        public static int sleepTimeout { get; set; } = -2;
    }
}
