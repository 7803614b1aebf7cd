// Stand-in for the Unity engine's Application: scene loading by name (through SceneManager), paths and Quit.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        // Set by Quit; the host stops when it sees it.
        public static bool quitRequested;

        public static int targetFrameRate = -1;

        public static bool isPlaying
        {
            get { return true; }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string persistentDataPath
        {
            // This is the same folder as dataPath, the program's base directory, while Unity keeps
            // persistent data in a separate per-user folder.
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string loadedLevelName
        {
            get { return SceneManager.activeSceneName; }
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return SceneManager.LoadSceneAsync(levelName);
        }

        public static void LoadLevelAdditive(string name)
        {
            SceneManager.LoadScene(name, LoadSceneMode.Additive);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive);
        }

        // Sends OnApplicationQuit to the scripts that have woken.
        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit");
            foreach (MonoBehaviour mb in EngineLoop.behaviours.ToArray())
            {
                if (mb.awoken && !mb.destroyed)
                    EngineLoop.Send(mb, "OnApplicationQuit", null, false);
            }
        }
    }
}
