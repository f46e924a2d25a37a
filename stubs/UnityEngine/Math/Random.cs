// Stand-in for UnityEngine's Random (engine stand-in): one shared generator, seedable.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random();

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        // 0 to 1, both ends included.
        public static float value => (float)(s_Rng.Next() / (double)(int.MaxValue - 1));
        // min included, max excluded; min when they are equal.
        public static int Range(int min, int max)
        {
            if (min < max) return min + (int)(s_Rng.NextDouble() * ((long)max - min));
            if (min > max) return min - (int)(s_Rng.NextDouble() * ((long)min - max));
            return min;
        }
        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
            }
        }
    }
}
