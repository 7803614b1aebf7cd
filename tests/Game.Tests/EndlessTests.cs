// Endless mode, card mode and the level-piece preload: from the main menu through the character book into the run,
// the end screens of these runs, the card screens and the turntable, and the bundles that the menu preloads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndlessTests
{
    static UIManager UI { get { return UIManager.Instance; } }

    // The main menu, with the first-time overlays behind the player.
    internal static void Menu()
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        // Marks the menu's first-time overlay as seen and the account as past its first play.
        // Without this the mode buttons would meet the first-play flow that GuideTests drives.
        PlayerPrefs.SetInt("oneUInovice", 1);
        Account.instance.setIsFristPlay(0);
    }

    /// <summary>
    /// Until steps one frame at a time until the named scene is loaded or the frame budget (300 by
    /// default) runs out. It then asserts the scene, so a timeout fails showing the expected and
    /// actual names.
    /// </summary>
    static void Until(string scene, int frames = 300)
    {
        for (int i = 0; i < frames && Application.loadedLevelName != scene; i++)
            EngineLoop.Frame();
        Assert.Equal(scene, Application.loadedLevelName);
    }

    // From the book's Start (after the menu's mode button) through the loading scene into the run.
    static Player Run()
    {
        // The order of steps matters. The book scene must load and settle two frames before its
        // Start button is clicked. The loop below then waits for both the in-game object and the
        // Enter button, because a click before either exists returns false.
        Until("UIChoose");
        EngineLoop.Frames(2);
        Assert.True(Person.Click("Button_Start"));
        Until("UILoading");
        for (int i = 0; i < 300 && (MissionManager.instance.inGame == null || GameObject.Find("Button_Enter") == null); i++)
            EngineLoop.Frame();
        Assert.True(Person.Click("Button_Enter"));
        EngineLoop.Frames(5);
        // The player is read after five frames of the run, and callers use its LevelModel for
        // score, coins and distance.
        return MissionManager.instance.inGame.Player;
    }

    // Dies on the hazard beside the track and closes the revive screen.
    static void Die()
    {
        // Touching DeadTrigger must raise UI_Attribute. Its Close turns down the revive, which
        // lets the mode's end screen appear.
        Person.Touch("DeadTrigger");
        Assert.True(UI.IsVisible("UI_Attribute"));
        Person.Click("UI_Attribute/Button_Close");
    }

    static string Text(string label)
    {
        // When the object is not found, GameObject.Find returns null and GetComponent throws, so a
        // missing label fails the test just as wrong text does.
        return GameObject.Find(label).GetComponent<UILabel>().text;
    }


    [Fact]
    public void AnEndlessRunEndsOnTheEndlessScoreAndAgainRunsMission99Anew()
    {
        Menu();
        // Button_Infinite picks endless mode before Run walks through the book and the loading
        // scene.
        Person.Click("Button_Infinite");
        Player player = Run();
        Assert.Equal(99, MissionManager.instance.getCurrentMissionId());
        Assert.Equal(MissionControlType.MISSION_CONTROL_INFINITY, MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType());
        // Three seconds of play before the coin touch, so coinCount is positive and the label
        // checks below compare a real count rather than zero.
        EngineLoop.RunFor(3f);
        Person.Touch("Coin");
        Die();
        Assert.True(UI.IsVisible("UI_Endless"));
        // Both end-screen labels must equal the LevelModel's score and coin count as plain integer
        // strings. Label_socre is the label's name as the scene spells it.
        Assert.Equal(player.LevelModel.score().ToString(), Text("UI_Endless/Label_socre"));
        Assert.Equal(player.LevelModel.coinCount().ToString(), Text("UI_Endless/Label_coin"));
        Assert.True(player.LevelModel.coinCount() > 0);

        // Play.Loads collects the scenes loaded while the click runs. Again must pass through
        // UILoading and come back on mission 99 with the infinity goal.
        Assert.Contains("UILoading", Play.Loads(() => Person.Click("UI_Endless/Button_again")));
        Assert.Equal(99, MissionManager.instance.getCurrentMissionId());
        Assert.Equal(MissionControlType.MISSION_CONTROL_INFINITY, MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType());
    }

    [Fact]
    public void TheEndlessTrackWrapsAroundAndTheSpeedRisesEvery1000Metres()
    {
        Menu();
        Person.Click("Button_Infinite");
        Player player = Run();
        Mission mission = MissionManager.instance.getCurrentMissionInfo();
        float speed = mission.m_Speed;
        // After 45 seconds the player must still be alive, infinitIndex must be above 0, and the
        // distance must have passed 1000 m.
        EngineLoop.RunFor(45f);
        Assert.False(player.IsDead);
        Assert.True(MissionManager.instance.infinitIndex > 0); // the chunk list ran out and was set up again
        Assert.True(player.LevelModel.Distance > 1000f);
        // The expected value is built from the mission's own m_Speed, read before the run: exactly
        // one 0.5 step over it after 45 seconds.
        Assert.Equal(speed + 0.5f, mission.m_Speed);
    }

    [Fact]
    public void TheEndlessDifficultyRisesAtEachOfItsSegmentsUpToHard()
    {
        Play.Fresh();
        // No scene is loaded here. The run assets are registered and the difficulty control is
        // built directly.
        Scenes.RegisterRunAssets(); // the run's config: its segments at 1000, 2000 and 4000 m
        InfiniteDifficultyControl difficulty = new InfiniteDifficultyControl();
        // These cases trace the segments at 1000, 2000 and 4000 m. 500 falls before the first, so
        // Easy. 1500 gives Normal. 2500 already gives Hard. 5000, past the last segment, is still
        // Hard, so Hard is the ceiling.
        Assert.Equal(LevelDifficulty.Easy, difficulty.GetCurrentDifficulty(500f));
        Assert.Equal(LevelDifficulty.Normal, difficulty.GetCurrentDifficulty(1500f));
        Assert.Equal(LevelDifficulty.Hard, difficulty.GetCurrentDifficulty(2500f));
        Assert.Equal(LevelDifficulty.Hard, difficulty.GetCurrentDifficulty(5000f));
    }

    [Fact]
    public void LevelUpOnTheEndlessScoreRaisesTheLevelForItsCost()
    {
        Menu();
        Person.Click("Button_Infinite");
        Run();
        Die();
        // The current actor, its level and the coins are captured after the death, while the end
        // screen and its level-up button are up.
        ActorInfo actor = Account.instance.getCurrentPlayer();
        int level = actor.getLevel();
        int coins = Account.instance.getGoldCoin();
        Person.Click("UI_Endless/Button_levelup");
        Assert.Equal(level + 1, actor.getLevel());
        // The cost is read for the target level (level + 1), not the current one. With enough
        // coins the level-up takes effect at once and UI_CheckBuy stays hidden.
        Assert.Equal(coins - ActorExpDefManager.instance.getUpgradeInfo(actor.Id(), level + 1).m_coin_cost, Account.instance.getGoldCoin());
        Assert.False(UI.IsVisible("UI_CheckBuy"));
    }

    [Fact]
    public void EndlessCloseGoesBackToTheBookAndLevelUpAsksForMoreWhenShort()
    {
        Menu();
        Person.Click("Button_Infinite");
        Run();
        // Adding the negated balance brings coins and then gems to zero, so the level-up cannot be
        // afforded.
        Account.instance.addGoldCoin(-Account.instance.getGoldCoin());
        Account.instance.addGems(-Account.instance.getGems());
        Die();
        ActorInfo actor = Account.instance.getCurrentPlayer();
        int level = actor.getLevel();
        Person.Click("UI_Endless/Button_levelup");
        Assert.True(UI.IsVisible("UI_CheckBuy"));
        Assert.Equal(level, actor.getLevel());
        // Short of funds, the level-up must open UI_CheckBuy and leave the level as it was; then
        // Close on the end screen must load the book scene.
        Assert.Contains("UIChoose", Play.Loads(() => Person.Click("UI_Endless/Button_close"), 30));
    }
}

public class CardModeTests
{
    static UIManager UI { get { return UIManager.Instance; } }

    static string Text(string label)
    {
        return GameObject.Find(label).GetComponent<UILabel>().text;
    }

    // The menu with the second mission starred, then the card screens up to the second one.
    static void CardScreens(int tickets)
    {
        EndlessTests.Menu();
        // AddCardTime is given the difference so the balance ends at exactly the tickets asked
        // for; for example, with 2 held and 1 wanted it adds -1.
        Account.instance.setMissionStar(1, 3);
        Account.instance.AddCardTime(tickets - Account.instance.GetCardTime());
        Person.Click("Button_CardMode");
        Assert.True(UI.IsVisible("UI_CradInfo"));
        Assert.Equal(tickets.ToString(), Text("UI_CradInfo/TicketLable"));
        // On this fresh start the first card screen must hold a NoviceUI child.
        Assert.NotNull(GameObject.Find("UI_CradInfo/NoviceUI"));
        Person.Click("UI_CradInfo/ButtonStart");
        Assert.True(UI.IsVisible("UI_CradInfoSecond"));
        // Worked case: at 14:xx the hour is outside 3 to 9, so the jackpot label must read 976400;
        // from 3:00 to 9:59 it must read 976500.
        int hour = DateTime.Now.Hour; // the jackpot drops by 100 a minute, from its first minute, outside 3 to 9 o'clock
        Assert.Equal((hour > 2 && hour < 10 ? 976500 : 976400).ToString(), Text("Sprite_JiangChi/Label_Jackpot"));
    }

    [Fact]
    public void ACardRunTakesATicketCountsItsCardsAndOffersTheTurntable()
    {
        CardScreens(1);
        // Starting with a ticket sets card game mode and the onecard pref to 1 at once. The ticket
        // is only spent at the book's Start, as the zero count asserted after Button_Start shows.
        Person.Click("UI_CradInfoSecond/ButtonStartGame");
        Assert.Equal(GAME_MODE_TYPE.GAME_MODE_CARDMODE, UI.m_Game_Type);
        Assert.Equal(1, PlayerPrefs.GetInt("onecard", 0));
        for (int i = 0; i < 300 && Application.loadedLevelName != "UIChoose"; i++)
            EngineLoop.Frame();
        EngineLoop.Frames(2);
        Assert.True(Person.Click("Button_Start"));
        Assert.Equal(0, Account.instance.GetCardTime());
        for (int i = 0; i < 300 && (MissionManager.instance.inGame == null || GameObject.Find("Button_Enter") == null); i++)
            EngineLoop.Frame();
        Assert.True(Person.Click("Button_Enter"));
        EngineLoop.Frames(5);
        Player player = MissionManager.instance.inGame.Player;
        // The card count is random, so the test reads the real value from LevelModel and checks
        // the HUD label one frame later, after it has had a frame to update.
        Person.Touch("RechargeableCard"); // the first card counts 8 to 13
        int cards = player.LevelModel.RechargeableCard;
        Assert.InRange(cards, 8, 13);
        EngineLoop.Frame();
        Assert.Equal(cards.ToString(), Text("Label_CardCount"));
        Person.Touch("DeadTrigger");
        Person.Click("UI_Attribute/Button_Close");
        Assert.True(UI.IsVisible("UI_CardMode"));
        // The end screen and the turntable format the same count differently: no space before the
        // unit on UI_CardMode, one space on UI_Turntable.
        Assert.Equal(cards + "元", Text("UI_CardMode/Label_cardCount"));

        Person.Click("UI_CardMode/Button_Prize");
        Assert.True(UI.IsVisible("UI_Turntable"));
        Assert.Equal(cards + " 元", Text("UI_Turntable/Label_cardCount"));
        // Each spin gets 20 seconds to finish. After the free spin the count label shows 4, and
        // the paid spin, answered unpaid, leaves it at 4.
        Person.Click("UI_Turntable/ButtonStart"); // the first spin is free
        EngineLoop.RunFor(20f);
        Assert.Equal("剩余次数： 4", Text("UI_Turntable/Label_Count"));
        Person.Click("UI_Turntable/ButtonStart"); // the others are paid: the phone answers unpaid
        EngineLoop.RunFor(20f);
        Assert.Equal("剩余次数： 4", Text("UI_Turntable/Label_Count"));
        Person.Click("UI_Turntable/ButtonClose");
        // Close on the turntable must reach the main menu within 60 frames.
        for (int i = 0; i < 60 && Application.loadedLevelName != "UIGameEnter"; i++)
            EngineLoop.Frame();
        Assert.Equal("UIGameEnter", Application.loadedLevelName);
    }

    [Fact]
    public void WithoutATicketTheCardModeOffersAMission()
    {
        // With no ticket, Start Game must show UI_MakeSure while the mode still reads infinite.
        // Its left button then switches to mission mode and loads the book.
        CardScreens(0);
        Person.Click("UI_CradInfoSecond/ButtonStartGame");
        Assert.True(UI.IsVisible("UI_MakeSure"));
        Assert.Equal(GAME_MODE_TYPE.GAME_MODE_INFINITE, UI.m_Game_Type);
        Person.Click("UI_MakeSure/Button_Left");
        Assert.Equal(GAME_MODE_TYPE.GAME_MODE_MISSION, UI.m_Game_Type);
        for (int i = 0; i < 60 && Application.loadedLevelName != "UIChoose"; i++)
            EngineLoop.Frame();
        Assert.Equal("UIChoose", Application.loadedLevelName);
    }
}

public class PreloadTests
{
    [Fact]
    public void TheMenuPreloadsTheLevelPiecesIntoTheirGroupsAndHidesItsBarWhenDone()
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        // The LoadingAssets bar and its slider exist right after the load. The loop waits up to
        // 100 frames for the bar to be removed.
        Assert.NotNull(GameObject.Find("LoadingAssets/Slider"));
        for (int i = 0; i < 100 && GameObject.Find("LoadingAssets") != null; i++)
            EngineLoop.Frame();
        Assert.Null(GameObject.Find("LoadingAssets"));
        EngineLoop.Frames(3);
        Assert.True(LoadAssetsBundle.instance.isLoadAssetsOver());
        // GetAssets("2101") must return an asset whose name is also "2101".
        Assert.Equal("2101", LoadAssetsBundle.instance.GetAssets("2101").name);
        LevelComponentGroups groups = LevelComponentGroups.Instance;
        // Platform 2001 must appear exactly once in the platform group, with a pool size of 21;
        // scene 1001 needs the same pool size in the scene group.
        List<LevelComponent> platforms = groups.PlatformGroup.Group.FindAll(c => c.ID == "2001");
        Assert.Single(platforms);
        Assert.All(platforms, c => Assert.Equal(21, c.PoolSize));
        Assert.Contains(groups.SceneGroup.Group, c => c.ID == "1001" && c.PoolSize == 21);
    }

    [Fact]
    public void BundlesAlreadyCachedLoadOverFramesToo()
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(5); // every bundle is cached now
        // The next launch's preload finds them in the cache.
        typeof(LoadAssetsBundle).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // The private static _instance is cleared through reflection just above, before a second
        // LoadAssetsBundle component is added, so this preload starts from no instance.
        LoadAssetsBundle preload = new GameObject("LoadAssetsBundle").AddComponent<LoadAssetsBundle>();
        // Scenes.LevelPieceBundles gives the new preload its bundles. Within three frames both
        // isLoadAssetsOver() and the LoadAssetsOver field must be true, and "2101" must resolve.
        Scenes.LevelPieceBundles(preload);
        EngineLoop.Frames(3);
        Assert.True(preload.isLoadAssetsOver() && preload.LoadAssetsOver);
        Assert.Equal("2101", preload.GetAssets("2101").name);
    }
}
