// Stand-in for the Unity engine's player loop: the host drives frames, builds scenes and resets the engine here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // When true, an exception thrown by a script message is rethrown instead of logged (tests set it).
        public static bool ThrowOnError;

        // Live objects, in creation order (destroyed ones are dropped at the end of each frame).
        internal static List<Object> objects = new List<Object>();
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        // Scene build mode: components added meanwhile wait for EndSceneBuild.
        internal static bool building;
        static List<MonoBehaviour> built = new List<MonoBehaviour>();

        struct PendingDestroy
        {
            public Object target;
            public double due;
        }
        static List<PendingDestroy> destroyQueue = new List<PendingDestroy>();

        // One frame of the player loop.
        public static void Frame(float dt = 1f / 30f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.real += dt;
            Input.NextFrame();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.on && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start", null, false);
                }
            }
            // Fixed steps (Time.fixedDeltaTime, 0.02 s unless the game sets it) up to the frame's scaled time.
            while (Time.timeScale > 0f && Time.fixedDeltaTime > 0f && Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-7)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    CallAll("FixedUpdate");
                    Physics.Step();
                }
                finally
                {
                    Time.inFixedStep = false;
                }
                Coroutine.ResumeWaiting(typeof(WaitForFixedUpdate));
            }
            CallAll("Update");
            Coroutine.Step();
            MonoBehaviour.StepInvokes();
            Animation.Step(Time.deltaTime);
            CallAll("LateUpdate");
            Coroutine.ResumeWaiting(typeof(WaitForEndOfFrame));
            DestroyDue();
            SceneManager.Step();
            Compact();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Frame();
        }

        public static void RunFor(float seconds, float dt = 1f / 30f)
        {
            for (double t = 0; t < seconds - 1e-6; t += dt)
                Frame(dt);
        }

        // The host's app loses (false) or regains (true) focus, as on a phone's home key: the active scripts get
        // OnApplicationPause(paused) then OnApplicationFocus(focused), or on regaining the focus first; one sent
        // without a parameter is called as well.
        public static void Focus(bool focused)
        {
            foreach (string message in focused ? new[] { "OnApplicationFocus", "OnApplicationPause" } : new[] { "OnApplicationPause", "OnApplicationFocus" })
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.on && !mb.destroyed)
                        Send(mb, message, message == "OnApplicationFocus" ? focused : !focused, true);
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.on && mb.started)
                    Send(mb, message, null, false);
            }
        }

        public static void BeginSceneBuild()
        {
            building = true;
        }

        // Awake for every component built since BeginSceneBuild on an active object, then OnEnable, in creation order.
        public static void EndSceneBuild()
        {
            Assert.IsTrue(building, "EndSceneBuild without BeginSceneBuild");
            building = false;
            List<MonoBehaviour> list = built;
            built = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in list)
                mb.pending = false;
            foreach (MonoBehaviour mb in list)
                mb.Awaken();
            foreach (MonoBehaviour mb in list)
                mb.Refresh();
        }

        // A new component gets its first messages now, or at EndSceneBuild while a scene is being built.
        internal static void Introduce(MonoBehaviour mb)
        {
            if (building)
            {
                mb.pending = true;
                built.Add(mb);
            }
            else
            {
                mb.pending = false;
                mb.Refresh();
            }
        }

        // A prefab: an asset that gets no messages and is not found by Find or FindObjectsOfType.
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        // Destroys every object without messages and puts the engine back to its first state.
        public static void Reset()
        {
            foreach (Object o in objects)
                o.destroyed = true;
            objects.Clear();
            gameObjects.Clear();
            behaviours.Clear();
            built.Clear();
            building = false;
            destroyQueue.Clear();
            Coroutine.all.Clear();
            MonoBehaviour.invokes.Clear();
            Time.now = 0;
            Time.fixedNow = 0;
            Time.inFixedStep = false;
            Time.real = 0;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.frameCount = 0;
            Input.Reset();
            Resources.Reset();
            WWW.Reset();
            PlayerPrefs.Reset();
            SceneManager.Reset();
            Application.quitRequested = false;
            Application.targetFrameRate = -1;
        }

        internal static void QueueDestroy(Object target, float t)
        {
            destroyQueue.Add(new PendingDestroy { target = target, due = Time.now + t });
        }

        static void DestroyDue()
        {
            List<PendingDestroy> due = destroyQueue.FindAll(d => d.due <= Time.now);
            destroyQueue.RemoveAll(d => d.due <= Time.now);
            foreach (PendingDestroy d in due)
                DestroyNow(d.target);
        }

        internal static void DestroyNow(Object target)
        {
            if (target.destroyed)
                return;
            GameObject go = target as GameObject;
            Component component = target as Component;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                go.CollectTree(tree);
                foreach (GameObject g in tree)
                    foreach (MonoBehaviour mb in g.Behaviours())
                        mb.Disable();
                foreach (GameObject g in tree)
                    foreach (MonoBehaviour mb in g.Behaviours())
                        mb.SendDestroy();
                go.transform.Detach();
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                        Kill(c);
                }
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else if ((object)component != null)
            {
                MonoBehaviour mb = component as MonoBehaviour;
                if ((object)mb != null)
                {
                    mb.Disable();
                    mb.SendDestroy();
                }
                component.gameObject.components.Remove(component);
                Kill(component);
            }
            else
            {
                target.destroyed = true;
            }
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
        }

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            gameObjects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
        }

        // Messages: a method of that name (any access, declared in the script or its bases), with no parameter
        // or with one when a value is sent. An IEnumerator result runs as a coroutine. Returns whether one was found.
        internal static bool Send(object target, string name, object value, bool withValue)
        {
            MethodInfo m = FindMethod(target.GetType(), name, withValue);
            if (m == null)
                return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
                args = new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                MonoBehaviour mb = target as MonoBehaviour;
                if (result is IEnumerator && (object)mb != null)
                    mb.StartCoroutine((IEnumerator)result);
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, bool withValue)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + withValue;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && (n == 0 || (withValue && n == 1)))
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        internal static void Report(Exception e)
        {
            if (ThrowOnError)
                ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogError(e.ToString());
        }
    }
}
