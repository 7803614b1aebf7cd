// Stand-in for the Unity engine's Random: a seedable pseudo-random source.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _source = new System.Random();

        // Host API (Unity's Random.InitState): makes the sequence repeatable.
        public static void InitState(int seed)
        {
            _source = new System.Random(seed);
        }

        // A float from min to max.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)_source.NextDouble();
        }

        // An int from min (included) to max (excluded); min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return _source.Next(min, max);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }
    }
}
