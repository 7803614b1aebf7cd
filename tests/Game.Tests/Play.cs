// The tests' way in: a fresh engine with empty PlayerPrefs, then a scene loaded as the start loads it.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Play
{
    public static void Fresh(int width = 720, int height = 1280)
    {
        EngineLoop.Reset();
        EngineLoop.ThrowOnError = true;
        Screen.SetSize(width, height);
        PlayerPrefs.DeleteAll();
        Scenes.Install();
    }

    // Loads the scene and runs its first frame.
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineLoop.Frame();
    }
}
