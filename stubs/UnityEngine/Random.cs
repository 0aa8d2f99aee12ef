// Stand-in for Unity's Random (UnityEngine): ranges and unit shapes from a fixed-seed generator.
namespace UnityEngine
{
    public static class Random
    {
        const int Seed = 20240101;
        static System.Random s_Rng = new System.Random(Seed);

        static Random()
        {
            // A cleared world draws the same numbers again.
            EngineLoop.Cleared += () => s_Rng = new System.Random(Seed);
        }

        // Max excluded (when max < min, the result lies in (max, min]).
        public static int Range(int min, int max)
        {
            if (max == min)
                return min;
            return max > min ? s_Rng.Next(min, max) : s_Rng.Next(max + 1, min + 1);
        }

        // Max included.
        public static float Range(float min, float max)
        {
            double t = s_Rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1);
            return (float)(min + (max - min) * t);
        }

        static float value { get { return (float)s_Rng.NextDouble(); } }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 v = new Vector2(value * 2f - 1f, value * 2f - 1f);
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }
    }
}
