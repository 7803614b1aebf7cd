// The run (scenes MissionGame + UIInGame): player control, the track, pickups, hazards, the HUD and pause, skills.
using UnityEngine;
using Xunit;

public class RunTests
{
    // The main menu's persistent objects, then a character (with a pet, a horse) and a mission set as UIChoose sets them, then the loading
    // scene, which loads MissionGame and UIInGame additively (LoadingIt), then Enter, and the intro skipped.
    internal static Player Run(int mission = 1, int pet = 0, int horse = 0, bool fresh = true)
    {
        if (fresh)
            Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(2);
        DevelopEngine.MonoSingleton<UIManager>.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_MISSION;
        Account.instance.setIsFristPlay(0); // a returning player: the novice run is behind them
        Account.instance.setCurrentPlayer(101);
        Account.instance.setCurrentPet(pet);
        Account.instance.setCurrentHorse(horse);
        MissionManager.instance.setCurrentMission(mission);
        Play.Load("UILoading");
        for (int i = 0; i < 300 && (MissionManager.instance.inGame == null || GameObject.Find("Button_Enter") == null); i++)
            EngineLoop.Frame();
        Person.Click("Button_Enter");
        EngineLoop.Frames(20);
        Person.Click("UI_FinishAnim/UI_FinishAnim");
        return MissionManager.instance.inGame.Player;
    }

    [Fact]
    public void ThePlayerRunsAndSwipesChangeLaneJumpAndSlide()
    {
        Player player = Run();
        float z = player.transform.position.z;
        EngineLoop.Frames(30);
        Assert.True(player.transform.position.z > z + 10f);
        Assert.True(player.StateMachine.IsInState<PlayerRunState>());

        Person.Swipe(new Vector2(0, -1));
        Assert.True(player.MoveModel.IsSliding);
        EngineLoop.Frames(40);
        Assert.False(player.MoveModel.IsSliding);

        Person.Swipe(new Vector2(0, 1));
        EngineLoop.Frames(3);
        Assert.True(player.transform.position.y > 0.5f);
        EngineLoop.Frames(40);
        Assert.True(player.transform.position.y < 0.2f);

        Person.Swipe(new Vector2(1, 0));
        EngineLoop.Frames(20);
        Assert.Equal(ObjectLocation.Right, player.MoveModel.TargetLane);
        Assert.True(player.transform.position.x > 3f);
    }

    [Fact]
    public void PiecesArePlacedAheadOfThePlayerAndRemovedBehindIt()
    {
        Player player = Run(8); // a 510 m run: the finish stays ahead
        MissionLevel level = MissionManager.instance.infiniteLevel;
        Platform first = level.Model.CurrentBottomPlatform;
        Assert.True(level.Model.CurrentTopPlatform.transform.position.z > player.transform.position.z + 100f);

        EngineLoop.RunFor(13f);
        Assert.True(player.transform.position.z > 300f);
        Assert.False(first.gameObject.activeInHierarchy && first.transform.position.z < 1f);
        Assert.NotSame(first, level.Model.CurrentBottomPlatform);
        Assert.True(level.Model.CurrentTopPlatform.transform.position.z > player.transform.position.z + 100f);
    }

    [Fact]
    public void PickupsCountAndStartTheirPowerUpForItsTime()
    {
        Player player = Run(8);
        Person.Touch("Coin");
        EngineLoop.Frame();
        Assert.Equal(MissionManager.doubleMode ? 2 : 1, player.LevelModel.coinCount());

        Person.Touch("CoinMagnet");
        Assert.True(player.LevelModel.IsAbsorbing);
        Person.Touch("DoubleCoin");
        Assert.True(player.LevelModel.IsDoubleCoin);
        Person.Touch("ShieldPowerup");
        Assert.True(player.LevelModel.IsWithSpecialProtection);
        Person.Touch("BigJump");
        EngineLoop.Frames(10);
        Assert.True(player.Views.GetView<PlayerWithItem>().enabled);
        Assert.True(player.transform.position.y > 3f);

        // The magnet lasts (attribute 3 + 1) x item 1's duration.
        float time = (Account.instance.getCurrentPlayer().getAttr(3) + 1) * ItemDefManager.instance.getDef(1).m_duration_time;
        EngineLoop.RunFor(time - 1f);
        Assert.True(player.LevelModel.IsAbsorbing);
        EngineLoop.RunFor(2f);
        Assert.False(player.LevelModel.IsAbsorbing);
    }

    [Fact]
    public void RunningIntoAnObstacleCostsAHeartAndADeadTriggerEndsTheRun()
    {
        Player player = Run();
        float hp = Account.instance.getCurrentPlayer().getHP();
        Person.Swipe(new Vector2(-1, 0));
        EngineLoop.RunFor(1.2f);
        Assert.False(GameObject.Find("Obstacle") != null && GameObject.Find("Obstacle").transform.position.z < 30f);
        Assert.Equal(hp - 1, Account.instance.getCurrentPlayer().getHP());

        Person.Swipe(new Vector2(1, 0));
        EngineLoop.RunFor(2.2f); // past the invincible time after a hit
        Person.Touch("Spike");
        Assert.Equal(hp - 2, Account.instance.getCurrentPlayer().getHP());

        Person.Touch("DeadTrigger");
        Assert.True(player.IsDead);
        Assert.True(MissionManager.m_pause);
    }

    static bool Shown(string screen)
    {
        return DevelopEngine.MonoSingleton<UIManager>.Instance.IsVisible(screen);
    }

    static string Text(string label)
    {
        return GameObject.Find(label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void TheHudCountsTheItemButtonsUseOwnedItemsAndPauseContinues()
    {
        Player player = Run();
        Assert.True(Shown("UI_InGame"));
        EngineLoop.RunFor(2f);
        Assert.Equal(player.LevelModel.IntDistance.ToString(), Text("Label_Distance"));
        Assert.True(player.LevelModel.IntDistance > 40);

        int magnets = Account.instance.getOwnerItemCount(1);
        Person.Click("Button_Skill01");
        Assert.True(player.LevelModel.IsAbsorbing);
        Assert.Equal(magnets - 1, Account.instance.getOwnerItemCount(1));
        Assert.Equal((magnets - 1).ToString(), Text("Label_Magnet_Count"));

        Person.Click("Button_TimeOut");
        Assert.True(MissionManager.m_pause);
        Assert.True(Shown("UI_TimeOut"));
        float z = player.transform.position.z;
        EngineLoop.RunFor(1f);
        Assert.Equal(z, player.transform.position.z);

        Person.Click("Button_Continue");
        Assert.False(Shown("UI_TimeOut"));
        EngineLoop.RunFor(3.1f);
        Assert.False(MissionManager.m_pause);
        EngineLoop.Frames(5);
        Assert.True(player.transform.position.z > z + 2f);

        // Losing focus mid-run pauses as the button does; regaining it leaves the pause screen up.
        EngineLoop.Focus(false);
        Assert.True(MissionManager.m_pause);
        Assert.True(Shown("UI_TimeOut"));
        EngineLoop.Focus(true);
        EngineLoop.Frame();
        Assert.True(Shown("UI_TimeOut"));
    }

    [Fact]
    public void ThePauseScreenShowsAMissionsTwoGoals()
    {
        Run();
        MissionTests.NoThirdGoal();
        Person.Click("Button_TimeOut");
        Assert.Equal("Collect 35 coins", Text("UI_TimeOut/GameTradition/Label_Condition02"));
        Assert.False(GameObject.Find("UI_TimeOut/GameTradition").transform.Find("Branch02").gameObject.activeSelf);
    }

    [Fact]
    public void WithNoItemLeftTheItemPackGoesThroughPayUnpaidAndBackLeavesForTheBook()
    {
        Player player = Run();
        Account.instance.addOwnerItem(3, -Account.instance.getOwnerItemCount(3));
        Person.Click("Button_Skill02");
        if (Shown("UI_MakeSure"))
        {
            Assert.Contains("3元", Text("UI_MakeSure/Label_text"));
            Person.Click("UI_MakeSure/Button_Left");
        }
        EngineLoop.Frames(3);
        Assert.Equal(0, Account.instance.getOwnerItemCount(3));
        Assert.False(player.LevelModel.IsDoubleCoin);

        MissionManager.m_pause = false;
        EngineLoop.Frame();
        Person.Click("Button_TimeOut");
        Person.Click("Button_Back");
        for (int i = 0; i < 100 && Application.loadedLevelName != "UIChoose"; i++)
            EngineLoop.Frame();
        Assert.Equal("UIChoose", Application.loadedLevelName);
    }

    [Fact]
    public void ThePetsSkillStartsInTheRunAndTheHorseFliesFromItsButton()
    {
        Player player = Run(8, 203, 302);
        EngineLoop.Frames(3);
        // Pet 203's skill 2303 shields the player and says so.
        Assert.True(player.LevelModel.IsWithSpecialProtection);
        Assert.Equal("宠物技能触发", Text("Label_Pet_Prompt"));

        // Horse 302's skill 3102 offers the fly button; flying lifts the player and rides the horse.
        Assert.NotNull(GameObject.Find("SkillFly"));
        Person.Click("SkillFly");
        EngineLoop.Frames(10);
        Assert.True(player.m_skill_control.getFlyWithHorse());
        Assert.True(player.m_skill_control.getHorseSee());
        Assert.True(player.transform.position.y > 5f);
    }

    [Fact]
    public void TriggersSwitchThePlayersWayOfMoving()
    {
        Player player = Run(8);
        float speed = player.MoveModel.CurrentForwardSpeed;
        Person.Touch("SpeedUpRoad");
        Assert.Equal(speed + 10f, player.MoveModel.CurrentForwardSpeed);
        Person.Touch("BigJump"); // the big jump's own state, at its own speed
        Assert.Equal(PlayerMoveModel.State.BigJump, player.MoveModel.MoveState);
        Assert.Equal(30f, player.MoveModel.CurrentForwardSpeed);

        Person.Touch("LandscapeModeEnterTrigger");
        Assert.True(player.StateMachine.IsInState<PlayerLandscapeState>());
        Assert.False(player.Views.GetView<PlayerRun>().ChangeLaneEnabled);
        Person.Touch("LandscapeModeExitTrigger");
        Assert.True(player.StateMachine.IsInState<PlayerRunState>());

        Person.Touch("Water");
        Assert.True(player.StateMachine.IsInState<PlayerSwimState>());
        Person.Touch("WaterExitTrigger");
        Person.Touch("ReadyToWelkin"); // to the middle lane, where swipes no longer steer
        Assert.True(player.StateMachine.IsInState<PlayerReadyToWelkinState>());
        Person.Swipe(new Vector2(1, 0));
        EngineLoop.Frames(10);
        Assert.Equal(ObjectLocation.Center, player.MoveModel.TargetLane);
        Assert.True(System.Math.Abs(player.transform.position.x) < 0.5f);
        Person.Touch("UpToWelkin");
        Assert.True(player.StateMachine.IsInState<PlayerFlyState>());
        Assert.True(player.IsFlying);
    }

    [Fact]
    public void AtTheTurnThePlayerRunsRightOnThePiecesPlacedThatWayAndThoseBehindGo()
    {
        Player player = Run(7); // its second piece is the turn to the right, and the pieces after it are placed going right
        MissionLevel level = MissionManager.instance.infiniteLevel;
        Platform first = level.Model.CurrentBottomPlatform, turn = level.Model.CurrentTurnPlatform;
        Assert.True(turn.IsRightTurn);
        Assert.True(level.Model.CurrentTopPlatform.GetOuterDirection().x > 0.99f);

        // On the bend the level turns (the pieces before it become the branch left behind) and the player with it.
        EngineLoop.RunFor(5f);
        Assert.Same(turn, level.Model.CurrentBottomPlatform);
        Assert.Same(first, level.Model.PreviousBottomPlatform);
        Assert.True(player.transform.forward.x > 0.99f);

        // He runs on along the pieces after the turn; those behind go once he is 270 on.
        EngineLoop.RunFor(10f);
        Assert.True(player.transform.position.x > 280f && player.transform.position.y > -0.1f);
        Assert.True(player.StateMachine.IsInState<PlayerRunState>());
        Assert.Null(level.Model.PreviousBottomPlatform);
        Assert.NotSame(turn, level.Model.CurrentBottomPlatform);
        Assert.False(first.gameObject.activeInHierarchy || turn.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheWallsAreRunAlongAfterTheirGuide()
    {
        Player player = Run(8);

        // A returning player's first walls stop the run for the guide; swiping toward the wall takes the player onto it,
        // and at its outer point down into that side's lane.
        Person.Touch("LeftWall");
        Assert.True(MissionManager.m_pause);
        Assert.Equal("手指向左拖拽，控制人物向左移动跳上墙壁", Text("Bel_Label"));
        Person.Swipe(new Vector2(-1, 0));
        EngineLoop.Frames(10);
        Assert.False(MissionManager.m_pause);
        Assert.Equal(PlayerMoveModel.State.RunOnTheWall, player.MoveModel.MoveState);
        Assert.True(player.transform.position.y > 2f);
        EngineLoop.RunFor(2f);
        Assert.Equal(ObjectLocation.Left, player.MoveModel.TargetLane);
        Assert.True(player.transform.position.y < 0.2f);

        // The right wall is taken from the right lane only: from the middle, the guide's swipe changes lane, the next one climbs.
        Person.Swipe(new Vector2(1, 0));
        EngineLoop.Frames(20);
        Person.Touch("RightWall");
        Assert.Equal("手指向右拖拽，控制人物向右移动跳上墙壁", Text("Bel_Label"));
        Person.Swipe(new Vector2(1, 0));
        Assert.Equal(ObjectLocation.Right, player.MoveModel.TargetLane);
        Assert.Equal(PlayerMoveModel.State.Run, player.MoveModel.MoveState);
        Person.Swipe(new Vector2(1, 0));
        Assert.Equal(PlayerMoveModel.State.RunOnTheWall, player.MoveModel.MoveState);
        EngineLoop.RunFor(2f);
        Assert.NotEqual(PlayerMoveModel.State.RunOnTheWall, player.MoveModel.MoveState);
        Assert.Equal(2, PlayerPrefs.GetInt("SideGuide", 0)); // each wall counted as the player comes down: no guide after the third
    }

    [Fact]
    public void OnTheShootingPlatformATapShootsItsEnemyWhichDiesAndStandsAgain()
    {
        Player player = Run(8);
        Person.Touch("ShotPlatfrom");
        Assert.True(player.StateMachine.IsInState<PlayerShotState>());
        Assert.True(player.Views.GetView<PlayerShooting>().enabled);
        Assert.Equal(10f, player.MoveModel.CurrentForwardSpeed);

        // The first time, the run stops to say "tap the enemy"; a tap on it shoots it, and the run goes on.
        EngineLoop.Frames(20);
        Assert.True(MissionManager.m_pause);
        Assert.Equal("点击怪物进行射击", Text("Label_Pet_Prompt"));
        Animation enemy = GameObject.Find("ShotPlatfrom/BeShotEnemy").GetComponent<Animation>();
        Person.Tap(); // it stands in the middle of the view
        Assert.False(MissionManager.m_pause);
        Assert.True(enemy.IsPlaying("death"));

        // Its death clip, then at least 5 s, and it stands again; at the platform's outer point the player runs on.
        EngineLoop.RunFor(6.5f);
        Assert.True(enemy.IsPlaying("idle") || enemy.IsPlaying("patrol"));
        Assert.True(player.StateMachine.IsInState<PlayerRunState>());
        Assert.False(player.Views.GetView<PlayerShooting>().enabled);
    }

    [Fact]
    public void TheHorsesSkillCarriesThePlayerOnAfterDeathOnce()
    {
        // Horse 301's skill 3101, the one pet or horse skill that acts on death, revives as often as its attendance attribute says: once.
        Player player = Run(8, 0, 301);
        float hp = Account.instance.getCurrentPlayer().getHP();
        Person.Touch("DeadTrigger");
        Assert.False(player.IsDead);
        Assert.Equal(hp, Account.instance.getCurrentPlayer().getHP());
        Assert.Equal("坐骑技能触发", Text("Label_Pet_Prompt"));
        Assert.True(player.m_skill_control.getHorseSee());
        Assert.Equal(SkillDefManager.instance.getDef(3101).m_speed, player.MoveModel.CurrentForwardSpeed);
        Assert.True(player.LevelModel.IsInvincible);

        EngineLoop.RunFor(4.5f); // its 200 at 50 a second ridden
        Assert.False(player.m_skill_control.getHorseSee());
        Person.Touch("DeadTrigger");
        Assert.True(player.IsDead);
        Assert.True(MissionManager.m_pause);
    }

    [Fact]
    public void ASlideAfterAJumpOutOfOneLastsItsOwnTimeAndANewRunCountsItsCoinsAnew()
    {
        Player player = Run(8);
        Person.Swipe(new Vector2(0, -1));
        float slid = Time.time;
        Person.Swipe(new Vector2(0, 1)); // the jump ends the slide, and a slide in the air starts anew
        Person.Swipe(new Vector2(0, -1));
        Assert.True(player.MoveModel.IsSliding);
        EngineLoop.RunFor(slid + 1.1f - Time.time); // past the first slide's time, not the second's
        Assert.True(player.MoveModel.IsSliding);

        // The mission's gold counts the coins of this run only.
        Person.Touch("Coin");
        MissionManager.instance.inGame.Restart();
        EngineLoop.Frames(3);
        Person.Touch("Coin");
        Assert.Equal(MissionManager.doubleMode ? 2 : 1, MissionManager.instance.getCurrentMissionInfo().getCurrentValue(MissionControlType.MISSION_CONTROL_GOLD));
    }

    [Fact]
    public void APickupAtTheFeetDoesNotHideAnObstacleAtHeadHeight()
    {
        Player player = Run(8);
        Vector3 ahead = player.transform.position + player.transform.forward * 3f;
        GameObject.Find("Coin").transform.position = ahead - Vector3.up * 0.3f;
        GameObject.Find("Obstacle").transform.position = ahead + Vector3.up * 2.3f;
        EngineLoop.Frame();
        Assert.True(player.Views.GetView<PlayerForwardCheck>().WillCollide);
    }

    [Fact]
    public void WithoutItemModelsATapIsOneShotAndTheEnemyWaitsOutEachDeath()
    {
        Player player = Run(8);
        Object.DestroyImmediate(player.GetComponentInChildren<FlyItemModle>().gameObject);
        Person.Touch("ShotPlatfrom");
        EngineLoop.Frames(20);
        GameObject enemy = GameObject.Find("ShotPlatfrom/BeShotEnemy");
        Animation anim = enemy.GetComponent<Animation>();
        Person.Tap(); // one shot: the finger's release shoots no more
        Assert.True(anim.IsPlaying("death"));
        Assert.Single(Resources.FindObjectsOfTypeAll<GameObject>(), o => o.name == "shootingEffects(Clone)");

        // It stands again once, as the player runs on; killed again then, it waits its full time once more.
        EngineLoop.RunFor(6.5f);
        Assert.True(anim.IsPlaying("idle") || anim.IsPlaying("patrol"));
        Assert.True(player.StateMachine.IsInState<PlayerRunState>());
        enemy.GetComponent<BeShotEnemyControl>().BeShot();
        EngineLoop.RunFor(2f);
        Assert.False(anim.IsPlaying("idle") || anim.IsPlaying("patrol"));
    }
}
