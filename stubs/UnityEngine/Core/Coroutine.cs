// Stand-in for the Unity engine's coroutines: Coroutine, YieldInstruction, WaitForSeconds (scaled time),
// WaitForEndOfFrame, WaitForFixedUpdate and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // A scene load in progress (see SceneManager): progress climbs to 0.9, where it stays until
    // allowSceneActivation is true; then the scene loads, progress is 1 and isDone true.
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal bool additive;
        internal float progressField;
        internal bool done;
        internal bool activating;

        public bool allowSceneActivation { get; set; } = true;
        // The engine loads on a background thread, so a script that keeps reading progress within one frame sees
        // it climb: each read finds the first stage 0.01 further on, up to 0.9.
        public float progress
        {
            get
            {
                if (!done && progressField < 0.9f)
                    progressField = Math.Min(0.9f, progressField + 0.01f);
                return progressField;
            }
        }
        public bool isDone { get { return done; } }
    }

    // A running coroutine. What it last yielded decides when it goes on: null (or anything else) the next frame
    // after Update; WaitForSeconds once that much scaled time has passed; WaitForFixedUpdate after the next
    // FixedUpdate; WaitForEndOfFrame at the end of the frame; an AsyncOperation once it is done; a Coroutine or
    // an IEnumerator (run as a nested coroutine) as soon as that one finishes.
    public sealed class Coroutine : YieldInstruction
    {
        internal static List<Coroutine> all = new List<Coroutine>();

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        object wait;
        int yieldFrame;
        double until;
        Coroutine waiter;
        bool finished;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            all.Add(c);
            c.Resume();
            return c;
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in all.FindAll(match))
                c.finished = true;
            all.RemoveAll(match);
        }

        void Resume()
        {
            while (!finished)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Finish(false);
                    EngineLoop.Report(e);
                    return;
                }
                if (finished)
                    return;
                if (!more)
                {
                    Finish(true);
                    return;
                }
                wait = routine.Current;
                yieldFrame = Time.frameCount;
                if (wait is WaitForSeconds)
                    until = Time.now + ((WaitForSeconds)wait).seconds;
                if (wait is IEnumerator)
                    wait = Start(owner, (IEnumerator)wait, null);
                Coroutine inner = wait as Coroutine;
                if (inner == null)
                    return;
                if (!inner.finished)
                {
                    inner.waiter = this;
                    return;
                }
                // the nested one has already finished: go on at once
            }
        }

        void Finish(bool wakeWaiter)
        {
            finished = true;
            all.Remove(this);
            if (wakeWaiter && waiter != null && !waiter.finished)
                waiter.Resume();
        }

        // After Update: everything waiting for a frame, seconds or a scene load.
        internal static void Step()
        {
            foreach (Coroutine c in all.ToArray())
            {
                if (c.finished || c.owner.destroyed || Time.frameCount <= c.yieldFrame)
                    continue;
                object w = c.wait;
                bool ready;
                if (w is WaitForSeconds)
                    ready = Time.now >= c.until;
                else if (w is AsyncOperation)
                    ready = ((AsyncOperation)w).isDone;
                else
                    ready = !(w is WaitForEndOfFrame || w is WaitForFixedUpdate || w is Coroutine);
                if (ready)
                    c.Resume();
            }
        }

        // At the end of the frame (WaitForEndOfFrame) or after FixedUpdate (WaitForFixedUpdate).
        internal static void ResumeWaiting(Type instruction)
        {
            foreach (Coroutine c in all.ToArray())
            {
                if (!c.finished && !c.owner.destroyed && c.wait != null && c.wait.GetType() == instruction)
                    c.Resume();
            }
        }
    }
}
