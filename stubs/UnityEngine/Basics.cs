// Stands in for the Unity engine: values, maths, time, input and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Random
    {
        static System.Random _random = new();
        public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// Because NextDouble stays below 1, the maximum is never returned here, unlike Unity,
        /// where the maximum is included.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)_random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, unlike Unity, where it follows real frame time.
        /// </summary>
        public static readonly float deltaTime = 1f / 60;
        public static int frameCount;
        public static float realtimeSinceStartup => frameCount * deltaTime;
    }

    public enum KeyCode { Space, Alpha1, Alpha2, Alpha3, Alpha4 }

    public static class Input
    {
        public static float horizontal;
        public static HashSet<KeyCode> pressed = new();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
    }

    public static class Application
    {
        public static string persistentDataPath;

        public static void Quit()
        {
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
                Engine.Send(script, "OnApplicationQuit");
            Engine.quit = true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Ignores its arguments, unlike Unity, which adds the required components.
        /// </summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null) { }
    }
}
