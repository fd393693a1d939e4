// A stand-in for the Unity engine, written for running this code outside the engine: coroutines and what they can wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Waits the given seconds of game time.
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A running routine of a MonoBehaviour. What a routine may yield: null (or anything not listed here)
    // resumes it on the next frame; a WaitForSeconds once that much game time has passed; a Coroutine once
    // that one has finished (or been stopped); an IEnumerator is started as a coroutine of the same
    // behaviour and waited for in the same way.
    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;

        private readonly List<Coroutine> waiters = new List<Coroutine>();
        private Coroutine waitFor;
        private bool timed;
        private double resumeTime;
        private int yieldFrame;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            running.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && ReferenceEquals(c.owner, owner) && ReferenceEquals(c.routine, routine))
                {
                    c.Finish(false);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && ReferenceEquals(c.owner, owner))
                {
                    c.Finish(false);
                }
            }
        }

        // One pass of the frame loop: advances every coroutine (begun before this pass) whose wait is over.
        internal static void AdvanceAll()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.Finish(false);
                    continue;
                }
                if (c.Ready())
                {
                    c.Step();
                }
            }
            running.RemoveAll(c => c.done);
        }

        internal static void Reset()
        {
            foreach (Coroutine c in running)
            {
                c.done = true;
            }
            running.Clear();
        }

        private bool Ready()
        {
            if (waitFor != null)
            {
                return waitFor.done;
            }
            if (timed)
            {
                return Host.Reached(resumeTime);
            }
            return Host.frameCount > yieldFrame;
        }

        // Runs the routine up to its next yield and records what it waits for.
        private void Step()
        {
            while (!done)
            {
                waitFor = null;
                timed = false;
                if (!routine.MoveNext())
                {
                    Finish(true);
                    return;
                }
                if (done)
                {
                    return;
                }
                object current = routine.Current;
                if (current is WaitForSeconds wait)
                {
                    timed = true;
                    resumeTime = Host.preciseTime + wait.seconds;
                    return;
                }
                Coroutine other = current as Coroutine;
                if (current is IEnumerator nested)
                {
                    other = owner.StartCoroutine(nested);
                }
                if (other != null)
                {
                    if (other.done)
                    {
                        // Already finished: nothing to wait for.
                        continue;
                    }
                    waitFor = other;
                    other.waiters.Add(this);
                    return;
                }
                yieldFrame = Host.frameCount;
                return;
            }
        }

        // Ends the coroutine. One that ran to its end resumes at once the coroutines waiting for it;
        // those waiting for a stopped one resume at their next pass.
        internal void Finish(bool completed)
        {
            if (done)
            {
                return;
            }
            done = true;
            Coroutine[] resumed = waiters.ToArray();
            waiters.Clear();
            if (!completed)
            {
                return;
            }
            foreach (Coroutine w in resumed)
            {
                if (!w.done && ReferenceEquals(w.waitFor, this) && !w.owner.destroyed && w.owner.gameObject.activeInHierarchy)
                {
                    w.Step();
                }
            }
        }
    }
}
