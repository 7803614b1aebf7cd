// The boss fight: a boss mission from the level map, the boss's show and attacks (obstacles, the heavy attack, the
// QTE with its slider), the boss buttons, its death, and the first-time boss guides.
using System;
using DevelopEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BossTests
{
    // Door 2 of the level map (mission 2, a boss mission, behind its ticket), the briefing's Start, the loading's
    // Enter: a boss mission has no intro. seen: the first-time boss guides were shown before.
    static Player Fight(bool seen)
    {
        Play.Fresh();
        struck = 0f;
        PlayerPrefs.SetInt("oneMission", 1);
        PlayerPrefs.SetInt("fristBossAttack", seen ? 1 : 0);
        PlayerPrefs.SetInt("SceondBossAttack", seen ? 1 : 0);
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        MonoSingleton<UIManager>.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_MISSION; // as the menu's Mission button leaves it
        Account.instance.setIsFristPlay(0);
        Account.instance.setCurrentPlayer(101);
        Account.instance.setMaxMission(1);
        Account.instance.setMissionStar(0, 3);
        Play.Load("UIMissonChoose");
        EngineLoop.Frames(2);
        Person.Click("Button_Misson001");
        Person.Click("UI_MakeSure/Button_Mid");
        Assert.Equal(2, MissionManager.instance.getCurrentMissionId());
        Person.Click("UI_Settlement_Button/Button_Start");
        Assert.True(Until(() => MissionManager.instance.inGame != null && GameObject.Find("Button_Enter") != null, 400));
        Person.Click("Button_Enter");
        return MissionManager.instance.inGame.Player;
    }

    static BossMoveCtrl Boss { get { return UnityEngine.Object.FindObjectOfType<BossMoveCtrl>(); } }

    static BossState State { get { return (BossState)typeof(BossMoveCtrl).GetField("m_bossState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Boss); } }

    static int Hearts { get { return (int)Account.instance.getCurrentPlayer().getHP(); } }

    static bool Shown(string screen)
    {
        return MonoSingleton<UIManager>.Instance.IsVisible(screen);
    }

    // Frames until cond holds (at most n). The player keeps to the middle lane (no jumps in a boss mission) and steps
    // aside (screen-left: the boss's camera looks back) from a heavy attack the warning plane marks, back once it struck.
    static bool Until(Func<bool> cond, int n = 1500)
    {
        for (int i = 0; i < n && !cond(); i++)
        {
            EngineLoop.Frame();
            BossMoveCtrl boss = Boss;
            if (boss == null || MissionManager.m_pause)
                continue;
            ObjectLocation lane = MissionManager.instance.inGame.Player.MoveModel.TargetLane;
            if (State == BossState.QTE && boss.transform.Find("WarningPlane").localPosition.x < 5000f)
                struck = Time.time + 1f;
            if (lane == ObjectLocation.Center && Time.time < struck)
                Person.Swipe(new Vector2(-1f, 0f));
            else if (lane != ObjectLocation.Center && Time.time > struck)
                Person.Swipe(new Vector2(1f, 0f));
        }
        return cond();
    }

    static float struck;

    // The QTE targets on screen (those not moved off it).
    static SingleQTE[] Targets()
    {
        return Array.FindAll(MonoSingleton<UI_bosBat_QTE>.Instance.GetComponentsInChildren<SingleQTE>(), q => q.transform.localPosition.x < 5000f);
    }

    [Fact]
    public void TheBossAppearsItsButtonsSpendItemsToHurtItAndAtZeroHpTheMissionSucceeds()
    {
        Player player = Fight(true);
        Assert.True(Until(() => Boss != null, 150)); // the trigger at the start of the first piece
        UI_BossHp bar = MonoSingleton<UI_BossHp>.Instance;
        Assert.True(Until(() => bar.show, 150));
        Assert.Equal(BossState.Run, State);
        Assert.Equal(300, bar.foreGround.width);

        Person.Click("Button_Skill_Boos02");
        Assert.Equal(2, Account.instance.getOwnerItemCount(5));
        Assert.Equal("2", GameObject.Find("Label_DoubleCoin_Count").GetComponent<UILabel>().text);
        Assert.True(Until(() => bar.foreGround.width < 300, 90));
        Assert.Equal(250, bar.foreGround.width); // 10 of 12

        Person.Click("Button_Skill_Boos03");
        Assert.Equal(2, Account.instance.getOwnerItemCount(6));
        Assert.True(Until(() => bar.foreGround.width == 175, 90)); // 7 of 12

        Assert.True(Until(() =>
        {
            foreach (string button in new[] { "Button_Skill_Boos03", "Button_Skill_Boos02", "Button_Skill_Boos01" })
                Person.Click(button);
            return State == BossState.Death;
        }, 600));
        Assert.Equal(0, bar.foreGround.width);
        Assert.True(Until(() => Shown("UI_Lucky"), 120));
        Assert.False(Shown("UI_InGame"));
        Mission mission = MissionManager.instance.getCurrentMissionInfo();
        Assert.True(mission.success_failure_f);
        Assert.Equal(1f, mission.getCurrentValue(MissionControlType.MISSION_CONTROL_BOSS));
        Assert.False(Shown("UI_Guide")); // seen before: no guide

        Person.Click("UI_Lucky/Button_Card01");
        EngineLoop.Frames(120);
        Person.Click("UI_Lucky/Button_Close");
        Assert.True(Shown("UI_Success"));
        Assert.Equal(3, mission.getInGameStarNum()); // the boss beaten: 3 stars, kept on the account
        Assert.Equal(3, Account.instance.getMissionStar(1));
    }

    [Fact]
    public void TheFirstBossShowsItsGuidesWaitingForTheSwipeOrButtonEachNamesThenMarksThemSeen()
    {
        Player player = Fight(false);
        UI_Guide guide = MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide");
        UILabel text = guide.transform.Find("Bel_Label").GetComponent<UILabel>();
        Assert.True(Until(() => guide.IsVisible(), 300)); // the first obstacle: the game waits for the swipe shown
        Assert.True(MissionManager.m_pause);
        Assert.Equal("手指向左拖拽，控制人物向左移动躲避怪物", text.text);
        Person.Swipe(new Vector2(1f, 0f));
        Assert.True(MissionManager.m_pause);
        Person.Swipe(new Vector2(-1f, 0f));
        EngineLoop.Frame();
        Assert.False(MissionManager.m_pause);
        Assert.False(guide.IsVisible());

        string[] hints = { "黑驴蹄子", "摸金校尉", "火箭弹" };
        string[] buttons = { "Button_Skill_Boos01", "Button_Skill_Boos02", "Button_Skill_Boos03" };
        for (int i = 0; i < 3; i++)
        {
            Assert.True(Until(() => guide.IsVisible(), 300));
            Assert.Contains(hints[i], text.text);
            Person.Click(buttons[(i + 1) % 3]); // not the button named: the game waits
            Assert.True(MissionManager.m_pause);
            Person.Click(buttons[i]);
            Assert.False(MissionManager.m_pause);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("fristBossAttack"));

        Assert.Equal(0, PlayerPrefs.GetInt("SceondBossAttack")); // the heavy attack's guide is still to come
    }

    [Fact]
    public void ClickingEveryQteTargetInTimeFreesThePlayer()
    {
        Fight(true);
        Assert.True(Until(() => Boss != null && State == BossState.QTE && Targets().Length > 0));
        int hearts = Hearts;
        Assert.True(Until(() =>
        {
            foreach (SingleQTE target in Targets())
                Person.Click(target.name);
            return State == BossState.Run;
        }, 200));
        Assert.Equal(hearts, Hearts);
        Assert.False(Shown("UI_BreakGlass"));
    }

    [Fact]
    public void AQteMissedOrASliderTapOutOfItsRangeHurtsThePlayerAndBreaksTheGlass()
    {
        Fight(true);
        Assert.True(Until(() => Boss != null && State == BossState.QTE && Targets().Length > 0));
        int hearts = Hearts;
        Transform thumb = GameObject.Find("UI_bosBat_Slider/Sprite_Thumb").transform;
        Assert.True(Until(() => Mathf.Abs(thumb.localPosition.x) > 60f, 30));
        Person.Tap();
        Assert.False(MonoSingleton<UI_bosBat_Slider>.Instance.bingo);
        Assert.True(Until(() => State == BossState.Run, 200));
        Assert.Equal(hearts - 1, Hearts);
        Assert.True(Shown("UI_BreakGlass"));
    }
}
