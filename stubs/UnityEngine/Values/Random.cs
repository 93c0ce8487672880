// Part of the Unity engine stand-in: the engine's shared random number source (UnityEngine.Random).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly object sync = new object();
        private static System.Random source = new System.Random();

        /// <summary>Restarts the sequence from the given seed.</summary>
        public static void InitState(int seed)
        {
            lock (sync)
                source = new System.Random(seed);
        }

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

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = Next01() * Math.PI * 2.0;
                double radius = Math.Sqrt(Next01());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                double z = Next01() * 2.0 - 1.0;
                double angle = Next01() * Math.PI * 2.0;
                double r = Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get { return onUnitSphere * (float)Math.Pow(Next01(), 1.0 / 3.0); }
        }

        public static Quaternion rotation
        {
            get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
        }
    }
}
