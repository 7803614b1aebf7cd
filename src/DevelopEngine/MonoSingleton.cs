/*
 * Generic base that gives each MonoBehaviour subclass T one shared instance. The instance is found
 * in the scene or created on first access to Instance, and a created one is kept across scene
 * loads. The static fields belong to each closed type, so every T has its own instance; all of
 * them share the Awake→OnAwake and CreateInstance→OnCreate hooks.
 */
using UnityEngine;

namespace DevelopEngine
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;
        public static bool IsQuiting;
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    // An existing T in the scene is preferred over creating a new object.
                    instance = FindObjectOfType(typeof(T)) as T;
                    if (instance == null)
                    {
                        instance = new GameObject("_" + typeof(T).Name).AddComponent<T>();
                        DontDestroyOnLoad(instance);
                    }
                    if (instance == null)
                    {
                        Debug.LogError("Failed to create instance of " + typeof(T).FullName + ".");
                    }
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            OnAwake();
        }

        protected virtual void OnAwake()
        {

        }

        private void OnApplicationQuit()
        {
            // Clearing the reference on quit means any later Instance access searches for or
            // creates the object again. IsQuiting stays true from then on.
            IsQuiting = true;
            if (instance != null)
            {
                instance = null;
            }
        }

        public static T CreateInstance()
        {
            // Each call runs OnCreate again, so calling this repeatedly repeats the hook.
            if (Instance != null)
            {
                Instance.OnCreate();
            }
            return Instance;
        }
        protected virtual void OnCreate()
        {

        }
    }
}
