// Loading into a run (scene UILoading): the cloud transition, the bar, the run's scenes, the tip and the briefing, Enter.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives the loading scene from the state the main menu leaves behind. Loading starts fresh, loads
/// UIGameEnter so the menu's kept objects exist, then sets the mode, character 101 and, if given, a
/// mission, and loads UILoading. The first test records every scene-load event while it steps
/// frames until Button_Enter appears. It checks that the bar never drops and that time is frozen at
/// the end, then clicks Enter, which restores time and starts the in-game music. A theory checks
/// that the briefing's opening text depends on the mode and that Enter has not appeared two frames
/// in.
/// </summary>
public class LoadingTests
{
    // The main menu (for the kept objects), the mode, character and mission chosen, then the loading scene as the code loads it.
    static void Loading(GAME_MODE_TYPE mode, int mission)
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        UIManager.Instance.m_Game_Type = mode;
        Account.instance.setCurrentPlayer(101); // as the character book leaves it
        UIManager.Instance.setCurrentActorId(101);
        // A mission of 0 or less leaves the current mission as the menu set it; the theory passes
        // 0 for every mode, including mission mode.
        if (mission > 0)
            MissionManager.instance.setCurrentMission(mission);
        Play.Load("UILoading");
        EngineLoop.Frame();
    }

    static string Text(string label)
    {
        return GameObject.Find(label).GetComponent<UILabel>().text;
    }

    static string Resource(string name)
    {
        // Reads a text asset copied next to the test binaries under Resources; the tip shown must
        // equal one of its '*'-separated entries once each is trimmed.
        return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt"));
    }

    [Fact]
    public void TheBarClimbsThroughTheRunsLoadAndEnterStartsIt()
    {
        List<string> loads = new List<string>();
        Action<string> seen = loads.Add;
        // One handler goes on both events, so scene names from loads and from unavailable scenes
        // end up in one list.
        SceneManager.sceneLoaded += seen;
        SceneManager.sceneUnavailable += seen;
        try
        {
            Loading(GAME_MODE_TYPE.GAME_MODE_MISSION, 3);
            Assert.True(GameObject.Find("Cloud01").GetComponent<TweenPosition>().enabled);
            UIProgressBar bar = GameObject.Find("ProgressBar").GetComponent<UIProgressBar>();
            float before = bar.value;
            // At most 200 frames; the loop stops as soon as Button_Enter exists, and each frame's
            // bar value must be no lower than the previous frame's.
            for (int i = 0; i < 200 && GameObject.Find("Button_Enter") == null; i++)
            {
                Assert.True(bar.value >= before);
                before = bar.value;
                EngineLoop.Frame();
            }
            Assert.True(bar.value >= 0.98f && Time.timeScale == 0f);
            Assert.Contains("MissionGame", loads);
            Assert.Contains("UIInGame", loads);
            Assert.True(GameObject.Find("Label_PointAnyWhere") != null);
            Assert.Null(GameObject.Find("UIClody"));
        }
        finally
        {
            // The handlers come off in finally, so a failed assertion does not leave them on the
            // static events for later tests.
            SceneManager.sceneLoaded -= seen;
            SceneManager.sceneUnavailable -= seen;
        }
        Assert.Contains(Text("Label_Info"), Array.ConvertAll(Resource("LoadingText").Split('*'), s => s.Trim()));
        Assert.Equal("第3关：跑到终点，完成本关的任务目标，躲开沿途的障碍。", Text("UI_LoadingInfo/Label"));

        Person.Click("Button_Enter");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("UI_Loading"));
        Assert.Contains(AudioManager.instance.GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == "BGM_InGame");
    }

    [Theory]
    [InlineData(GAME_MODE_TYPE.GAME_MODE_INFINITE, 0, "在无尽模式中")]
    [InlineData(GAME_MODE_TYPE.GAME_MODE_CARDMODE, 0, "百万大放送")]
    [InlineData(GAME_MODE_TYPE.GAME_MODE_MISSION, 0, "错误")]
    public void TheBriefingFollowsTheMode(GAME_MODE_TYPE mode, int mission, string start)
    {
        Loading(mode, mission);
        EngineLoop.Frames(2);
        Assert.StartsWith(start, Text("UI_LoadingInfo/Label"));
        Assert.Null(GameObject.Find("Button_Enter"));
    }
}
