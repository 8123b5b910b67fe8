// Stand-in for the Unity engine: only the members the plugin uses.
using System;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public Transform transform = new Transform();
    }

    public class Transform
    {
        public Vector3 position;
        /// <summary>
        /// A plain field here; in Unity parent is a property whose setter reparents the object.
        /// </summary>
        public Transform parent;
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        public static float unscaledDeltaTime { get; set; }
    }
}
