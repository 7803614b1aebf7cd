// Gifts (issue 10): VIP, the novice gift, the timed gift bag, the daily sign-in (main menu, UIGameEnter), the star
// chests (level map, UIMissonChoose) and the adventure lottery (character book, UIChoose). Paid steps answer
// unpaid; Paid(...) makes the phone's stand-in answer paid, for these tests alone.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GiftTests
{
    static Account A { get { return Account.instance; } }

    // A fresh start into the main menu, the gift table read anew.
    static void Menu()
    {
        // Menu waits up to 100 frames for the preload, because the VIP screen's model comes from
        // it, then two more frames so the menu settles.
        Play.Fresh();
        Play.Load("UIGameEnter");
        // The menu's preload (the models the VIP screen shows among them) runs to its end.
        for (int i = 0; i < 100 && !LoadAssetsBundle.instance.isLoadAssetsOver(); i++)
            EngineLoop.Frame();
        EngineLoop.Frames(2);
    }

    static void Paid(Action act)
    {
        // The pay answer is PaySuccess only while act runs. The finally sets it back to PayFailed
        // even when an assert inside throws, so later steps and tests get the unpaid answer.
        AndroidJavaObject.PayAnswer = "PaySuccess";
        try { act(); }
        finally { AndroidJavaObject.PayAnswer = "PayFailed"; }
    }

    static void Click(string path, int frames = 1)
    {
        // The path doubles as the assert message, so a failed click names the missing button. The
        // extra frames let slower screens settle before the next lookup.
        Assert.True(Person.Click(path), path);
        EngineLoop.Frames(frames);
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    static int[] Wealth()
    {
        // The snapshot order is coins, gems, then the counts of items 1, 2 and 3. Tests compare
        // whole arrays, so index 0 is coins and index 2 is item 1.
        return new[] { A.getGoldCoin(), A.getGems(), A.getOwnerItemCount(1), A.getOwnerItemCount(2), A.getOwnerItemCount(3) };
    }

    [Fact]
    public void VipIsBoughtThroughPayAndAnOwnedLevelGivesItsGiftOnce()
    {
        Menu();
        Click("Button_VIP");
        // The first VIP page lists three rows, matching bag 8's amounts of 2000, 20 and 3.
        Assert.Equal(new[] { "x2000", "x20", "x3" }, new[] { 1, 2, 3 }.Select(i => Text("UI_VIP/Center/all_items/Item0" + i + "/Label")));
        Assert.Equal("购 买", Text("ButtonSure/Label_button"));
        Assert.Equal(1, GameObject.Find("personModel").transform.childCount);
        Click("ButtonRight");
        Assert.Equal("Ui_Vip_logo7", GameObject.Find("Sprite_viplevel").GetComponent<UISprite>().spriteName);

        int[] before = Wealth();
        // The unpaid Sure must still send item "VIP" to Pay, and it changes neither the VIP level
        // nor any wealth.
        Click("ButtonSure");
        Assert.Equal("VIP", Pay.instance.itemIndex);
        Assert.Equal(0, A.getVip_level());
        Assert.Equal(before, Wealth());

        Paid(() => Click("ButtonSure"));
        Assert.Equal(1, A.getVip_level());
        Assert.True(A.GetVIPGift(0) && A.isOwnerActor(201));
        // Once paid: VIP level 1, VIP gift 0 claimed, pet 201 owned, and +2000 coins, +20 gems and
        // +3 of item 1, with items 2 and 3 unchanged.
        Assert.Equal(new[] { before[0] + 2000, before[1] + 20, before[2] + 3, before[3], before[4] }, Wealth());
        Assert.Equal("Ui_Vip_logo6", GameObject.Find("Sprite_viplevel").GetComponent<UISprite>().spriteName);

        // Back on the owned level, a paid click on Sure still leaves coins at +2000, so the gift
        // is given only once.
        Click("ButtonLeft");
        Assert.Equal("已领取", Text("ButtonSure/Label_button"));
        Paid(() => Person.Click("ButtonSure"));
        Assert.Equal(before[0] + 2000, A.getGoldCoin());
    }

    [Fact]
    public void NoviceGiftIsGrantedOnceWhenPaidAndHidesTheMenuButton()
    {
        Menu();
        Click("Button_Gift");
        Assert.Equal(new[] { "x2", "x2", "x2", "x1000" }, new[] { 1, 2, 3, 4 }.Select(i => Text("UI_Gift/allitem/item0" + i + "/itemLabel")));
        int[] before = Wealth();
        // The unpaid click sends the novice gift to Pay, leaves wealth unchanged and keeps the
        // menu button shown.
        Click("Button_double");
        Assert.Equal("新手礼包", Pay.instance.itemIndex);
        Assert.Equal(before, Wealth());
        Assert.True(Shown("Button_Gift"));

        Paid(() => Click("Button_double"));
        // Once paid: +1000 coins, +2 of each of items 1 to 3 and no gems. Gift bag 12 is owned,
        // and both the gift screen and its menu button are gone.
        Assert.Equal(new[] { before[0] + 1000, before[1], before[2] + 2, before[3] + 2, before[4] + 2 }, Wealth());
        Assert.Equal(1, A.GetNoviceGift(true));
        Assert.True(A.getOwnerGiftbag(12));
        Assert.False(Shown("UI_Gift") || Shown("Button_Gift"));
    }

    [Fact]
    public void TimedGiftCountsDownShowsOneBagAndBuyingGoesThroughPay()
    {
        Menu();
        // A fresh menu's countdown is in its fifth minute, so under five minutes remain.
        Assert.StartsWith("00:04:", Text("UI_TimeGift/Btn_Gift/Label"));
        Click("Btn_Gift");
        Assert.True(Shown("UI_TimeGift/TimeGift"));
        Assert.StartsWith("00:04:", Text("TimeGift/Time"));
        Assert.Equal("x1000", Text("TimeGift/AllItem/Item02/Label"));
        int[] before = Wealth();
        Click("TimeGift/Btn_Sure");
        Assert.Equal("限时礼包", Pay.instance.itemIndex);
        Assert.Equal(before, Wealth());
        Assert.True(Shown("UI_TimeGift/Btn_Gift") && !Shown("UI_TimeGift/TimeGift"));

        Click("Btn_Gift");
        Paid(() => Click("TimeGift/Btn_Sure"));
        // Assert.Single with a predicate requires that exactly one of bags 25 to 29 is owned after
        // the paid buy.
        Assert.Single(Enumerable.Range(25, 5), A.getOwnerGiftbag);
        Assert.Equal(before[0] + 1000, A.getGoldCoin());
        // The hidden-bag check runs only when HourTurnsSoon is false.
        if (!HourTurnsSoon())   // near the hour's end a new bag comes up at once
            Assert.False(A.getGiftbagDisplay() || Shown("UI_TimeGift"));
    }

    // The bag's time runs out within the hour, or a new hour brings a new bag.
    static bool HourTurnsSoon()
    {
        // True when six minutes from now is in a different hour: at 10:55, adding 6 gives 11:01,
        // so the hours differ.
        return DateTime.Now.AddMinutes(6).Hour != DateTime.Now.Hour;
    }

    [Fact]
    public void TheTimedGiftGoesAwayWhenItsTimeIsUp()
    {
        Menu();
        // The last time is moved one second into the past. The check runs only when that moment is
        // still in the current hour, since a new hour brings a new bag.
        A.setLastDateTime(DateTime.Now.AddSeconds(-1));
        bool sameHour = A.getLastDateTime().Hour == DateTime.Now.Hour;
        EngineLoop.Frames(2);
        if (sameHour)
            Assert.False(Shown("UI_TimeGift") || A.getGiftbagDisplay());
    }

    [Fact]
    public void SignInAsksToPayCountsOnlyWhenPaidAndShowsTheSignedState()
    {
        Menu();
        Assert.False(Shown("UI_SignIn"));
        Click("Button_Sign");
        Assert.Equal("x500", Text("UI_SignIn/AllItems/Item01/itemLabel"));
        // Sure opens a price confirmation. Unpaid, Left still sends the sign-in gift to Pay; the
        // sign count then reads 1, the day is not signed and coins are untouched.
        Click("Btn_Sure");
        Assert.Equal("是否花费6元购买？\n第一天签到礼包金币x500", Text("UI_MakeSure/Label_text"));
        int coins = A.getGoldCoin();
        Click("UI_MakeSure/Button_Left");
        Assert.Equal("签到礼包", Pay.instance.itemIndex);
        Assert.Equal(1, A.getSignCount());
        Assert.False(A.getIsSign());

        Click("Btn_Sure");
        Paid(() => Click("UI_MakeSure/Button_Left"));
        // Once paid: +500 coins, a sign count of 2, the day signed, and both the sign-in screen
        // and its button hidden.
        Assert.Equal(coins + 500, A.getGoldCoin());
        Assert.Equal(2, A.getSignCount());
        Assert.True(A.getIsSign());
        Assert.False(Shown("UI_SignIn") || Shown("Button_Sign"));

        // The same day: signed, the sign button stays away.
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        // Reloading the menu on the same day keeps the signed state and keeps the sign button
        // away.
        Assert.True(A.getIsSign());
        Assert.False(Shown("UI_SignIn") || Shown("Button_Sign"));
    }

    [Fact]
    public void ANewDayResetsTheSignAndShowsTheDaysSigned()
    {
        Menu();
        // A sign from the day before, with count 3 and VIP gift 0 claimed. Loading the menu must
        // clear both flags and move the last sign date to today.
        A.setSignCount(3);
        A.setIsSign(true);
        A.SetVIPGift(0);
        A.setLastSignDateTime(DateTime.Now.AddDays(-1));
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        Assert.False(A.getIsSign() || A.GetVIPGift(0));
        Assert.Equal(DateTime.Now.Date, A.getLastSignDateTime().Date);
        Click("Button_Sign");
        bool[] signed = new[] { 1, 2, 3, 4 }.Select(i => GameObject.Find("UI_SignIn/AllItems/Item0" + i + "/Sprite_Signed").GetComponent<UISprite>().enabled).ToArray();
        // With the count at 3 after the reset, only days 1 and 2 show the signed sprite.
        Assert.Equal(new[] { true, true, false, false }, signed);
    }

    // The level map with the first missions passed, three stars each.
    static void Map(int missions)
    {
        Menu();
        // Missions 0 to missions - 1 get three stars each, and the max mission is set to the count
        // before the map scene loads.
        for (int i = 0; i < missions; i++)
            A.setMissionStar(i, 3);
        A.setMaxMission(missions);
        Play.Load("UIMissonChoose");
        EngineLoop.Frames(2);
    }

    [Fact]
    public void AReachedStarChestGivesItsBagOnceAndTheNextTierStaysShut()
    {
        Map(1);
        // One mission gives 3 stars. The box label reads stars over target: 3/3 before the claim
        // and 3/9 after it.
        Assert.Equal("3", Text("UI_MissionGift/LabelCurrent"));
        Assert.Equal("3/3", Text("UI_MissionGift/box03/Label"));
        Click("UI_MissionGift/box03");
        Assert.Equal(new[] { "x2", "x500", "x5" }, new[] { 1, 2, 3 }.Select(i => Text("MissionGift/Gift/item0" + i + "/Label")));
        int[] before = Wealth();
        Click("MissionGift/ButtonSure");
        // The claim gives +500 coins, +5 gems and +2 of item 1 and owns bag 13. A second click on
        // box03 must not reopen the gift.
        Assert.Equal(new[] { before[0] + 500, before[1] + 5, before[2] + 2, before[3], before[4] }, Wealth());
        Assert.True(A.getOwnerGiftbag(13));
        Assert.Equal("3/9", Text("UI_MissionGift/box03/Label"));
        Assert.False(Shown("UI_MissionGift/MissionGift"));
        Assert.False(Person.Click("UI_MissionGift/box03") && Shown("UI_MissionGift/MissionGift"));
    }

    [Fact]
    public void TheDoubleStarChestGoesThroughPay()
    {
        Map(3);
        // Three missions give 9 stars, shown against the first target of 3.
        Assert.Equal("9/3", Text("UI_MissionGift/box03/Label"));
        Click("UI_MissionGift/box03");
        Click("MissionGift/ButtonDoubSure");
        Assert.StartsWith("是否花费6元购买？", Text("DoubleBuy/Label_Prompt"));
        int[] before = Wealth();
        // Unpaid, Pay gets the double star bag, wealth is unchanged and bag 14 is not owned.
        Click("DoubleBuy/Button_Buy");
        Assert.Equal("星级礼包双倍", Pay.instance.itemIndex);
        Assert.Equal(before, Wealth());
        Assert.False(A.getOwnerGiftbag(14));

        Click("MissionGift/ButtonDoubSure");
        Paid(() => Click("DoubleBuy/Button_Buy"));
        Assert.True(A.getOwnerGiftbag(14));
        // Once paid, the amounts are twice bag 13's: +1000 coins, +10 gems and +4 of item 1. The
        // label moves to 9/9.
        Assert.Equal(new[] { before[0] + 1000, before[1] + 10, before[2] + 4, before[3], before[4] }, Wealth());
        Assert.Equal("9/9", Text("UI_MissionGift/box03/Label"));
    }

    // From the menu into the character book, its first-time overlay seen already, on the pets' page (the lottery's
    // button takes touches on a pet or horse not owned).
    static void Book()
    {
        Menu();
        // The same first-time flags as EndlessTests.Menu, then Infinite to the book and Chongwu
        // with 30 frames for the pets' page.
        PlayerPrefs.SetInt("oneUInovice", 1);
        A.setIsFristPlay(0);
        Click("Button_Infinite");
        for (int i = 0; i < 30 && Application.loadedLevelName != "UIChoose"; i++)
            EngineLoop.Frame();
        EngineLoop.Frames(2);
        Click("Chongwu", 30);
    }

    /// <summary>
    /// Prize ids in table order. Owned reads each one's count in the same order, so index 0 is id
    /// 88 and index 1 is id 99.
    /// </summary>
    static readonly int[] Prizes = { 88, 99, 1, 2, 3, 5, 6, 201, 202, 203, 301 };

    static int[] Owned()
    {
        return Prizes.Select(A.getOwnerItemCount).ToArray();
    }

    [Fact]
    public void ANormalDrawCostsCoinsAndSavesOnePrizeFromTheTable()
    {
        Book();
        Click("ButtonMaoxian");
        Assert.Equal("999", Text("UI_Advanture/Normal/Label_CoinPrice"));
        // There are two draws. The first uses the Normal button and the second the award screen's
        // Again button, each given 100 frames.
        for (int draw = 1; draw <= 2; draw++)
        {
            int[] before = Owned();
            int coins = A.getGoldCoin();
            Click(draw == 1 ? "UI_Advanture/Normal" : "UI_Award/Button_again", 100);
            Assert.Equal(Vector3.zero, GameObject.Find("UI_Award").transform.localPosition);
            int count = int.Parse(Text("UI_Award/Normal/Sprite_Award/Label_Count"));
            // The per-prize differences must hold exactly one non-zero entry, and it must equal
            // the count the award screen shows.
            int[] gained = Owned().Zip(before, (a, b) => a - b).ToArray();
            Assert.Equal(new[] { count }, gained.Where(g => g != 0));
            // The coin check credits prize 88's gain back: starting from 5000 coins, a win of 300
            // of prize 88 expects 5000 - 999 + 300 = 4301.
            int won = gained[0];
            Assert.Equal(coins - 999 + won, A.getGoldCoin());
        }
    }

    [Fact]
    public void ASuperDrawCostsGemsAndSavesEightPrizes()
    {
        Book();
        A.addGems(500);
        Click("ButtonMaoxian");
        int[] before = Owned();
        Click("UI_Advanture/Super", 100);
        // 200 gems to start, plus the 500 added, minus the 499 the draw costs, plus any gain of
        // prize 99; a win of 20 gives 221.
        Assert.Equal(200 - 499 + 500 + Owned()[1] - before[1], A.getGems());
        int total = Enumerable.Range(1, 8).Sum(i => int.Parse(Text("Super/Sprite_Award0" + i + "/Label_Count")));
        // The counts on the eight award labels must add up to the total gain across all prize ids.
        Assert.Equal(total, Owned().Sum() - before.Sum());
    }

    [Fact]
    public void ShortOfCoinsOrGemsTheLotteryOffersTheExchangeOrThePaidGemPack()
    {
        Book();
        Click("ButtonMaoxian");
        Click("UI_Advanture/Super");
        // With 200 gems the super draw cannot be paid, so the confirmation offers the paid gem
        // pack. Unpaid, it leaves gems at 200.
        Assert.Equal("是否花费29元购买516玉髓？", Text("UI_MakeSure/Label_text"));
        Click("UI_MakeSure/Button_Left");
        Assert.Equal("购买516玉髓", Pay.instance.itemIndex);
        Assert.Equal(200, A.getGems());

        // With coins at zero, the normal draw offers the exchange. Accepting it costs 80 gems and
        // gives 50000 coins, so gems go from 200 to 120.
        A.addGoldCoin(-A.getGoldCoin());
        Click("UI_Advanture/Normal");
        Assert.Equal("是否花费80玉髓购买50k金币？", Text("UI_MakeSure/Label_text"));
        Click("UI_MakeSure/Button_Left");
        Assert.Equal(new[] { 50000, 120 }, new[] { A.getGoldCoin(), A.getGems() });
    }

    [Fact]
    public void TheLotteryTableIsDrawnByItsProbabilities()
    {
        Book();
        UIAdevanture lottery = GameObject.Find("UI Root").GetComponentInChildren<UIAdevanture>(true);
        // Keys 0 to 10 of dic_awardsData must hold Prizes in order, and their proba values must
        // sum to 10000.
        Assert.Equal(Prizes, Enumerable.Range(0, Prizes.Length).Select(i => lottery.dic_awardsData[i].id));
        Assert.Equal(10000, lottery.dic_awardsData.Values.Sum(d => d.proba));
    }
}
