// Stand-in for Unity's engine (Mathf, Random, Debug, attributes and small types): only the
// members that the scripts call.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Sign(float f)
        {
            return f >= 0.0F ? 1.0F : -1.0F;
        }
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random(0);

        // max is left out.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public struct LayerMask
    {
    }
}
