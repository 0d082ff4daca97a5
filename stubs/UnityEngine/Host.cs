// Plain stand-in for the Unity engine's device and player side (not rebuilt). What the engine
// reads from a device is a static value that the host's part sets; what only the engine would
// show (the level loaded, quitting, a sound played) is kept for the host's part to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel = "";
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        Escape,
        JoystickButton0
    }

    public static class Input
    {
        public static string[] joystickNames = new string[0];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>Keys held this frame.</summary>
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        /// <summary>Keys pressed this frame.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static string[] GetJoystickNames()
        {
            return joystickNames;
        }

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        public static bool GetKey(KeyCode key)
        {
            return keysHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public List<AudioClip> playedClips { get; } = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            playedClips.Add(clip);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
        }
    }
}
