// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, KeyCode, SleepTimeout.
// The host feeds them (see Host.cs): Host.Frame advances Time; Host.KeyDown/KeyUp, Host.MousePosition and
// Host.Acceleration feed Input; the screen is 1280x720; Application.Quit() sets a flag that the host loop
// reads through Host.QuitRequested.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeExact;
        static float delta;
        internal static int frameCount;

        /// <summary>Seconds that the current frame took.</summary>
        public static float deltaTime { get { return delta; } }
        /// <summary>Game seconds since the start, at the beginning of this frame.</summary>
        public static float time { get { return (float)timeExact; } }
        /// <summary>Real seconds since the start (the host's frames are the clock, so the same as time).</summary>
        public static float realtimeSinceStartup { get { return (float)timeExact; } }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            delta = dt;
            timeExact += delta;
        }

        internal static void Reset()
        {
            timeExact = 0;
            delta = 0f;
            frameCount = 0;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static Vector3 mouse;
        internal static Vector3 accel = new Vector3(0f, 0f, -1f);

        /// <summary>True during the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>The pointer (the touch on a phone) in screen pixels, origin bottom left.</summary>
        public static Vector3 mousePosition { get { return mouse; } }

        /// <summary>The device's acceleration in g (a phone lying flat reads (0, 0, -1)).</summary>
        public static Vector3 acceleration { get { return accel; } }

        internal static void KeyDown(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        internal static void KeyUp(KeyCode key) { held.Remove(key); }

        internal static void EndFrame() { down.Clear(); }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            mouse = Vector3.zero;
            accel = new Vector3(0f, 0f, -1f);
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        internal const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }

        /// <summary>How long until the screen dims; SleepTimeout.NeverSleep keeps it on.</summary>
        public static int sleepTimeout = SleepTimeout.SystemSetting;

        internal static void Reset()
        {
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class Application
    {
        /// <summary>Whether the game keeps running when it loses focus.</summary>
        public static bool runInBackground;
        /// <summary>The frame rate the game asks for (-1: the platform's default).</summary>
        public static int targetFrameRate = -1;

        /// <summary>Set by Quit(); the host loop ends when it sees it.</summary>
        internal static bool isQuitRequested;

        public static void Quit() { isQuitRequested = true; }

        internal static void Reset()
        {
            runInBackground = false;
            targetFrameRate = -1;
            isQuitRequested = false;
        }
    }

    /// <summary>Writes to the console; DrawLine/DrawRay draw only in the editor, so they show nothing here.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        /// <summary>Logs an exception that a script threw; the host can read them in Host.Exceptions.</summary>
        internal static void LogException(Exception exception)
        {
            Host.exceptions.Add(exception);
            Console.WriteLine(exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
