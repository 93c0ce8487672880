// Part of the Unity engine stand-in: the engine's shared random number source (UnityEngine.Random).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly object sync = new object();
        private static System.Random source = new System.Random();

        private static double Next01()
        {
            lock (sync)
                return source.NextDouble();
        }

        /// <summary>A float in [0, 1].</summary>
        public static float value
        {
            get { return (float)Next01(); }
        }

        /// <summary>A float in [min, max].</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>An int in [min, max); min when they are equal; (max, min] when max is below min.</summary>
        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            long span = (long)max - min;
            long pick;
            lock (sync)
                pick = source.NextInt64(Math.Abs(span));
            return span > 0 ? (int)(min + pick) : (int)(min - pick);
        }

        public static Quaternion rotation
        {
            get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
        }
    }
}
