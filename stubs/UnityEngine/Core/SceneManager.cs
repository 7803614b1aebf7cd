// Stand-in for the Unity engine's SceneManager: scenes are built by the host (SceneBuilder) at the end of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        // Set by the host: builds the named scene's objects (inside BeginSceneBuild/EndSceneBuild);
        // false when it can't build that scene.
        public static Func<string, bool> SceneBuilder;

        public static event Action<string> sceneLoaded;
        public static event Action<string> sceneUnavailable;

        public static string activeSceneName { get; private set; } = "";
        public static string lastFailedScene;

        static List<AsyncOperation> pending = new List<AsyncOperation>();

        // Loads at the end of the current frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = LoadSceneAsync(sceneName, mode);
            op.progressField = 0.9f;
            op.activating = true;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName, additive = mode == LoadSceneMode.Additive };
            pending.Add(op);
            return op;
        }

        // At the end of each frame: progress climbs by 0.3 up to 0.9; at 0.9 a load that may activate is carried out
        // a frame after activation was allowed, so that the frame which allows it still shows the old scene.
        // As in Unity, a load held back (allowSceneActivation false) also holds back the loads asked for after it.
        internal static void Step()
        {
            bool held = false;
            foreach (AsyncOperation op in pending.ToArray())
            {
                if (op.progressField < 0.9f)
                {
                    op.progressField = Math.Min(0.9f, op.progressField + 0.3f);
                    held |= !op.allowSceneActivation;
                }
                else if (held)
                {
                }
                else if (!op.allowSceneActivation)
                {
                    held = true;
                }
                else if (op.allowSceneActivation && !op.activating)
                {
                    op.activating = true;
                }
                else if (op.activating)
                {
                    pending.Remove(op);
                    Load(op.sceneName, op.additive);
                    op.progressField = 1f;
                    op.done = true;
                }
            }
        }

        // A single load first destroys every scene object not kept by DontDestroyOnLoad.
        static void Load(string sceneName, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in EngineLoop.gameObjects.ToArray())
                {
                    if (!go.destroyed && (object)go.transform.parent == null && !go.asset && !go.keep)
                        EngineLoop.DestroyNow(go);
                }
                activeSceneName = sceneName;
            }
            if (SceneBuilder != null && SceneBuilder(sceneName))
            {
                if (sceneLoaded != null)
                    sceneLoaded(sceneName);
            }
            else
            {
                lastFailedScene = sceneName;
                if (sceneUnavailable != null)
                    sceneUnavailable(sceneName);
            }
        }

        // The host's SceneBuilder and event handlers stay.
        internal static void Reset()
        {
            pending.Clear();
            activeSceneName = "";
            lastFailedScene = null;
        }
    }
}
