// The main menu (scene UIGameEnter): boot into it, its buttons, the back key, help and notice, the activities panel.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Checks the main menu scene, starting each time from a fresh state. Menu resets everything, loads
/// UIGameEnter and steps two frames so the scene has set itself up before any click. Tests then
/// press buttons or keys through Person and check either the UI manager's screen visibility or
/// whether a named object exists. Play.Loads collects the scene names loaded while an action runs,
/// so each route is checked as an ordered list. Account changes made after Menu only show on a
/// later click or on the next load of the scene.
/// </summary>
public class MenuTests
{
    static void Menu()
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
    }

    static bool Visible(string screen)
    {
        // Visible asks the UI manager about a registered screen; Shown only asks whether an active
        // GameObject with that name or path exists, since GameObject.Find skips inactive objects.
        return UIManager.Instance.IsVisible(screen);
    }

    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }


    [Fact]
    public void BootComesToTheMainMenuWithItsKeptObjects()
    {
        Play.Fresh();
        Play.Load(Scenes.Boot);
        // Steps frames while the boot scene is still the loaded level, giving up once Time.time
        // reaches 5 seconds; two more frames let the menu finish starting.
        while (Application.loadedLevelName == Scenes.Boot && Time.time < 5f)
            EngineLoop.Frame();
        EngineLoop.Frames(2);

        // The managers and pay object created during boot must still exist after the switch to the
        // menu.
        Assert.True(Account.instance != null && MissionManager.instance != null && LoadAssetsBundle.instance != null);
        Assert.True(GiftBagControl.instance != null && Pay.instance.sdk);
        Assert.True(Visible("UI_Mode") && Visible("UI_Option"));
        Assert.False(Visible("UI_VIP") || Visible("UI_MakeSure"));
        Assert.Contains("  Button_Infinite []", Person.Ui());
        Assert.False(Shown("Button_MoreGame")); // the phone side shows no "more games"
    }

    [Fact]
    public void EndlessSetsTheModeAndLoadsTheCharacterBookBehindTempLoading()
    {
        Menu();
        // Only the loads started by the click are collected; the transition scene TempLoading
        // comes first, then the target scene.
        List<string> loads = Play.Loads(() => Person.Click("Button_Infinite"));
        Assert.Equal(GAME_MODE_TYPE.GAME_MODE_INFINITE, UIManager.Instance.m_Game_Type);
        Assert.Equal(new[] { "TempLoading", "UIChoose" }, loads);
    }

    [Fact]
    public void MissionOnAFirstPlayGoesToTheNoviceGuide()
    {
        Menu();
        EngineLoop.Frames(60); // the menu's preload of the level pieces that the novice run is built of
        List<string> loads = Play.Loads(() => Person.Click("Button_Mission"));
        Assert.Equal(GAME_MODE_TYPE.GAME_MODE_MISSION, UIManager.Instance.m_Game_Type);
        Assert.Equal(new[] { "TempLoading", "NoviceGuide", "UIInGame" }, loads); // NoviceGuide's LoadUI adds the run's screens
        Assert.Equal(PlayerCDHJ.GOERGELEI, UIManager.Instance.getCurrentActorId());
    }

    [Fact]
    public void MissionAfterTheFirstPlayGoesToTheCharacterBook()
    {
        Menu();
        // With the first-play flag cleared, the Mission button skips the novice run and goes to
        // the character book like Endless does.
        Account.instance.setIsFristPlay(0);
        List<string> loads = Play.Loads(() => Person.Click("Button_Mission"));
        Assert.Equal(new[] { "TempLoading", "UIChoose" }, loads);
    }

    [Fact]
    public void CardModeOpensOnlyOnceTheSecondMissionHasAStar()
    {
        Menu();
        Person.Click("Button_CardMode");
        // While mission index 1 has no star, the click opens nothing and only shows the hint
        // label, which is gone after two seconds.
        Assert.False(Visible("UI_CradInfo"));
        Assert.Equal("第二关通过后开启此功能", GameObject.Find("Button_CardMode/Label").GetComponent<UILabel>().text);
        EngineLoop.RunFor(2f);
        Assert.False(Shown("Button_CardMode/Label"));

        // One star on mission index 1 is enough for the next click to open the card mode screen.
        Account.instance.setMissionStar(1, 1);
        Person.Click("Button_CardMode");
        Assert.True(Visible("UI_CradInfo"));
    }

    [Theory]
    [InlineData("Button_VIP", "UI_VIP")]
    [InlineData("Button_Gift", "UI_Gift")]
    [InlineData("Button_Sign", "UI_SignIn")]
    [InlineData("Button_Activities", "UI_Activities")]
    [InlineData("Button_MapItem", "UI_MapItemIndex")]
    [InlineData("Button_Xiaoshuo", "UI_XiaoshuoIndex")]
    public void AMenuButtonOpensItsScreen(string button, string screen)
    {
        Menu();
        // Click returns whether the button was found and pressed, so a missing button fails here
        // rather than at the visibility check.
        Assert.True(Person.Click(button));
        EngineLoop.Frame();
        Assert.True(Visible(screen));
    }

    [Fact]
    public void TheSoundButtonSwitchesMusicAndSoundOffAndOn()
    {
        Menu();
        Person.Click("Button_Option");
        Person.Click("Button_Voice");
        Assert.False(AudioManager.instance.GetMusic() || AudioManager.instance.GetSound());
        Assert.Equal("Ui_Btn_Sound_Close", GameObject.Find("Sprite_Voice").GetComponent<UISprite>().spriteName);
        Person.Click("Button_Voice");
        Assert.True(AudioManager.instance.GetMusic() && AudioManager.instance.GetSound());
        Assert.Equal("Ui_Btn_Sound_Open", GameObject.Find("Sprite_Voice").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void GiftAndSignButtonsHideOnceTheGiftIsOwnedAndTodayIsSigned()
    {
        Menu();
        Assert.True(Shown("Button_Gift") && Shown("Button_Sign"));
        // Gift bag 11 owned and a sign date of today are read only when the menu is built, so the
        // scene is loaded again before the buttons are checked.
        Account.instance.addOwnerGiftbag(11);
        Account.instance.setIsSign(true);
        Account.instance.setLastSignDateTime(DateTime.Now);
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        Assert.False(Shown("Button_Gift") || Shown("Button_Sign"));
    }

    [Fact]
    public void ExitAsksFirstAndConfirmQuits()
    {
        Menu();
        Person.Click("Button_Option");
        Person.Click("Button_Exit");
        Assert.True(Visible("UI_MakeSure"));
        Assert.Equal("是否确认离开游戏", GameObject.Find("Label_text").GetComponent<UILabel>().text);
        // On the confirm dialog, Left confirms quitting and Right cancels; quitRequested records
        // the quit without ending the process.
        Assert.False(Application.quitRequested);
        Person.Click("Button_Left");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void BackKeyPausesAndAsksAndCancelRestoresThePause()
    {
        Menu();
        // Escape on the menu sets MissionManager.m_pause and opens the confirm dialog with its
        // tips child; Right clears both, and a second Escape followed by Left quits.
        Person.Key(KeyCode.Escape);
        Assert.True(MissionManager.m_pause);
        Assert.True(Visible("UI_MakeSure") && Shown("UI_MakeSure/tips"));
        Person.Click("Button_Right");
        Assert.False(MissionManager.m_pause || Visible("UI_MakeSure"));
        Assert.False(Application.quitRequested);

        Person.Key(KeyCode.Escape);
        Person.Click("Button_Left");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void BackKeyInTheCharacterBookAsksThroughItsOwnDialog()
    {
        Menu();
        Account.instance.setIsFristPlay(0);
        Play.Loads(() => Person.Click("Button_Mission"));
        Assert.Equal("UIChoose", Application.loadedLevelName);
        Person.Key(KeyCode.Escape);
        // In UIChoose the back key opens the dialog nested under UIChooseMain, not the menu's
        // shared UI_MakeSure screen.
        UI_MakeSure dialog = GameObject.FindObjectOfType<UIChooseMain>().transform.Find("UI_MakeSure").GetComponent<UI_MakeSure>();
        Assert.True(dialog.IsVisible() && MissionManager.m_pause);
    }

    [Fact]
    public void HelpAndNoticeOpenFromTheMenuAndClose()
    {
        Menu();
        Person.Click("Button_Option");
        Person.Click("Button_help");
        Assert.True(Shown("UI_help") && !Shown("UI_Notice"));
        Person.Click("UI_help/Button_Close");
        Assert.False(Shown("UI_help"));

        Person.Click("Button_Notice");
        Assert.True(Shown("UI_Notice") && !Shown("UI_help"));
        // With sdk on, the notice shows the phone side's disclaimer(): the stand-in's phone has none.
        Assert.Null(GameObject.Find("UI_Notice/Label").GetComponent<UILabel>().text);
        Person.Click("UI_Notice/Button_Close");
        Assert.False(Shown("UI_Notice"));
    }

    [Fact]
    public void TheActivitiesPanelTogglesItsPartsAndCloses()
    {
        Menu();
        Person.Click("Button_Activities");
        // Integration and LukyAdventure start hidden and each button shows its part; Button_Hide
        // hides ActiveCenter, and the panel stays open until its own Close.
        Assert.False(Shown("Integration") || Shown("LukyAdventure"));
        Person.Click("Button_Integration");
        Person.Click("Button_LukyAdventure");
        Assert.True(Shown("Integration") && Shown("LukyAdventure"));
        Person.Click("Button_Hide");
        Assert.False(Shown("ActiveCenter"));
        Person.Click("UI_Activities/Button_Close");
        Assert.False(Visible("UI_Activities"));
    }
}
