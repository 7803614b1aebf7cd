// The novice guide (scene NoviceGuide: a first play's Mission button runs the guided run, which waits at each hint
// for the matching swipe or item, and its end clears the first play), and the analytics stand-in (Umeng).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GuideTests
{
    // The main menu of a first play, its Mission button, then the intro skipped.
    static void NoviceRun()
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(60);
        Person.Click("Button_Mission");
        for (int i = 0; i < 300 && GameObject.Find("UI_FinishAnim/UI_FinishAnim") == null; i++)
            EngineLoop.Frame();
        EngineLoop.Frames(30);
        Person.Click("UI_FinishAnim/UI_FinishAnim");
    }

    // Runs until the guide pauses the run; the distance it paused at.
    static float RunToHint()
    {
        for (int i = 0; i < 900 && !MissionManager.m_pause; i++)
            EngineLoop.Frame();
        return MissionManager.instance.inGame.Player.LevelModel.Distance;
    }

    static string Hint()
    {
        return UIManager.Instance.IsVisible("UI_Guide") ? GameObject.Find("UI_Guide/Bel_Label").GetComponent<UILabel>().text : null;
    }

    static string Logged(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void TheFirstMissionRunsTheGuideWhichWaitsAtEachHintForTheMatchingSwipe()
    {
        string log = Logged(NoviceRun);
        Assert.Equal("NoviceGuide", SceneManager.activeSceneName);
        Assert.Equal(PlayerCDHJ.GOERGELEI, Account.instance.getCurrentPlayer().Id());
        log += Logged(() => Assert.InRange(RunToHint(), 80f, 90f));
        Assert.Contains("向左", Hint());
        Assert.Contains("Umeng.Analytics.Event(1001)", log);

        Person.Swipe(new Vector2(1, 0));
        EngineLoop.Frames(10);
        Assert.True(MissionManager.m_pause);
        Person.Swipe(new Vector2(-1, 0));
        EngineLoop.Frames(3);
        Assert.False(MissionManager.m_pause);
        Assert.Null(Hint());

        Assert.InRange(RunToHint(), 140f, 150f);
        Assert.Contains("向右", Hint());
    }

    // Each hint's answer: a swipe, or the HUD's item button that the hint points at; then the chest at the finish,
    // the finish animation skipped, a card, and the reward screen's Close.
    [Fact]
    public void FinishingTheGuideClearsTheFirstPlaySoMissionGoesToTheBook()
    {
        NoviceRun();
        foreach (string answer in new[] { "-1,0", "1,0", "0,1", "0,-1", "0,1", "1,0", "-1,0", "Button_Skill02", "Button_Skill01", "Button_Skill03" })
        {
            RunToHint();
            if (answer.StartsWith("Button"))
                Assert.True(Person.Click("UI_InGame/" + answer));
            else
                Person.Swipe(new Vector2(float.Parse(answer.Split(',')[0]), float.Parse(answer.Split(',')[1])));
            EngineLoop.Frames(3);
            Assert.False(MissionManager.m_pause);
        }
        for (int i = 0; i < 600 && MissionManager.instance.instanceTheFinishMarks == null; i++)
            EngineLoop.Frame();
        Assert.True(Person.Touch("Chest"));
        EngineLoop.RunFor(3f);
        Assert.True(Person.Click("UI_FinishAnim/UI_FinishAnim"));
        EngineLoop.Frames(10);
        Assert.True(Person.Click("UI_Lucky/Button_Card01"));
        for (int i = 0; i < 600 && GameObject.Find("UI_Lucky/Button_Close") == null; i++)
            EngineLoop.Frame();
        Assert.True(Person.Click("UI_Lucky/Button_Close"));
        Assert.False(Account.instance.getIsFristPlay());
        for (int i = 0; i < 300 && SceneManager.activeSceneName != "UIChoose"; i++)
            EngineLoop.Frame();
        Assert.Equal("UIChoose", SceneManager.activeSceneName);
    }

    // The analytics SDK is a stand-in: the boot starts it and each call is only logged.
    [Fact]
    public void TheBootStartsTheAnalyticsWhichOnlyLogItsCalls()
    {
        Play.Fresh();
        string log = Logged(() =>
        {
            Play.Load(Scenes.Boot);
            while (SceneManager.activeSceneName == Scenes.Boot && Time.time < 5f)
                EngineLoop.Frame();
        });
        Assert.Equal("UIGameEnter", SceneManager.activeSceneName);
        Assert.Contains("Umeng.Analytics.StartWithAppKeyAndChannelId(", log);
    }

    // No online values are set: each getter answers its own default, through its try/catch where it has one.
    [Fact]
    public void WithoutOnlineValuesEachGetterAnswersItsDefault()
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        UmengAnalytics umeng = UmengAnalytics.Instance;
        Assert.False(umeng.GetMode());
        Assert.Equal(0f, umeng.GetOnlineJackpotMoney());
        Assert.Null(umeng.GetOnlineStoreCount());
        Assert.Equal(0, umeng.GetOnlineTimeGiftTime());
        Assert.Null(umeng.GetOnlineGiftByUmeng(GiftBagID.BAG_NEW, "NewGift"));
        Assert.Equal(0, umeng.GetOnlineGiftByUmeng());
        Assert.Equal(0, umeng.GetOnlineBookPieceCountByUmeng());
    }
}
