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
                if (MonoSingleton<T>.instance == null)
                {
                    MonoSingleton<T>.instance = FindObjectOfType(typeof(T)) as T;
                    if (MonoSingleton<T>.instance == null)
                    {
                        MonoSingleton<T>.instance = new GameObject("_" + typeof(T).Name).AddComponent<T>();
                        DontDestroyOnLoad(MonoSingleton<T>.instance);
                    }
                    if (MonoSingleton<T>.instance == null)
                    {
                        Debug.LogError("Failed to create instance of " + typeof(T).FullName + ".");
                    }
                }
                return MonoSingleton<T>.instance;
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
            MonoSingleton<T>.IsQuiting = true;
            if (MonoSingleton<T>.instance != null)
            {
                MonoSingleton<T>.instance = null;
            }
        }

        public static T CreateInstance()
        {
            if (MonoSingleton<T>.Instance != null)
            {
                MonoSingleton<T>.Instance.OnCreate();
            }
            return MonoSingleton<T>.Instance;
        }
        protected virtual void OnCreate()
        {

        }
    }
}
