// Stand-in for the Unity engine's MonoBehaviour: the script life cycle (Awake, OnEnable, Start, OnDisable, OnDestroy),
// Invoke timers and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The flags pending, awoken, started and on track each script's life cycle: EngineLoop sends
    /// Awake and OnEnable through Refresh, sends Start in the first frame in which the script is
    /// on, and on destruction calls Disable then SendDestroy; Invoke timers sit in one static list
    /// shared by every script and are fired once per frame by StepInvokes.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool pending;  // no messages yet (being built or copied)
        internal bool awoken;
        internal bool started;
        internal bool on;       // OnEnable was sent last, not OnDisable

        // Awake once the object is first active (even when the script is disabled), then OnEnable/OnDisable
        // whenever "enabled and active" changes.
        internal void Refresh()
        {
            Awaken();
            if (!awoken)
                return;
            bool now = enabledField && !destroyed && gameObject.activeInHierarchy;
            if (now == on)
                return;
            on = now;
            EngineLoop.Send(this, now ? "OnEnable" : "OnDisable", null, false);
        }

        internal void Awaken()
        {
            if (awoken || pending || destroyed || gameObject.IsAsset || !gameObject.activeInHierarchy)
                return;
            awoken = true;
            EngineLoop.Send(this, "Awake", null, false);
        }

        internal void Disable()
        {
            if (!on)
                return;
            on = false;
            EngineLoop.Send(this, "OnDisable", null, false);
        }

        internal void SendDestroy()
        {
            if (awoken)
                EngineLoop.Send(this, "OnDestroy", null, false);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Invoke timers run on scaled time, after the coroutines of each frame.
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeatRate = -1f;
        }

        internal static List<Timer> invokes = new List<Timer>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Timer { owner = this, method = methodName, due = Time.now + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Timer { owner = this, method = methodName, due = Time.now + time, repeatRate = repeatRate });
        }

        public void CancelInvoke()
        {
            invokes.RemoveAll(t => t.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(t => t.owner == this && t.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return invokes.Exists(t => t.owner == this && t.method == methodName);
        }

        internal static void StepInvokes()
        {
            foreach (Timer t in invokes.ToArray())
            {
                if (!invokes.Contains(t) || t.owner.destroyed || t.due > Time.now)
                    continue;
                if (t.repeatRate < 0f)
                    invokes.Remove(t);
                else
                    t.due += t.repeatRate;
                EngineLoop.Send(t.owner, t.method, null, false);
            }
        }

        // Runs the routine at once up to its first yield; it goes on in the frame loop. Not on an inactive object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, true);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null);
            return Coroutine.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutine.Stop(c => c.owner == this && c.routine == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutine.Stop(c => c.owner == this && c.methodName == methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutine.Stop(c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Coroutine.Stop(c => c.owner == this);
        }
    }
}
