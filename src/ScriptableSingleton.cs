/*
 * Base of the game's one-of-a-kind data assets (game config, level piece groups, environments).
 * Instance is the asset kept in Resources under the class's own name, loaded on first use; when
 * there is no such asset a blank one is created, holding only the defaults written in its class.
 */
using UnityEngine;

public class ScriptableSingleton<T> : ScriptableObject where T : ScriptableObject
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<T>(typeof(T).Name);
                if (_instance == null)
                {
                    _instance = ScriptableObject.CreateInstance<T>();
                }
            }
            return _instance;
        }
    }
}
