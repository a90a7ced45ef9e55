// Stand-in for the Unity engine: the host's side, what the player loop and the phone do. Used by the console
// host (example/) and by tests; not part of Unity's API.
//
//   Host.Frame(float dt)            runs one frame of dt seconds: Time.deltaTime = dt, Time.time and
//                                   Time.realtimeSinceStartup advance by dt (the game never scales time);
//                                   then Start on behaviours not yet started, FixedUpdate, Rigidbody motion,
//                                   Update, due coroutines, OnApplicationQuit once if Application.Quit() was
//                                   called, the deferred destroys; last the per-frame input (key downs) is
//                                   cleared.
//   Host.Reset()                    empties the scene (no OnDestroy), stops coroutines, resets Time, Input,
//                                   Screen.sleepTimeout, Application (quit flag, settings), the random seed (0),
//                                   Shader.globalMaximumLOD, Host.Exceptions, the loaded Resources and the
//                                   PlayerPrefs in memory (read again from their file when next used, as after
//                                   a restart).
//   Host.PlayerPrefsPath            get/set the PlayerPrefs file (default AppContext.BaseDirectory +
//                                   "/PlayerPrefs.txt"); setting it makes PlayerPrefs read the new file.
//   Host.KeyDown(KeyCode key)       the key goes down: Input.GetKeyDown is true during the next frame.
//   Host.KeyUp(KeyCode key)         the key is released.
//   Host.MousePosition              get/set Input.mousePosition (screen pixels, origin bottom left).
//   Host.Acceleration               get/set Input.acceleration (g; lying flat reads (0, 0, -1)).
//   Host.QuitRequested              true once the game has called Application.Quit().
//   Host.Roots                      the root GameObjects of the scene, in creation order (a copy).
//   Host.Exceptions                 exceptions thrown by game scripts during callbacks and coroutines (each is
//                                   also written to the console and the frame goes on, as in Unity).
// Also for the host: GameObject.SendMessage(name[, arg], options) delivers a tap (OnClick, OnPress) as NGUI
// does; Camera.orthographic sets up a UI camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<Exception> exceptions = new List<Exception>();
        static bool quitNotified;

        public static void Frame(float dt)
        {
            FrameLoop.Run(dt);
            if (Application.isQuitRequested && !quitNotified)
            {
                quitNotified = true;
                FrameLoop.Broadcast("OnApplicationQuit");
            }
            SceneGraph.FlushDestroys();
            Input.EndFrame();
        }

        public static void Reset()
        {
            SceneGraph.Clear();
            Coroutines.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            Random.Seed(0);
            Shader.globalMaximumLOD = int.MaxValue;
            Resources.ClearCache();
            PlayerPrefs.Unload();
            exceptions.Clear();
            quitNotified = false;
        }

        public static void KeyDown(KeyCode key) { Input.KeyDown(key); }
        public static void KeyUp(KeyCode key) { Input.KeyUp(key); }

        public static Vector3 MousePosition
        {
            get { return Input.mouse; }
            set { Input.mouse = value; }
        }

        public static Vector3 Acceleration
        {
            get { return Input.accel; }
            set { Input.accel = value; }
        }

        public static string PlayerPrefsPath
        {
            get { return PlayerPrefs.FilePath; }
            set { PlayerPrefs.FilePath = value; }
        }

        public static bool QuitRequested { get { return Application.isQuitRequested; } }

        public static GameObject[] Roots { get { return SceneGraph.roots.ToArray(); } }

        public static IReadOnlyList<Exception> Exceptions { get { return exceptions; } }
    }
}
