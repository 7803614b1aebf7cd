// The player's account: defaults of a first start, the record kept in PlayerPrefs across starts, a new day's reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AccountTests
{
    // A start of the program into the main menu, whose scene holds the Account.
    static void Start()
    {
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
    }

    // The program ends and starts again: the engine and the game's table singletons begin anew, PlayerPrefs stay.
    static void Restart()
    {
        Play.Restart();
        Start();
    }

    [Fact]
    public void FirstStartGivesTheDefaultsAndTheRecordSurvivesARestart()
    {
        Play.Fresh();
        Start();
        Account a = Account.instance;
        Assert.Equal(new[] { 4000, 200 }, new[] { a.getGoldCoin(), a.getGems() });
        Assert.Equal(new[] { 101, 111 }, a.getOwnerPlayers());
        Assert.Equal(new[] { 3, 3, 3, 0, 3, 3 }, new[] { 1, 2, 3, 4, 5, 6 }.Select(a.getOwnerItemCount));
        Assert.StartsWith("4000,200,", PlayerPrefs.GetString("account"));

        Assert.Equal(1, ActorInfoManager.instance.getActorInfo(111).upgrade(1));   // 1000 coins
        a.gavenItem(99, 15);
        a.gavenItem(4, 2);
        a.addOwnerActor(201);
        a.addOwnerActor(301);
        a.setCurrentPet(201);
        a.AddIntoMapList(80101);
        a.AddStory(2);
        a.setMaxMission(2);
        a.setMissionStar(1, 3);
        a.addVip_level(1);
        a.AddCardTime(1);
        a.addOwnerGiftbag(13);
        a.RemoveTicket(5);
        a.setIsSign(true);
        a.SavePetsChips(201, 4);
        a.SaveHorsesChips(301, 2);
        EngineLoop.Frame();

        Restart();
        a = Account.instance;
        Assert.Equal(new[] { 3000, 215, 1, 2, 3, 201, 2 }, new[] { a.getGoldCoin(), a.getGems(), a.getVip_level(),
            a.getOwnerItemCount(4), (int)a.getStarCount(), a.getCurrentPetId(), a.GetCardTime() });
        Assert.Equal(1, ActorInfoManager.instance.getActorInfo(111).getLevel());
        Assert.True(a.getOwnerPets(201) && a.getOwnerHorses(301) && a.getMapList().Contains(80101) && a.GetStory(2));
        Assert.True(a.getOwnerGiftbag(13) && a.getIsSign() && a.GetTicket(2) && !a.GetTicket(5));
        var horseChips = (Dictionary<int, int>)typeof(Account)
            .GetField("m_owner_horses_chips", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a);
        Assert.Equal(new[] { 4, 2 }, new[] { a.GetPetsChips(201), horseChips.GetValueOrDefault(301) });
    }

    [Fact]
    public void ANewDayGivesCardTimeFromVipTicketsAndVipGiftsBack()
    {
        Play.Fresh();
        Start();
        Account a = Account.instance;
        a.addVip_level(2);
        a.SetVIPGift(1);
        a.RemoveTicket(2);
        a.RemoveTicket(19);
        a.setIsSign(true);
        EngineLoop.Frame();
        int cardTime = a.GetCardTime();
        // The record written today, as if written yesterday.
        string today = a.getLastSignDateTime().ToString(), yesterday = a.getLastSignDateTime().AddDays(-1).ToString();
        PlayerPrefs.SetString("account", PlayerPrefs.GetString("account").Replace(today, yesterday));

        Restart();
        a = Account.instance;
        Assert.Equal(cardTime + 2, a.GetCardTime());
        Assert.All(new[] { 2, 5, 9, 13, 15, 19 }, m => Assert.True(a.GetTicket(m)));
        Assert.False(a.GetVIPGift(1) || a.getIsSign());
        Assert.Equal(DateTime.Now.Date, a.getLastSignDateTime().Date);
    }

    [Fact]
    public void PaymentsFromTheAccountNeverGoBelowZero()
    {
        Play.Fresh();
        Start();
        Account a = Account.instance;
        Assert.False(a.addGems(-201));
        Assert.False(a.addGoldCoin(-4001));
        ActorInfo pet = ActorInfoManager.instance.getActorInfo(204);
        a.addGems(-190);                                  // 10 gems left, a pet's first level costs 20
        Assert.Equal(-1, pet.upgrade(1));
        Assert.Equal(new[] { 0, 10 }, new[] { pet.getLevel(), a.getGems() });
        // A level that costs gems and coins, the gems there and the coins short: nothing is paid.
        ActorUpgradeInfo both = pet.getUpgradeInfo(1);
        both.m_cost_type = 3;
        both.m_coin_cost = 5000;
        a.addGems(190);
        Assert.Equal(-2, pet.upgrade(1));
        Assert.Equal(new[] { 0, 200, 4000 }, new[] { pet.getLevel(), a.getGems(), a.getGoldCoin() });
    }
}
