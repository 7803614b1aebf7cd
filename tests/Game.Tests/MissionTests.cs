// Mission mode: the level map (UIMissonChoose), the briefing, a mission to its stars, death and revive, the cards, failure.
using UnityEngine;
using UnityEngine.SceneManagement;
using DevelopEngine;
using Xunit;

/// <summary>
/// Plays mission mode through the level map, the briefing, loading, the run, revive, failure and
/// the card screens. Map starts fresh, loads the menu, marks the account past its first play,
/// writes the highest mission reached and the stars for each mission given, then loads
/// UIMissonChoose. Enter builds on Map and goes through a door, Start, the loading Enter button and
/// the intro skip to return a running Player. Die, Finish, Until and Loaded step frames only up to
/// fixed caps, so a stalled flow fails an assertion instead of hanging. Payments are completed by
/// sending PaySuccess to the Pay object with the index of a named item in Pay.instance.index.
/// </summary>
public class MissionTests
{
    // The main menu (for its persistent objects), the stars of the first missions, then the level map as the code
    // loads it; guided: the first-time guide not yet seen.
    static void Map(bool guided, params int[] stars)
    {
        Play.Fresh();
        if (!guided)
            PlayerPrefs.SetInt("oneMission", 1);
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        MonoSingleton<UIManager>.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_MISSION; // as the menu's Mission button leaves it
        Account.instance.setIsFristPlay(0); // the menu sends a first play to the novice run, never to the map
        // Stars are stored by zero-based mission index, and the highest mission rises to the count
        // given; Map(false, 3, 2) gives doors 0 and 1 three and two stars, sets the highest
        // mission to 2, and so leaves door 2 open and door 3 locked.
        for (int i = 0; i < stars.Length; i++)
        {
            Account.instance.setMaxMission(i + 1);
            Account.instance.setMissionStar(i, stars[i]);
        }
        Play.Load("UIMissonChoose");
        EngineLoop.Frames(2);
    }

    // Frames until that scene is loaded (at most three seconds); the scene then shown.
    static string Until(string scene)
    {
        // Returns whatever scene is active when the cap runs out, so a caller's Assert.Equal
        // reports the scene it actually got.
        for (int i = 0; i < 90 && SceneManager.activeSceneName != scene; i++)
            EngineLoop.Frame();
        return SceneManager.activeSceneName;
    }

    static Transform Door(int index)
    {
        // Door names carry a three-digit, zero-padded index; for example, 2 gives
        // Button_Misson002.
        return GameObject.Find("PanelMap").transform.Find("Button_Misson" + index.ToString("000"));
    }

    static int StarsShown(int index)
    {
        int n = 0;
        // The stars are the children start1 to start3; the count is how many of them are active,
        // from 0 to 3.
        for (int s = 1; s <= 3; s++)
            n += Door(index).Find("start" + s).gameObject.activeSelf ? 1 : 0;
        return n;
    }

    static bool Locked(int index)
    {
        // A door counts as locked only when its collider is off and its background also shows the
        // door03 sprite; either one alone is not enough.
        return !Door(index).GetComponent<Collider>().enabled && Door(index).Find("BG_Open_Normal").GetComponent<UISprite>().spriteName == "door03";
    }

    static bool Shown(string screen)
    {
        return MonoSingleton<UIManager>.Instance.IsVisible(screen);
    }

    [Fact]
    public void TheMapShowsTheStarsOpensTheNextDoorScrollsAndGoesBackToTheBook()
    {
        Map(false, 3, 2);
        Assert.DoesNotContain("向上/向下拖拽", Person.Ui());
        Assert.Equal(new[] { 3, 2, 0 }, new[] { StarsShown(0), StarsShown(1), StarsShown(2) });
        Assert.False(Locked(2));
        Assert.True(Door(2).Find("Texture").gameObject.activeSelf);
        Assert.True(Locked(3));
        // Clicking the locked door 3 opens no briefing.
        Person.Click("Button_Misson003");
        Assert.False(Shown("UI_Settlement_Button"));

        Transform map = GameObject.FindWithTag("PanelMap").transform;
        // Up moves the map's local y to -110 within 15 frames, and Down brings it back to 0, both
        // checked to one decimal place.
        Assert.True(Person.Click("UI_MissonButton/Button_Up"));
        EngineLoop.Frames(15);
        Assert.Equal(-110f, map.localPosition.y, 1);
        Assert.True(Person.Click("UI_MissonButton/Button_Down"));
        EngineLoop.Frames(15);
        Assert.Equal(0f, map.localPosition.y, 1);

        Assert.True(Person.Click("UI_MissonButton/Button_Close"));
        Assert.Equal("UIChoose", Until("UIChoose"));
    }

    [Fact]
    public void TheBriefingShowsTheMissionsGoalsAndStartsTheCloudWipeIntoLoading()
    {
        Map(true);
        Assert.Contains("向上/向下拖拽", Person.Ui());
        // While the first-time guide runs, Close does nothing and Click returns false.
        Assert.False(Person.Click("UI_MissonButton/Button_Close"));

        // The guide: drag the map, then tap the first door it points at.
        GameObject ground = GameObject.Find("NoviceUI/Button_Ground");
        // Pressing, dragging 60 downward and releasing on the guide's ground button completes its
        // drag step, after which the sprite marking the first door appears.
        UICamera.Press(ground, true);
        UICamera.Drag(ground, new Vector2(0f, -60f));
        UICamera.Press(ground, false);
        Assert.NotNull(GameObject.Find("Sprite_Button_Misson000"));
        Assert.True(Person.Click("NoviceUI/Button_Ground"));
        // The first door has index 0 but selects mission id 1, because mission ids run one above
        // the door index.
        Assert.Equal(1, MissionManager.instance.getCurrentMissionId());
        Assert.True(Shown("UI_Settlement_Button"));
        Assert.False(Shown("UI_MissonButton"));
        Assert.Equal("Run 300 m", GameObject.Find("Label_Condition01").GetComponent<UILabel>().text);
        Assert.Equal("Ui_Fight_Btn_Run", GameObject.Find("UI_Settlement_Button/Main/Sprite_Icon").GetComponent<UISprite>().spriteName);

        Assert.True(Person.Click("UI_Settlement_Button/Button_VIP"));
        Assert.True(Shown("UI_VIP"));
        Person.Click("UI_VIP/ButtonClose");

        Assert.True(Person.Click("UI_Settlement_Button/Button_Close"));
        Assert.True(Shown("UI_MissonButton"));
        Assert.False(Shown("UI_Settlement_Button"));

        Person.Click("Button_Misson000");
        Assert.True(Person.Click("UI_Settlement_Button/Button_Start"));
        Assert.Equal(1, PlayerPrefs.GetInt("oneMission"));
        // Start turns the UI camera off before the wipe into UILoading.
        Assert.False(GameObject.Find("UI Root/Camera").GetComponent<UICamera>().enabled);
        Assert.Equal("UILoading", Until("UILoading"));
    }

    [Fact]
    public void FromDoorElevenOnTheMapNeedsTwentyFiveStars()
    {
        Map(false, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2);
        // Ten missions at two stars make 20, short of 25, so door 10 stays locked and the 25-star
        // notice is in the UI; nine threes and a two make 29, which opens door 10 only.
        Assert.True(Locked(10));
        Assert.Contains("您当前还未获得25颗星，无法开启下一关", Person.Ui());

        Map(false, 3, 3, 3, 3, 3, 3, 3, 3, 3, 2);
        Assert.False(Locked(10));
        Assert.True(Locked(11));
    }

    [Fact]
    public void ATicketDoorAsksBeforeTheBriefing()
    {
        Map(false, 3);
        // The account holds a ticket for mission 2, so its door asks first; Button_Mid accepts,
        // and the briefing opens with mission 2 current.
        Assert.True(Account.instance.GetTicket(2));
        Person.Click("Button_Misson001");
        Assert.True(Shown("UI_MakeSure"));
        Assert.True(GameObject.Find("UI_MakeSure/tips_card").activeSelf);
        Assert.False(Shown("UI_Settlement_Button"));

        Person.Click("UI_MakeSure/Button_Mid");
        Assert.True(Shown("UI_Settlement_Button"));
        Assert.Equal(2, MissionManager.instance.getCurrentMissionId());
    }

    // A mission played from its door: the briefing's Start, the loading, its Enter and the intro; then the player.
    static Player Enter(int door, params int[] stars)
    {
        Map(false, stars);
        Account.instance.setCurrentPlayer(101); // as the character book leaves it
        Person.Click("Button_Misson" + door.ToString("000"));
        Person.Click("UI_Settlement_Button/Button_Start");
        Until("UILoading");
        EngineLoop.Frame();
        // Loading gets up to 300 frames to show Enter; the intro then gets 30 frames before its
        // skip is clicked, and 5 more for the run to start.
        for (int i = 0; i < 300 && GameObject.Find("Button_Enter") == null; i++)
            EngineLoop.Frame();
        Person.Click("Button_Enter");
        // The intro plays; its skip button starts the run.
        InGame inGame = MissionManager.instance.inGame;
        EngineLoop.Frames(30);
        Person.Click("UI_FinishAnim/UI_FinishAnim");
        EngineLoop.Frames(5);
        Assert.True(inGame.gameStart);
        return inGame.Player;
    }

    // Hit after hit, as the obstacles hit, until the player dies.
    static void Die(Player player)
    {
        // Up to ten hits, each followed by 70 frames, stopping as soon as the player is dead; how
        // many hits that takes depends on the player's health.
        for (int i = 0; i < 10 && !player.IsDead; i++)
        {
            player.TryKill();
            EngineLoop.Frames(70);
        }
    }

    [Fact]
    public void DeathShowsTheReviveScreenPayStaysUnpaidAndCloseWithNoStarFails()
    {
        Player player = Enter(0);
        Die(player);
        Assert.True(Shown("UI_Attribute"));

        // The diamond revive asks first; Left sends the purchase, but without a pay result the
        // player stays dead.
        Person.Click("UI_Attribute/Button_Relife_Diamond");
        Assert.True(Shown("UI_MakeSure"));
        Person.Click("UI_MakeSure/Button_Left");
        EngineLoop.Frames(5);
        Assert.True(player.IsDead);

        Person.Click("UI_Attribute/Button_Close");
        Assert.True(Shown("UI_Fail"));
        Assert.False(Shown("UI_Attribute"));
        Assert.Null(GameObject.Find("UI_Fail/Button_Continue")); // the revive stays behind Pay
    }

    [Fact]
    public void AfterAPaidReviveTheRunGoesOn()
    {
        Player player = Enter(0);
        Die(player);
        Person.Click("UI_Attribute/Button_Relife_Diamond");
        Person.Click("UI_MakeSure/Button_Left");
        // The phone answers paid: for the tests alone.
        GameObject.Find("Pay").SendMessage("PaySuccess", Pay.instance.index.IndexOf("继续游戏").ToString());
        // Within 120 frames of the pay result, the player is alive, the revive screen is gone and
        // the pause is cleared.
        EngineLoop.Frames(120);
        Assert.False(player.IsDead);
        Assert.False(Shown("UI_Attribute"));
        Assert.False(MissionManager.m_pause);
    }

    // The current player at its top level: the revive screen offers player 121. Short of coins its Buy offers the
    // coin exchange and says so; priced in gems, it buys 121 for gems.
    [Fact]
    public void TheReviveScreenSellsPlayer121ThroughTheCoinExchangeOrForGems()
    {
        Player player = Enter(0);
        ActorInfo top = ActorInfoManager.instance.getActorInfo(101);
        // With player 101 at its top level and every type-1 actor except 121 owned, 121 is left as
        // the one the revive screen offers.
        top.setLevel(top.getMaxLevel());
        foreach (int id in ActorInfoManager.instance.getActorListByType(1))
            if (id != 121)
                Account.instance.addOwnerActor(id);
        // Coins go to zero by adding their negative, so Buy has to go through the coin exchange
        // first.
        Account.instance.addGoldCoin(-Account.instance.getGoldCoin());
        int gems = Account.instance.getGems();
        Die(player);
        Person.Click("UI_Attribute/Button_Buy");
        Assert.Equal("是否花费80玉髓购买50k金币？", GameObject.Find("UI_MakeSure/Label_text").GetComponent<UILabel>().text);
        Person.Click("UI_MakeSure/Button_Left");
        // The exchange takes 80 gems and sets the coins to 50000.
        Assert.Equal(new[] { 50000, gems - 80 }, new[] { Account.instance.getGoldCoin(), Account.instance.getGems() });

        ActorUpgradeInfo price = ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1);
        // Changing the loaded upgrade info in memory prices 121 at 60 gems with cost type 2, so
        // the second Buy takes 60 more gems, 80 + 60 = 140 in all, and leaves the coins unchanged.
        price.m_cost_type = 2;
        price.m_gems_cost = 60;
        Person.Click("UI_Attribute/Button_Buy");
        Assert.Contains(121, Account.instance.getOwnerPlayers());
        Assert.Equal(new[] { 50000, gems - 140 }, new[] { Account.instance.getGoldCoin(), Account.instance.getGems() });
    }

    [Fact]
    public void FailureShowsTheGoalsNotMetAndReplaysForThirtyGems()
    {
        Player player = Enter(0);
        Die(player);
        Person.Click("UI_Attribute/Button_Close");
        Assert.Equal("Run 300 m", GameObject.Find("UI_Fail/Main/Label_Condition01").GetComponent<UILabel>().text);
        Assert.Equal("Ui_CustomsPass_Icom_No", GameObject.Find("UI_Fail/Main/Sprite_Tradition01_Bool").GetComponent<UISprite>().spriteName);

        int gems = Account.instance.getGems();
        Person.Click("UI_Fail/Button_Replay");
        // Replay takes 30 gems and goes straight to loading.
        Assert.Equal(gems - 30, Account.instance.getGems());
        Assert.Equal("UILoading", Until("UILoading"));
    }

    // A mission whose row in the table sets no third goal (its type 0), as the loader then leaves it.
    internal static void NoThirdGoal()
    {
        // Index 2 is the third goal slot, counting from 0.
        MissionManager.instance.getCurrentMissionInfo().setTraditionType(2, TRADITION_TYPE.TRAIDTION_UNKNOWN);
    }

    [Fact]
    public void AMissionWithTwoGoalsShowsBothOnItsBriefingAndItsFailure()
    {
        Map(false);
        Person.Click("Button_Misson000");
        NoThirdGoal();
        // The briefing was filled when the door was clicked, before the third goal was cleared, so
        // it is filled again.
        MonoSingleton<UIManager>.Instance.GetUI<UISettlementButton>("UI_Settlement_Button").SetMissionName(); // as the door fills it
        Transform brief = GameObject.Find("UI_Settlement_Button").transform;
        // With two goals, the Brounch group shows the second goal and Brounch02 stays hidden; the
        // failure screen does the same with Branch01 and Branch02.
        Assert.Equal("Collect 35 coins", brief.Find("Brounch/Label_Condition02").GetComponent<UILabel>().text);
        Assert.True(brief.Find("Brounch").gameObject.activeSelf);
        Assert.False(brief.Find("Brounch02").gameObject.activeSelf);

        // Enter starts over from Map, so the third goal has to be cleared again for the new run.
        Player player = Enter(0);
        NoThirdGoal();
        Die(player);
        Person.Click("UI_Attribute/Button_Close");
        Transform fail = GameObject.Find("UI_Fail").transform;
        Assert.Equal("Collect 35 coins", fail.Find("Branch01/Label_Condition02").GetComponent<UILabel>().text);
        Assert.False(fail.Find("Branch02").gameObject.activeSelf);
    }

    [Fact]
    public void AGoalOfDistanceReachedExactlyCountsAsMet()
    {
        Player player = Enter(0);
        Die(player);
        Mission mission = MissionManager.instance.getCurrentMissionInfo();
        mission.setCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE, 300f); // the run counted 300 m of its 300
        Person.Click("UI_Attribute/Button_Close");
        // A distance equal to the 300 m goal shows the met icon, so the goal is met at the goal
        // value and not only beyond it.
        Assert.Equal("Ui_CustomsPass_Icom_Yes", GameObject.Find("UI_Fail/Main/Sprite_Tradition01_Bool").GetComponent<UISprite>().spriteName);
    }

    // The run to its end: the finish mark comes near, the player runs through its line and into the chest, the
    // settlement scene plays and its skip button goes on to the cards.
    static void Finish(Player player)
    {
        Mission mission = MissionManager.instance.getCurrentMissionInfo();
        // The main goal's value; the loop runs until the Chest exists and the distance has passed
        // that value, for at most 3000 frames.
        int goal = mission.getMasterTraditionValue(mission.getMasterTraditionType());
        for (int i = 0; i < 3000 && (GameObject.Find("Chest") == null || player.LevelModel.Distance <= goal); i++)
            EngineLoop.Frame();
        Assert.True(Person.Touch("Chest"));
        Assert.Equal("SettlementUI", Loaded("SettlementUI", 90));
        EngineLoop.Frame(); // the scene starts: its skip button shows
        Assert.True(Person.Click("UI_FinishAnim/UI_FinishAnim"));
        Assert.True(Shown("UI_Lucky"));
    }

    // What the account holds of a prize: coins (88), gems (99) or an item.
    static int Holding(int id)
    {
        return id == 88 ? Account.instance.getGoldCoin() : id == 99 ? Account.instance.getGems() : Account.instance.getOwnerItemCount(id);
    }

    static string Loaded(string scene, int frames)
    {
        string seen = null;
        // The handler keeps only a load of the named scene, leaving seen unchanged for any other
        // load; if that scene never loads within the given frames, null is returned.
        System.Action<string> loaded = name => seen = name == scene ? name : seen;
        SceneManager.sceneLoaded += loaded;
        for (int i = 0; i < frames && seen == null; i++)
            EngineLoop.Frame();
        // The handler is removed, so later loads cannot change a result that has already been
        // returned.
        SceneManager.sceneLoaded -= loaded;
        return seen;
    }

    [Fact]
    public void AMissionRunToItsEndSavesItsStarsOpensTheNextDoorAndContinues()
    {
        Player player = Enter(2, 3, 3);
        Finish(player);
        Person.Click("UI_Lucky/Button_Card01");
        EngineLoop.Frames(120);
        Person.Click("UI_Lucky/Button_Close");
        Assert.True(Shown("UI_Success"));
        EngineLoop.Frames(40);
        // Door 2 is mission id 3; its stars are saved at index 2, and the highest mission becomes
        // 3.
        Assert.True(Account.instance.getMissionStar(2) >= 1);
        Assert.Equal(3, Account.instance.getMaxMissin());

        Person.Click("UI_Success/Button_Replay");
        Assert.Equal("UILoading", Until("UILoading"));
        // Replay from the success screen loads the same mission, id 3, again.
        Assert.Equal(3, MissionManager.instance.getCurrentMissionId());
    }

    [Fact]
    public void AMapPieceFoundInAPassedMissionShowsInTheGalleryAndTheNextMissionOffersItsOwn()
    {
        Player player = Enter(0);
        Assert.True(Person.Touch("80101_MapItem"));
        // Touching map piece 80101 marks the mission's TRADITION_TOP goal as met.
        Assert.True(MissionManager.instance.getCurrentMissionInfo().getCurrentState(TRADITION_TYPE.TRADITION_TOP));
        Finish(player);
        Person.Click("UI_Lucky/Button_Card01");
        EngineLoop.Frames(120);
        Person.Click("UI_Lucky/Button_Close");
        Person.Click("UI_Success/Button_Close");
        Assert.Equal("UIMissonChoose", Until("UIMissonChoose"));
        EngineLoop.Frames(2);
        Person.Click("UI_MissonButton/Button_MapItem");
        // A white background marks the found piece as shown in the gallery.
        Assert.Equal(Color.white, GameObject.Find("UI_MapItemIndex/Button_Text01/Background").GetComponent<UISprite>().color);

        // Mission 3 is started without a fresh reset, so the saved account stays, and its level
        // holds piece 80102.
        RunTests.Run(3, fresh: false);
        Assert.NotNull(GameObject.Find("80102_MapItem"));
    }

    [Fact]
    public void TheCardsShowTheDrawnPrizeBuyAllStaysUnpaidAndCloseGrantsIt()
    {
        Player player = Enter(2, 3, 3);
        Finish(player);
        LotteryInfo prize = MissionManager.instance.currentPrize;
        Person.Click("UI_Lucky/Button_Card03");
        EngineLoop.Frames(120);
        // The picked card shows the prize amount as x followed by Ran.
        Assert.Equal("x" + prize.Ran, GameObject.Find("UI_Lucky/Button_Card03/Label_Item").GetComponent<UILabel>().text);

        // Left without a pay result leaves UI_Lucky open.
        Person.Click("UI_Lucky/Button_Left");
        Assert.True(Shown("UI_Lucky"));
        Person.Click("UI_Lucky/Button_CardVIP");
        Assert.True(Shown("UI_VIP"));
        Person.Click("UI_VIP/ButtonClose");

        int held = Holding(int.Parse(prize.Id));
        Person.Click("UI_Lucky/Button_Close");
        Assert.True(Shown("UI_Success"));
        // The prize counts at least Ran more than before once Close is pressed.
        Assert.True(Holding(int.Parse(prize.Id)) >= held + prize.Ran);
    }

    // The picked card turns and then the others, once; buying them all, once paid, gives the picked prize and the map
    // piece found too.
    [Fact]
    public void TheOtherCardsTurnOnceAndBuyAllGivesThePickedPrizeAndTheMapPieceToo()
    {
        Player player = Enter(0);
        Assert.True(Person.Touch("80101_MapItem"));
        Finish(player);
        LotteryInfo prize = MissionManager.instance.currentPrize;
        int held = Holding(int.Parse(prize.Id));
        Person.Click("UI_Lucky/Button_Card01");
        EngineLoop.Frames(120);
        // After 120 frames the other cards have turned, and their rotation tweens are off rather
        // than started again.
        Assert.False(GameObject.Find("UI_Lucky/Button_Card02").GetComponent<TweenRotation>().enabled);

        Person.Click("UI_Lucky/Button_Left");
        // The buy-all payment result is sent with the index of its item name in
        // Pay.instance.index.
        GameObject.Find("Pay").SendMessage("PaySuccess", Pay.instance.index.IndexOf("全部领取").ToString());
        EngineLoop.Frames(120);
        Assert.True(Shown("UI_Success"));
        Assert.True(Holding(int.Parse(prize.Id)) >= held + prize.Ran);
        Assert.Contains(80101, Account.instance.getMapList());
    }

    // Two taps on the locked VIP card, then VIP bought: the VIP card joins the others once, so that it turns with the
    // fifth other prize.
    [Fact]
    public void AVipBoughtAfterTwoTapsOnItsCardJoinsTheCardsOnce()
    {
        Player player = Enter(2, 3, 3);
        Finish(player);
        Person.Click("UI_Lucky/Button_CardVIP");
        Person.Click("UI_Lucky/Button_CardVIP");
        // VIP is paid for after two taps on the locked card; after the VIP screen closes and card
        // 1 is picked, the VIP card shows elsePrize[4], the fifth other prize.
        GameObject.Find("Pay").SendMessage("PaySuccess", Pay.instance.index.IndexOf("VIP").ToString());
        Person.Click("UI_VIP/ButtonClose");
        Person.Click("UI_Lucky/Button_Card01");
        EngineLoop.Frames(120);
        Assert.Equal("x" + MissionManager.instance.elsePrize[4].Ran, GameObject.Find("UI_Lucky/Button_CardVIP/Label_Item").GetComponent<UILabel>().text);
    }
}
