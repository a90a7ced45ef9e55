// Stand-in for the Unity engine: Behaviour, MonoBehaviour, coroutines and the frame loop.
// Lifecycle methods (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy) are found by reflection
// at any access level, as Unity does. A frame (Host.Frame) runs: Start on behaviours that have not started
// (those added during a frame start in the next one), FixedUpdate, Rigidbody motion, Update, the coroutines
// whose wait is over, then the destroys asked for during the frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        /// <summary>Switched off, a MonoBehaviour gets no Start or updates and an AudioSource does not play.</summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine);
        }

        /// <summary>Starts the coroutine method of that name (any access level).</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Reflect.Lifecycle(GetType(), methodName);
            return Coroutines.Start(this, (IEnumerator)Reflect.Call(this, m, null));
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }
    }

    /// <summary>Suspends a coroutine for the given seconds of game time (Time.time).</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine; yielding it waits until it has finished.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        internal int lastFrame = -1;
        internal double resumeAt;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            lastFrame = Time.frameCount;
            waitFor = null;
            resumeAt = 0;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            object current = routine.Current;
            if (current is WaitForSeconds w) resumeAt = Time.timeExact + w.seconds;
            else if (current is Coroutine c) waitFor = c;
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { running.Clear(); }

        /// <summary>Runs the coroutine to its first yield now, then resumes it each frame after Update.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            running.Add(co);
            co.Step();
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running)
            {
                if (ReferenceEquals(co.owner, owner)) co.done = true;
            }
            running.RemoveAll(co => co.done);
        }

        internal static void Resume()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (co.lastFrame == Time.frameCount) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (Time.timeExact < co.resumeAt) continue;
                co.Step();
            }
            running.RemoveAll(co => co.done);
        }
    }

    /// <summary>The frame loop that Host.Frame drives.</summary>
    internal static class FrameLoop
    {
        static bool Alive(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.owner.activeInHierarchy;
        }

        internal static void Run(float dt)
        {
            Time.BeginFrame(dt);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in SceneGraph.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && Alive(mb)) behaviours.Add(mb);
                    else if (c is Rigidbody rb) bodies.Add(rb);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started || !Alive(b)) continue;
                b.started = true;
                Reflect.CallLifecycle(b, "Start");
            }
            Pass(behaviours, "FixedUpdate");
            foreach (Rigidbody rb in bodies)
            {
                if (!rb.destroyed) rb.Move(Time.deltaTime);
            }
            Pass(behaviours, "Update");
            Coroutines.Resume();
        }

        /// <summary>Calls the method on every enabled behaviour of the active scene objects.</summary>
        internal static void Broadcast(string method)
        {
            foreach (GameObject go in SceneGraph.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && Alive(mb)) Reflect.CallLifecycle(mb, method);
                }
            }
        }

        static void Pass(List<MonoBehaviour> behaviours, string method)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Alive(b)) Reflect.CallLifecycle(b, method);
            }
        }
    }
}
