/*
 * Stand-in for Unity's Random: Range with Unity's bounds (int max exclusive, float max inclusive).
 */
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// Returns min when max is not above min, as Unity does for an empty range.
        /// </summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return _random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }
}
