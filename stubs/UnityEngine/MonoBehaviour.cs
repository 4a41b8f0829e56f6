// Stand-in for the Unity engine (no registry serves it): scripts, coroutines and the frame loop
// that Unity runs for them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        class Routine
        {
            public IEnumerator body;
            public int frame;
            public double resumeAt;
        }

        readonly List<Routine> routines = new List<Routine>();
        internal bool started;

        // Unity calls Start, Update and Reset by name, whatever their access.
        internal void Call(string methodName)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            GetType().GetMethod(methodName, flags, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }

        // Runs the coroutine up to its first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            routines.Add(r);
            Step(r);
        }

        void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = Time.frameCount;
            r.resumeAt = Time.elapsed + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        // `yield return null` resumes next frame; WaitForSeconds(s) once s seconds of frame time have passed.
        internal void AdvanceCoroutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (Time.frameCount > r.frame && Time.elapsed >= r.resumeAt)
                    Step(r);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        internal static int frameCount;
        internal static double elapsed;
        public static float deltaTime { get; private set; }

        // The host's frame loop: per frame, Start once on each new script of each active object,
        // then Update on each, then their coroutines.
        public static void RunFrames(int frames, float frameTime)
        {
            for (int f = 0; f < frames; f++)
            {
                frameCount++;
                elapsed += frameTime;
                deltaTime = frameTime;
                var scripts = new List<MonoBehaviour>();
                foreach (GameObject go in GameObject.scene.ToArray())
                {
                    if (go.activeInHierarchy)
                        scripts.AddRange(go.components.OfType<MonoBehaviour>());
                }
                foreach (MonoBehaviour script in scripts.FindAll(s => !s.started))
                {
                    script.started = true;
                    script.Call("Start");
                }
                scripts.ForEach(s => s.Call("Update"));
                scripts.ForEach(s => s.AdvanceCoroutines());
            }
        }
    }
}
