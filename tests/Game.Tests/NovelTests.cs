// The novel reader (UI_XiaoshuoIndex, UI_XiaoshuoText) and the map-piece gallery (UI_MapItemIndex, UI_MapItemIn)
// of the main menu: chapters opened with map pieces, read over pages, the next chapter, the first-time guide.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives the menu's novel reader and map-piece gallery through simulated clicks and swipes, then
/// checks labels, account state and scene loads. Each test starts from Menu, which resets the
/// program and PlayerPrefs, so no test sees another's chapters or pieces. Chapters open either by
/// spending pieces (1000 a chapter in these tests) or through a purchase. The purchase answer is
/// set on AndroidJavaObject.PayAnswer; left alone it comes back unpaid. Reading is checked through
/// the page footer and the read flags kept on Account.
/// </summary>
public class NovelTests
{
    // The main menu of a program that starts anew (the novel table's static store emptied); a returning reader unless
    // firstTime (the reader's guide shows until kanxiaoshuo is set).
    static void Menu(bool firstTime = false)
    {
        // Fresh deletes all PlayerPrefs, so the kanxiaoshuo flag below is written into an empty
        // store.
        Play.Fresh();
        if (!firstTime)
            PlayerPrefs.SetInt("kanxiaoshuo", 1);
        Play.Load("UIGameEnter");
        // Two frames let the menu scene start up before the tests click.
        EngineLoop.Frames(2);
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    // A finger swipes the page leftwards; the page turns over the next frames.
    static void TurnPage()
    {
        Person.Swipe(new Vector2(-1, 0));
        EngineLoop.Frames(12);
    }

    [Fact]
    public void EnoughPiecesOpenAChapterThatReadsOverPagesAndIsMarkedRead()
    {
        Menu();
        // The pieces are spent when the index opens, so this must come before the click.
        Account.instance.addMapCount(1500);
        Person.Click("Button_Xiaoshuo");
        Assert.True(Account.instance.GetStory(2) && !Account.instance.GetStory(3));
        // The 1500 pieces minus one chapter's 1000 leaves 500, which the chips label shows as
        // 500/2000.
        Assert.Equal(500, Account.instance.getMapCount());
        Assert.Equal("2/20", Text("Label_Count"));
        Assert.Equal("500/2000", Text("Chips_label_count"));

        // Button_Text02 is chapter 2, whose read flag is index 1 in getStoryRead; the other tests
        // use the same index, one lower than the chapter.
        Person.Click("UI_XiaoshuoIndex/Button_Text02");
        Assert.True(UIManager.Instance.IsVisible("UI_XiaoshuoText") && Account.instance.getStoryRead(1));
        Assert.Equal("第2节", Text("UI_XiaoshuoText/Label_head"));
        Assert.Equal("1 / 2", Text("UI_XiaoshuoText/Label_foot"));
        Assert.StartsWith("Section 02", Text("Label_Text"));
        // The Next button appears only on the last page, here page 2 of 2.
        Assert.False(Shown("Button_Next"));
        TurnPage();
        Assert.Equal("2 / 2", Text("UI_XiaoshuoText/Label_foot"));
        Assert.EndsWith("text.", Text("Label_Text"));
        Assert.True(Shown("Button_Next"));

        // kept: the next start finds the chapter open and the pieces taken
        EngineLoop.Reset();
        // Only the engine restarts here and PlayerPrefs stay, so the reload reads back what the
        // first start saved.
        Scenes.Install();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        Assert.True(Account.instance.GetStory(2) && Account.instance.getStoryRead(1));
        Assert.Equal(500, Account.instance.getMapCount());
    }

    [Fact]
    public void NextOpensTheFollowingChapterAndALockedOneGoesThroughPayAndStays()
    {
        // Chapter 2 is opened directly, so reaching it needs neither pieces nor a purchase.
        Menu();
        Account.instance.AddStory(2);
        Person.Click("Button_Xiaoshuo");
        Person.Click("UI_XiaoshuoIndex/Button_Text01");
        TurnPage();
        // Next from chapter 1 opens chapter 2 and marks it read at once.
        Person.Click("Button_Next");
        Assert.Equal("第2节", Text("UI_XiaoshuoText/Label_head"));
        Assert.Equal("1 / 2", Text("UI_XiaoshuoText/Label_foot"));
        Assert.StartsWith("Section 02", Text("Label_Text"));
        Assert.True(Account.instance.getStoryRead(1));

        TurnPage();
        Person.Click("Button_Next");
        // Chapter 3 is locked and there are no pieces, so Next brings up a purchase prompt instead
        // of the chapter.
        Assert.Equal("是否花费2元购买2000碎片？", Text("UI_MakeSure/Label_text"));
        Person.Click("UI_MakeSure/Button_Left");                   // 购 买: the phone answers unpaid
        Assert.Equal("第2节", Text("UI_XiaoshuoText/Label_head"));
        Assert.False(Account.instance.GetStory(3));
    }

    [Fact]
    public void APaidPurchaseOfTheNextChapterOpensIt()
    {
        Menu();
        Account.instance.AddStory(2);
        Person.Click("Button_Xiaoshuo");
        Person.Click("UI_XiaoshuoIndex/Button_Text02");
        TurnPage();
        Person.Click("Button_Next");
        // The pay answer holds only around the click and is reset in finally, so a failed
        // assertion cannot leave later tests paying.
        AndroidJavaObject.PayAnswer = "PaySuccess";
        try
        {
            Person.Click("UI_MakeSure/Button_Left");
        }
        finally
        {
            AndroidJavaObject.PayAnswer = "PayFailed";
        }
        Assert.Equal("第3节", Text("UI_XiaoshuoText/Label_head"));
        Assert.True(Account.instance.GetStory(3) && Account.instance.getStoryRead(2));
    }

    [Fact]
    public void WithoutPiecesALockedChapterAsksAndStaysLockedWhenUnpaid()
    {
        Menu();
        Person.Click("Button_Xiaoshuo");
        Person.Click("UI_XiaoshuoIndex/Button_Text02");
        // Without pieces the chapter view does not open, and the confirm dialog shows instead.
        Assert.False(UIManager.Instance.IsVisible("UI_XiaoshuoText"));
        Assert.Equal("您没有足够碎片开启最新章节", Text("UI_MakeSure/Label_text"));
        Person.Click("UI_MakeSure/Button_Right");                  // 直接开启
        // Opening directly offers 1000 pieces here, where Next from a read chapter offered 2000.
        Assert.Equal("是否花费2元购买1000碎片？", Text("UI_MakeSure/Label_text"));
        Person.Click("UI_MakeSure/Button_Left");                   // 购买: unpaid
        Assert.False(Account.instance.GetStory(2));
        // The count stays at 1/20 because only the first chapter is open.
        Assert.Equal("1/20", Text("Label_Count"));

        // a chapter past the fourth is not out yet
        Person.Click("UI_XiaoshuoIndex/Button_Text05");
        Assert.Equal("此章节未正式上线，敬请期待", Text("UI_MakeSure/Label_text"));
        Person.Click("UI_MakeSure/Button_Mid");
        Person.Click("UI_XiaoshuoIndex/Button_Close");
        Assert.False(UIManager.Instance.IsVisible("UI_XiaoshuoIndex"));
    }

    [Fact]
    public void TheFirstTimeGuideLeadsThroughAChapterAndAdventureLeavesForTheCharacterBook()
    {
        Menu(firstTime: true);
        Person.Click("Button_Xiaoshuo");
        // With the guide on, only the first chapter's guide button shows; the second appears once
        // chapter 1 has been closed.
        Assert.True(Shown("UI_XiaoshuoIndex/Novice/Button_Text01") && !Shown("UI_XiaoshuoIndex/Novice/Button_Text02"));
        Person.Click("UI_XiaoshuoIndex/Novice/Button_Text01");
        Assert.Equal("第1节", Text("UI_XiaoshuoText/Label_head"));
        Assert.True(Shown("UI_XiaoshuoText/Novice"));
        Person.Click("UI_XiaoshuoText/Button_Close");
        Assert.True(Shown("UI_XiaoshuoIndex/Novice/Button_Text02"));

        Person.Click("UI_XiaoshuoIndex/Novice/Button_Text02");
        Assert.True(Shown("UI_MakeSure/Novice"));
        // Scene loads are gathered by hand, as Play.Loads does but without sceneUnavailable.
        List<string> loads = new List<string>();
        System.Action<string> seen = loads.Add;
        SceneManager.sceneLoaded += seen;
        try
        {
            Person.Click("UI_MakeSure/Novice/Button_Left");        // 冒险
            // Adventure sets the guide flag at once, before any frame runs.
            Assert.Equal(1, PlayerPrefs.GetInt("kanxiaoshuo", 0));
            Assert.False(Shown("UI_XiaoshuoIndex/Novice"));
            EngineLoop.Frames(10);
        }
        finally
        {
            // Removing the handler in finally keeps it from recording scene loads in later tests.
            SceneManager.sceneLoaded -= seen;
        }
        // The loading scene comes first, then UIChoose, with the game set to mission mode.
        Assert.Equal(new[] { "TempLoading", "UIChoose" }, loads);
        Assert.Equal(GAME_MODE_TYPE.GAME_MODE_MISSION, UIManager.Instance.m_Game_Type);
    }

    [Fact]
    public void TheGalleryShowsFoundPiecesAndAPieceOpensItsView()
    {
        Menu();
        // Two pieces are found, which the gallery shows as 12%, with white backgrounds for the
        // found ones only.
        Account.instance.AddIntoMapList(80103);
        Account.instance.AddIntoMapList(80116);
        Person.Click("Button_MapItem");
        Assert.Equal("12%", Text("Label_Per"));
        Assert.Equal(Color.white, GameObject.Find("UI_MapItemIndex/Button_Text03/Background").GetComponent<UISprite>().color);
        Assert.NotEqual(Color.white, GameObject.Find("UI_MapItemIndex/Button_Text04/Background").GetComponent<UISprite>().color);

        // Button_Text16 is piece 80116, found above, so its view reports it opened; Button_Text04
        // has no piece and reports not opened.
        Person.Click("UI_MapItemIndex/Button_Text16");
        Assert.True(UIManager.Instance.IsVisible("UI_MapItemIn"));
        Assert.Equal("出处：第8关", Text("Label_Name"));
        Assert.Equal("状态：已开启", Text("Label_State"));
        Person.Click("UI_MapItemIn/Button_Close");
        Person.Click("UI_MapItemIndex/Button_Text04");
        Assert.Equal("状态：未开启", Text("Label_State"));

        // The black mask closes the piece view, as its close button does.
        Person.Click("UI_MapItemIn/Sprite_blackmask");
        Person.Click("UI_MapItemIndex/Button_Text");               // on to the novel's index
        Assert.True(UIManager.Instance.IsVisible("UI_XiaoshuoIndex"));
    }

    [Fact]
    public void TheLevelMapOpensTheIndexAndTheGalleryToo()
    {
        Menu();
        // The level map is loaded in mission mode, as the menu's adventure sets it.
        UIManager.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_MISSION;
        // 1000 pieces is exactly one chapter's price, so chapter 2 opens from the level map's
        // button as well.
        Account.instance.addMapCount(1000);
        Play.Load("UIMissonChoose");
        EngineLoop.Frames(2);
        Person.Click("UI_MissonButton/Button_Xiaoshuo");
        Assert.True(UIManager.Instance.IsVisible("UI_XiaoshuoIndex") && Account.instance.GetStory(2));
        Assert.Equal("2/20", Text("Label_Count"));
        Person.Click("UI_XiaoshuoIndex/Button_Close");
        Person.Click("UI_MissonButton/Button_MapItem");
        // Nothing was added to the map list, so the gallery reads 0%.
        Assert.Equal("0%", Text("Label_Per"));
    }
}
