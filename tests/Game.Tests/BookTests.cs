// The character book (scene UIChoose): browse and choose, start from the book, buy, upgrade, and the gem/coin store.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test enters through Book, which begins with Play.Fresh, so none depends on what an earlier
/// one bought or levelled. The expected coin and gem sums start from the fresh account's 4000 coins
/// and 200 gems.
/// </summary>
public class BookTests
{
    // A fresh start (tables read anew) into the main menu, then into the book through the menu's button.
    static void Book(string button = "Button_Infinite", bool overlay = false)
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        if (!overlay)
            PlayerPrefs.SetInt("oneUInovice", 1);
        Account.instance.setIsFristPlay(0);
        // Button_Infinite enters the book in endless mode, Button_Mission in mission mode; the
        // mode decides where the book's Start leads.
        Assert.True(Person.Click(button));
        // Waits at most 30 frames for the scene change, so a button that never reaches the book
        // fails on the next assert rather than deep in a test.
        for (int i = 0; i < 30 && Application.loadedLevelName != "UIChoose"; i++)
            EngineLoop.Frame();
        Assert.Equal("UIChoose", Application.loadedLevelName);
        EngineLoop.Frames(2);
    }

    static string Text(string path)
    {
        GameObject go = GameObject.Find(path);
        // Gives null when nothing is found at the path, so an Assert.Equal on the text fails with
        // a null instead of throwing.
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    // Clicks and lets the book's page turn finish.
    static void Click(string name, int frames = 30)
    {
        // The button's name is the assert message, so a failed click reports which button it was;
        // tests pass 1 or 2 frames where no page turn follows, as for dialogs and buys.
        Assert.True(Person.Click(name), name);
        EngineLoop.Frames(frames);
    }


    static bool Enabled(string name)
    {
        // The tests read a disabled collider as a button that can't be used, e.g. Juese under the
        // overlay, or ButtonLevelUp under a dialog or the store; a name that isn't found throws
        // here.
        return GameObject.Find(name).GetComponent<Collider>().enabled;
    }

    static Account A { get { return Account.instance; } }

    // What the next level of that actor costs and gives.
    static ActorUpgradeInfo Next(int id)
    {
        ActorInfo info = ActorInfoManager.instance.getActorInfo(id);
        return info.getUpgradeInfo(info.getLevel() + 1);
    }

    [Fact]
    public void TheBookShowsEachPlayerPetAndHorseWithTheOverlayOnce()
    {
        Book(overlay: true);
        Assert.Equal("点击向左向右箭头切换人物", Text("UI_Novice_Label"));
        Assert.False(Enabled("Juese"));
        // Four taps on the overlay's ground take it through its steps; after the fourth it is gone
        // and the pref that keeps it away is saved.
        for (int i = 0; i < 4; i++)
            Click("Button_Ground", 1);
        Assert.False(Shown("Button_Ground"));
        Assert.Equal(1, PlayerPrefs.GetInt("oneUInovice"));
        Assert.True(Enabled("Juese"));

        Assert.Equal("Player101", Text("PageA/Sprite_Name"));
        Assert.Equal("花费" + Next(101).m_coin_cost + "金币", Text("PageA/Sprite_LevelUp/Label_LevelUp"));
        Click("Button_Right");
        Assert.Equal("Player111", Text("PageA/Sprite_Name"));
        Click("Button_Left");
        // Left from 111 gives 101, and Left again wraps to the end of the list. There 131 is last
        // and 121 comes before it, as the purchase tests rely on.
        Click("Button_Left");
        Assert.Equal("Player131", Text("PageA/Sprite_Name"));
        Assert.True(Shown("PageA/Sprite_Buy_Coin"));
        // Start-with-pet is off while the account has no pet; after pets 201 and 202 are added and
        // 201 made current, the pet tab shows it on.
        Assert.False(Enabled("Button_StartPet"));

        // The account is changed directly; the tab click that follows builds the pet pages from
        // it.
        A.addOwnerActor(201);
        A.addOwnerActor(202);
        A.setCurrentPet(201);
        Click("Chongwu");
        Assert.Equal("Pet201", Text("PageA/Sprite_Name"));
        // Only the current pet reads as summoned; the other owned pet reads as not summoned.
        Assert.Equal("已召唤", Text("PageA/Button_Pet/Label"));
        Assert.True(Enabled("Button_StartPet"));
        Click("Button_Right");
        Assert.Equal("Pet202", Text("PageA/Sprite_Name"));
        Assert.Equal("未召唤", Text("PageA/Button_Pet/Label"));
        Click("Zuoqi");
        Assert.Equal("Horse301", Text("PageA/Sprite_Name"));
        Assert.False(Shown("PageA/Button_Pet"));

        // Back to the menu and into the book again: the overlay stays away.
        Assert.Contains("UIGameEnter", Play.Loads(() => Person.Click("UI_Main/ButtonClose")));
        Assert.Contains("UIChoose", Play.Loads(() => Person.Click("Button_Infinite")));
        Assert.False(Shown("Button_Ground"));
        Assert.Equal("Player101", Text("PageA/Sprite_Name"));
    }

    [Fact]
    public void APetsChipCountShowsAndTheNextPetWithNoneShowsNone()
    {
        Book();
        // The chips are saved after the book is open, so the pet tab must read them when it is
        // clicked.
        A.SavePetsChips(201, 3);
        Click("Chongwu");
        Assert.Equal("3", Text("PageA/Label_chips"));
        Click("Button_Right");
        Assert.Equal("Pet202", Text("PageA/Sprite_Name"));
        // A pet with no chip entry shows 0, not the count of the pet before it.
        Assert.Equal("0", Text("PageA/Label_chips"));
    }

    [Fact]
    public void StartWithAnOwnedPlayerGoesOnToTheEndlessMission()
    {
        Book();
        // One page right is 111, owned from the first start like 101, so Start goes through at
        // once.
        Click("Button_Right");
        List<string> loads = Play.Loads(() => Person.Click("Button_Start"));
        Assert.Equal(111, A.getCurrentPlayerId());
        Assert.Equal(111, UIManager.Instance.getCurrentActorId());
        // The endless mode's start sets mission 99 and the actor on both the account and the UI
        // manager.
        Assert.Equal(99, MissionManager.instance.getCurrentMissionId());
        Assert.Contains("UILoading", loads);
    }

    [Fact]
    public void StartInMissionModeGoesToTheMissionMapAndCardModeTakesATicket()
    {
        Book("Button_Mission");
        // In mission mode Start opens the mission map instead of loading a run.
        Assert.Contains("UIMissonChoose", Play.Loads(() => Person.Click("Button_Start")));

        Book();
        // Card mode is set on the UI manager directly; the start then spends one card time from
        // the count.
        UIManager.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_CARDMODE;
        A.AddCardTime(2);
        Assert.Contains("UILoading", Play.Loads(() => Person.Click("Button_Start")));
        Assert.Equal(1, A.GetCardTime());
    }

    [Fact]
    public void StartFromAPetPageUsesAnOwnedPlayer()
    {
        Book();
        Click("Button_Right");
        // Two pages right is 113, a player not owned, so a start from the pet page must fall back
        // to an owned player.
        Click("Button_Right");
        Click("Chongwu");
        Assert.Contains("UILoading", Play.Loads(() => Person.Click("Button_Start")));
        Assert.Contains(A.getCurrentPlayerId(), new[] { 101, 111 });

        Book("Button_Mission");
        Click("Chongwu");
        // In mission mode the pet page's own start button leads to the mission map, with 101 as
        // the player.
        Assert.Contains("UIMissonChoose", Play.Loads(() => Person.Click("Button_StartPet")));
        Assert.Equal(101, A.getCurrentPlayerId());
    }

    [Fact]
    public void StartWithAPlayerNotOwnedAsksToBuyItAndPayStaysUnpaid()
    {
        Book();
        Click("Button_Right");
        Click("Button_Right");
        Person.Click("Button_Start");
        // The dialog turns the level-up button behind it off; Button_Left is the dialog's confirm.
        Assert.Equal("是否花费10元购买此角色？", Text("UI_MakeSure/Label_text"));
        Assert.False(Enabled("ButtonLevelUp"));
        List<string> loads = Play.Loads(() => Person.Click("UI_MakeSure/Button_Left"));
        // Confirming hands the purchase to Pay, and no paid answer comes, so nothing loads and 113
        // stays unowned; the dialog closes and the buy button is on again.
        Assert.Empty(loads);
        Assert.DoesNotContain(113, A.getOwnerPlayers());
        Assert.False(Shown("UI_MakeSure"));
        Assert.True(Enabled("ButtonBuyCoin"));
    }

    [Fact]
    public void Player121IsBoughtWithCoinsOrThroughTheCoinDialog()
    {
        Book();
        Click("Button_Left");
        Click("Button_Left");
        Assert.Equal("Player121", Text("PageA/Sprite_Name"));
        // A player's price is the coin cost of its level 1.
        int price = ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_coin_cost;
        Click("ButtonBuyCoin", 2);
        Assert.Contains(121, A.getOwnerPlayers());
        // With 4000 coins the price is paid at once: 4000 - price, shown on the coin label too,
        // and the now owned player's page offers a level-up.
        Assert.Equal(4000 - price, A.getGoldCoin());
        Assert.Equal((4000 - price).ToString(), Text("Label_Coin"));
        Assert.True(Shown("PageA/Sprite_LevelUp"));

        Book();
        A.addGoldCoin(-4000);
        Click("Button_Left");
        Click("Button_Left");
        Click("ButtonBuyCoin", 2);
        Assert.Equal("是否花费80玉髓购买50000金币", Text("UI_MakeSure/Label_text"));
        // With 0 coins the buy first offers the exchange; confirming trades 80 of the 200 gems for
        // 50000 coins and then buys. That leaves 50000 - price coins and 120 gems.
        Click("UI_MakeSure/Button_Left", 2);
        Assert.Contains(121, A.getOwnerPlayers());
        Assert.Equal(new[] { 50000 - price, 120 }, new[] { A.getGoldCoin(), A.getGems() });
    }

    [Fact]
    public void OtherActorsAreBoughtThroughPayWhichAnswersUnpaid()
    {
        Book();
        Click("Button_Left");
        Click("Button_Left"); // player 121 seen last
        Click("Zuoqi");
        Click("ButtonBuyPetDiamond", 2);
        Assert.Equal("是否花费10元购买此坐骑？", Text("UI_MakeSure/Label_text"));
        // A horse costs money, not coins, so the confirm only records the item on Pay; the horse
        // stays unowned and its buttons come back on.
        Click("UI_MakeSure/Button_Left", 2);
        Assert.Equal("购买角色/宠物/坐骑", Pay.instance.itemIndex);
        Assert.Empty(A.getOwnerHorses());
        Assert.True(Enabled("ButtonBuyPetDiamond"));
        Assert.True(Enabled("Zuoqi"));

        // The phone answering paid (a test's stand-in) grants the horse.
        GameObject.Find("Pay").SendMessage("PaySuccess", "11");
        // The granted horse is not made current: its button reads not summoned.
        Assert.Contains(301, A.getOwnerHorses());
        Assert.Equal("未召唤", Text("PageA/Button_Pet/Label"));
    }

    [Fact]
    public void UpgradeCostsCoinsRaisesTheLevelAndSavesIt()
    {
        Book();
        ActorInfo info = ActorInfoManager.instance.getActorInfo(101);
        int level = info.getLevel();
        ActorUpgradeInfo next = Next(101);
        // The level-up sets attribute 2 to the next level's value and charges its coin cost; the
        // tip shows that level's skill1 text.
        Click("ButtonLevelUp", 2);
        Assert.Equal(level + 1, info.getLevel());
        Assert.Equal(next.m_attrs[2], info.getAttr(2));
        Assert.Equal(4000 - next.m_coin_cost, A.getGoldCoin());
        Assert.Equal(next.skill1, Text("UI_Tips/Label_tip01"));
        // After 100 frames the page shows the next level's price and the gained level's title.
        EngineLoop.Frames(100);
        Assert.Equal("花费" + Next(101).m_coin_cost + "金币", Text("PageA/Sprite_LevelUp/Label_LevelUp"));
        Assert.Equal(next.m_title, Text("PageA/Label_Info"));
        // The actor's record is saved under its id as a key, led by its level.
        Assert.StartsWith(info.getLevel() + ",", PlayerPrefs.GetString("101"));
    }

    [Fact]
    public void UpgradeShortOfCoinsOrGemsOffersTheExchangeOrTheGemPack()
    {
        Book();
        int level = ActorInfoManager.instance.getActorInfo(101).getLevel();
        A.addGoldCoin(-4000);
        Click("ButtonLevelUp", 2);
        Assert.Equal("是否花费80玉髓购买50k金币！", Text("UI_MakeSure/Label_text"));
        // Confirming only exchanges, 0 + 50000 coins and 200 - 80 = 120 gems; the level stays, so
        // the player must tap level-up again.
        Click("UI_MakeSure/Button_Left", 2);
        Assert.Equal(new[] { 50000, 120 }, new[] { A.getGoldCoin(), A.getGems() });
        Assert.Equal(level, ActorInfoManager.instance.getActorInfo(101).getLevel());

        A.addOwnerActor(201);
        // 120 - 120 leaves 0 gems; a pet's level-up costs gems, so the dialog offers the 516-gem
        // pack for money instead.
        A.addGems(-120);
        int petLevel = ActorInfoManager.instance.getActorInfo(201).getLevel();
        Click("Chongwu");
        Click("ButtonLevelUp", 2);
        Assert.Equal("是否花费29元购买516玉髓！", Text("UI_MakeSure/Label_text"));
        Click("UI_MakeSure/Button_Left", 2);
        Assert.Equal("购买516玉髓", Pay.instance.itemIndex);
        // Pay gets the pack's item but no paid answer comes: the gems stay 0 and the pet's level
        // stays.
        Assert.Equal(0, A.getGems());
        Assert.Equal(petLevel, ActorInfoManager.instance.getActorInfo(201).getLevel());
    }

    [Fact]
    public void OneTapMaxLevelGoesThroughPayAndStaysUnpaid()
    {
        Book();
        int level = ActorInfoManager.instance.getActorInfo(101).getLevel();
        Click("ButtonLevelUpFull", 2);
        Assert.Equal("是否花费12元购买一键满级？", Text("UI_MakeSure/Label_text"));
        // Confirming hands the one-tap max level to Pay; no answer comes, so the level stays and
        // the button is on again.
        Click("UI_MakeSure/Button_Left", 2);
        Assert.Equal("一键满级", Pay.instance.itemIndex);
        Assert.Equal(level, ActorInfoManager.instance.getActorInfo(101).getLevel());
        Assert.True(Enabled("ButtonLevelUpFull"));
    }

    [Fact]
    public void TheStoreSellsGemPacksThroughPayAndCoinPacksForGems()
    {
        Book();
        Click("Sprite_DiamondBG", 1);
        // The store shows by moving to the origin; while it is there the level-up button behind it
        // is off.
        Assert.Equal(Vector3.zero, GameObject.Find("UI_Store").transform.localPosition);
        Assert.False(Enabled("ButtonLevelUp"));
        Click("Itme01", 1);
        Assert.Equal("是否花费6元购买76玉髓？", Text("UI_MakeSure/Label_text"));
        Click("UI_MakeSure/Button_Left", 1);
        Assert.Equal("购买76玉髓", Pay.instance.itemIndex);
        // Gem packs cost money: Pay gets the item and the gems stay 200.
        Assert.Equal(200, A.getGems());

        Click("Itme04", 1);
        Assert.Equal(new[] { 4000 + 100000, 120 }, new[] { A.getGoldCoin(), A.getGems() });   // the first buy counts twice
        Click("Itme05", 1);
        // Itme05 takes the 120 gems left: 104000 + 100000 = 204000 coins, 0 gems.
        Assert.Equal(new[] { 104000 + 100000, 0 }, new[] { A.getGoldCoin(), A.getGems() });
        Click("Itme04", 1);
        // With 0 gems the coin pack is not paid: coins stay 204000 and the dialog offers the
        // 148-gem pack for money instead.
        Assert.Equal(new[] { 204000, 0 }, new[] { A.getGoldCoin(), A.getGems() });
        Assert.Equal("是否花费10元购买148玉髓？", Text("UI_MakeSure/Label_text"));
        Assert.Equal("204000", Text("Label_Coin"));

        Click("UI_Store/ButtonClose", 1);
        // Closing the store gives the level-up button back.
        Assert.True(Enabled("ButtonLevelUp"));
    }

    // From the book into a mission, to death: the revive screen and then the failure screen level the character up
    // too, and say so at the top level.
    [Fact]
    public void TheRunsEndScreensLevelUpTheCharacterAndSayWhenItIsAtTheTop()
    {
        Book("Button_Mission");
        PlayerPrefs.SetInt("oneMission", 1);
        // The extra coins pay for the level-ups below, up to the top level.
        A.addGoldCoin(30000);
        Assert.Contains("UIMissonChoose", Play.Loads(() => Person.Click("Button_Start")));
        // Door 0 opens the first mission's briefing, whose Start leads through the loading scene,
        // given up to 90 frames.
        Person.Click("Button_Misson000");
        Assert.Contains("UILoading", Play.Loads(() => Person.Click("UI_Settlement_Button/Button_Start"), 90));
        // The loading's Enter button appears only after the loading runs, up to 300 frames.
        for (int i = 0; i < 300 && GameObject.Find("Button_Enter") == null; i++)
            EngineLoop.Frame();
        Person.Click("Button_Enter");
        EngineLoop.Frames(20);
        Person.Click("UI_FinishAnim/UI_FinishAnim");
        Player player = MissionManager.instance.inGame.Player;
        // Kills are tried until IsDead, at most ten times, with 70 frames after each for the hit
        // to play out.
        for (int i = 0; i < 10 && !player.IsDead; i++)
        {
            player.TryKill();
            EngineLoop.Frames(70);
        }
        Assert.True(UIManager.Instance.IsVisible("UI_Attribute"));

        ActorInfo info = ActorInfoManager.instance.getActorInfo(101);
        int level = info.getLevel();
        // Each level-up here is given 150 frames for its effect before the level is read.
        Click("UI_Attribute/Button_LevelUp", 150);
        Assert.Equal(level + 1, info.getLevel());
        Person.Click("UI_Attribute/Button_Close");
        Assert.True(UIManager.Instance.IsVisible("UI_Fail"));
        // The fail screen's button levels up one step per click until the top level.
        while (!info.isMaxLevel())
        {
            level = info.getLevel();
            Click("UI_Fail/Button_LevelUp", 150);
            Assert.Equal(level + 1, info.getLevel());
        }
        // One more click at the top levels nothing and shows the top-level tip.
        Click("UI_Fail/Button_LevelUp", 2);
        Assert.Equal("当前角色已满级！", Text("UI_Tips/Label_tip01"));
    }
}
