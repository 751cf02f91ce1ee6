// Stands in for the Unity engine: time, input and the application, which the host sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static readonly float deltaTime = 1f / 60;
        public static int frameCount;
        public static float realtimeSinceStartup => frameCount * deltaTime;
    }

    public enum KeyCode { Space, Alpha1, Alpha2, Alpha3, Alpha4 }

    public static class Input
    {
        public static float horizontal;
        public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
    }

    public static class Application
    {
        public static string persistentDataPath;

        public static void Quit()
        {
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Engine.Send(script, "OnApplicationQuit");
            }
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
        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null) { }
    }
}
