// The game's data tables in src/Resources, each read through the manager that the code uses.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Every Fact calls Start first. It resets the game with Play.Fresh, loads the main menu scene
    /// and steps two frames, so the managers read below have their tables loaded before any query.
    /// </summary>
    static void Start()
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
    }

    [Fact]
    public void ActorsLevelsItemsAndSkillsAreDefined()
    {
        Start();
        ActorInfoManager actors = ActorInfoManager.instance;
        // getActorListByType returns ids in table order, and OrderBy sorts them so each assert
        // checks which ids a type holds, not the row order. Types 2 and 3 hold the ids the loop
        // below treats as pets and horses.
        Assert.Equal(new[] { 101, 111, 113, 121, 131 }, actors.getActorListByType(1).OrderBy(i => i));
        Assert.Equal(new[] { 201, 202, 203, 204 }, actors.getActorListByType(2).OrderBy(i => i));
        Assert.Equal(new[] { 301, 302, 303 }, actors.getActorListByType(3).OrderBy(i => i));
        foreach (int id in new[] { 101, 111, 113, 121, 131, 201, 202, 203, 204, 301, 302, 303 })
        {
            ActorInfo info = actors.getActorInfo(id);
            Assert.False(string.IsNullOrEmpty(info.getName()));
            // Every level from the actor's current level up to its max must have an upgrade row,
            // so a gap anywhere in that range fails here; a current level above the max checks
            // nothing.
            for (int level = info.getLevel(); level <= info.getMaxLevel(); level++)
                Assert.NotNull(info.getUpgradeInfo(level));
        }
        ActorUpgradeInfo buy121 = actors.getActorInfo(121).getUpgradeInfo(1), pet = actors.getActorInfo(201).getUpgradeInfo(1);
        // Both rows are packed into one array so a single assert compares them: character 121 at
        // level 1 has cost type 1 and 1000 coins, and pet 201 has cost type 2 and 20 gems.
        Assert.Equal(new[] { 1, 1000, 2, 20 }, new[] { buy121.m_cost_type, buy121.m_coin_cost, pet.m_cost_type, pet.m_gems_cost });
        // Item ids 1 to 7 must all resolve; item 7 is then read again for its 200 distance
        // duration.
        Assert.All(Enumerable.Range(1, 7), id => Assert.NotNull(ItemDefManager.instance.getDef(id)));
        Assert.Equal(200f, ItemDefManager.instance.getDef(7).m_duration_distance);
        // Every skill that the pets and horses name.
        foreach (int id in new[] { 201, 202, 203, 204, 301, 302, 303 })
            Assert.NotNull(SkillDefManager.instance.getDef(actors.getActorInfo(id).getSkillType()));
        // Horse 301's Attr_attendance must read exactly 1f.
        Assert.Equal(1f, actors.getActorInfo(301).getAttr(PetAttrindex.Attr_attendance));
    }

    [Fact]
    public void EveryGiftBagHoldsItemsTheAccountCanBeGiven()
    {
        Start();
        // GiftBagDefManager is not named directly, so it is looked up in Account's assembly; its
        // static instance property and its getDef method are then reached through reflection.
        System.Type manager = typeof(Account).Assembly.GetType("GiftBagDefManager");   // internal to the game
        object bags = manager.GetProperty("instance").GetValue(null);
        // Bags run from 1 to the numeric value of GiftBag.BAG_29. Each must list at least one row,
        // and Account.gavenItem must return true for every row's item id and count.
        for (int bag = 1; bag <= (int)GiftBag.BAG_29; bag++)
        {
            var items = (List<GiftBagDef>)manager.GetMethod("getDef").Invoke(bags, new object[] { bag });
            Assert.NotEmpty(items);
            Assert.All(items, item => Assert.True(Account.instance.gavenItem(item.m_item_id, item.m_item_count)));
        }
        // The table as the manager's comment shows it: each gift's items under it, VIP 1's three together.
        var vip = (List<GiftBagDef>)manager.GetMethod("getDef").Invoke(bags, new object[] { 8 });
        // SelectMany flattens bag 8's rows into id and count pairs: 88 with 2000, 99 with 20, and
        // 1 with 3. These match the +2000 coins, +20 gems and +3 of item 1 that GiftTests expects
        // when VIP 1 is bought.
        Assert.Equal(new[] { 88, 2000, 99, 20, 1, 3 }, vip.SelectMany(i => new[] { i.m_item_id, i.m_item_count }));
    }

    [Fact]
    public void EveryMissionAndTheEndlessRunHaveGoalsAndChunks()
    {
        Start();
        MissionManager manager = MissionManager.instance;
        // Missions 1 to 20 are each made current in turn. Each must be named "Mission N", have a
        // master goal type other than unknown, a non-empty tip for tradition 2, and at least four
        // level chunks.
        for (int id = 1; id <= 20; id++)
        {
            manager.setCurrentMission(id);
            Mission m = manager.getCurrentMissionInfo();
            Assert.Equal("Mission " + id, m.m_name);
            Assert.NotEqual(MissionControlType.MISSION_CONTROL_UNKNOW, m.getMasterTraditionType());
            Assert.NotEmpty(m.getTraditionTip(m.getTradition(2)));
            Assert.All(m.levelChunk, c => Assert.NotNull(c.Platform.ComponentID + c.Scene.ComponentID));
            Assert.True(m.levelChunk.Count >= 4);
        }
        // GoalOf changes the current mission as a side effect, so mission 3 is still current when
        // the endless checks below begin.
        Assert.Equal(MissionControlType.MISSION_CONTROL_BOSS, GoalOf(2));
        Assert.Equal(MissionControlType.MISSION_CONTROL_DISTANCE, GoalOf(3));

        // Mission 99 is the endless run, the id EndlessTests reads after the Infinite button. All
        // its chunks use scene 1001, it has a current prize, and it has five other prizes.
        manager.setCurrentMission(99);
        Assert.All(manager.getCurrentMissionInfo().levelChunk, c => Assert.Equal("1001", c.Scene.ComponentID));
        Assert.NotNull(manager.currentPrize.Id);
        Assert.Equal(5, manager.elsePrize.Count);
        // Played again (its replay), the endless run keeps its own chunks.
        manager.setCurrentMission(99, true);
        // Selecting 99 with the replay flag must keep the id at 99 and its chunk list non-empty,
        // with every chunk still on scene 1001.
        Assert.Equal(99, manager.getCurrentMissionId());
        Assert.All(manager.getCurrentMissionInfo().levelChunk, c => Assert.Equal("1001", c.Scene.ComponentID));
        Assert.NotEmpty(manager.getCurrentMissionInfo().levelChunk);
    }

    /// <summary>
    /// GoalOf makes mission id current and returns that mission's master goal type. MissionManager
    /// is left on that mission for whatever runs next.
    /// </summary>
    static MissionControlType GoalOf(int id)
    {
        MissionManager.instance.setCurrentMission(id);
        return MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType();
    }
}
