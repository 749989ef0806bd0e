// Stand-in for the game engine's player loop (UnityEngine): frames, game time and coroutines. A frame
// calls Start once on each newly active, enabled MonoBehaviour, then Update on each active one,
// advances the video players, then resumes the coroutines whose wait is over. Game time advances
// by a fixed step each frame, so waits cost no real time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float Step = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static long frames;

        /// <summary>
        /// Every object made so far, in the order they were made.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static void Register(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        /// <summary>
        /// Forgets every object and routine and sets game time back to 0, for a new scene.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            frames = 0;
            Time.time = 0;
            Application.quitRequested = false;
            Input.mousePosition = new Vector3();
        }

        /// <summary>
        /// Runs frames for the given span of game time, or until Application.Quit.
        /// </summary>
        public static void Run(float seconds)
        {
            long last = frames + (long)Math.Round(seconds / Step);
            while (frames < last && !Application.quitRequested)
            {
                Frame();
            }
        }

        static void Frame()
        {
            frames++;
            Time.time = frames * Step;
            Time.deltaTime = Step;
            List<Component> shown = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).ToList();
            foreach (MonoBehaviour behaviour in shown.OfType<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in shown.OfType<MonoBehaviour>().Where(b => b.enabled && b.started))
            {
                Call(behaviour, "Update");
            }
            foreach (Video.VideoPlayer player in shown.OfType<Video.VideoPlayer>())
            {
                player.Advance();
            }
            foreach (Coroutine routine in coroutines.ToList())
            {
                routine.Resume();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>
        /// Routines resume in the order they yielded, so of two equal waits the one begun first
        /// ends first.
        /// </summary>
        internal static void Queue(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            coroutines.Add(coroutine);
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.routine == routine))
            {
                coroutine.done = true;
            }
        }

        /// <summary>
        /// Calls a behaviour's method with no parameters, whatever its access; an exception is
        /// logged, as the engine does.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string name)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                methods[(type, name)] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// Resumes the routine on the next frame.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    /// <summary>
    /// Checked once a frame from the next frame on.
    /// </summary>
    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    /// <summary>
    /// A running routine. Yielding a Coroutine, or an IEnumerator (run as a nested routine), waits
    /// for it to end. An exception is logged and ends this routine only.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        internal bool done;
        object waiting;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Resume()
        {
            try
            {
                bool ready = waiting switch
                {
                    WaitForSeconds wait => Time.time >= wait.until,
                    WaitUntil wait => wait.predicate(),
                    Coroutine nested => nested.done,
                    _ => true,
                };
                if (!done && ready)
                {
                    Step();
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
                done = true;
            }
        }

        internal void Step()
        {
            do
            {
                try
                {
                    if (!routine.MoveNext())
                    {
                        done = true;
                        return;
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                    done = true;
                    return;
                }
                waiting = routine.Current is IEnumerator nested ? PlayerLoop.StartCoroutine(nested) : routine.Current;
            }
            while (waiting is Coroutine finished && finished.done && !done);
            PlayerLoop.Queue(this);
        }
    }
}
