// Stand-in for Unity's player loop: steps frames of simulated time (nothing sleeps), calls Start()
// once on each new component of an active object, resumes coroutines and advances tweens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 0.05f;

        private class Coroutine
        {
            public MonoBehaviour Owner;
            public string Name;
            public IEnumerator Routine;
            public float ResumeAt;
        }

        private static List<Component> starting = new List<Component>();
        private static List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs frames until the given seconds of simulated time have passed (one frame at least).</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            do
            {
                Step();
            }
            while (Time.time < end - FrameTime / 2);
        }

        /// <summary>Drops every object of the scene that ran before, as loading a new scene does.</summary>
        public static void Reset()
        {
            starting.Clear();
            coroutines.Clear();
            Holoville.HOTween.HOTween.Running.Clear();
        }

        private static void Step()
        {
            foreach (Component c in starting.ToArray())
            {
                if (c.gameObject.activeSelf && starting.Remove(c))
                    Invoke(c, "Start");
            }
            Time.time += FrameTime;
            Holoville.HOTween.HOTween.Update();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (coroutines.Contains(co) && co.ResumeAt <= Time.time + FrameTime / 2)
                    Resume(co);
            }
        }

        internal static void Add(Component c)
        {
            starting.Add(c);
        }

        internal static void Remove(Component c)
        {
            starting.Remove(c);
            coroutines.RemoveAll(co => co.Owner == c);
        }

        /// <summary>Calls the component's method of that name, if it has one, and returns what it returns.</summary>
        internal static object Invoke(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m != null ? m.Invoke(c, null) : null;
        }

        /// <summary>Runs the routine up to its first yield, as Unity does.</summary>
        internal static void Start(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine co = new Coroutine { Owner = owner, Name = name, Routine = routine };
            coroutines.Add(co);
            Resume(co);
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            coroutines.RemoveAll(co => co.Owner == owner && co.Name == name);
        }

        private static void Resume(Coroutine co)
        {
            if (!co.Routine.MoveNext())
            {
                coroutines.Remove(co);
                return;
            }
            WaitForSeconds wait = co.Routine.Current as WaitForSeconds;
            co.ResumeAt = Time.time + (wait != null ? wait.Seconds : FrameTime / 2);
        }
    }
}
