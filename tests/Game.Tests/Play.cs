// The tests' way in: a fresh program with empty PlayerPrefs, then a scene loaded as the start loads it.
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Play
{
    public static void Fresh(int width = 720, int height = 1280)
    {
        Screen.SetSize(width, height);
        Restart();
        PlayerPrefs.DeleteAll();
    }

    // The program starts anew, PlayerPrefs kept: the engine, and the game's static stores that outlive an engine
    // reset (the tables' singletons, the novel's chapters, the pause flag).
    public static void Restart()
    {
        EngineLoop.Reset();
        EngineLoop.ThrowOnError = true;
        foreach (string t in new[] { "ActorDefManager", "ActorInfoManager", "ActorExpDefManager", "ItemDefManager",
                     "SkillDefManager", "NovelDefManager", "GiftBagDefManager" })
            typeof(Account).Assembly.GetType(t).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        ((IDictionary)typeof(NovelDefManager).GetField("m_def", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        MissionManager.m_pause = false;
        Scenes.Install();
    }

    // Loads the scene and runs its first frame.
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineLoop.Frame();
    }

    // The scenes the code loads (built or not by the start) while act runs and the frames after it.
    public static List<string> Loads(Action act, int frames = 10)
    {
        List<string> loads = new List<string>();
        Action<string> seen = loads.Add;
        SceneManager.sceneLoaded += seen;
        SceneManager.sceneUnavailable += seen;
        try
        {
            act();
            EngineLoop.Frames(frames);
        }
        finally
        {
            SceneManager.sceneLoaded -= seen;
            SceneManager.sceneUnavailable -= seen;
        }
        return loads;
    }
}
