// The run's gems, combos, enemies and hazards (issue 7, jobs 3 and 4): each reached by the player as the start's `touch` does.
using UnityEngine;
using Xunit;

public class HazardTests
{
    [Fact]
    public void GemsCountFiftyCoinsAndTheGhostsHitsShowTheCombo()
    {
        Player player = RunTests.Run(8);
        int coins = player.LevelModel.coinCount();
        Person.Touch("RedGem");
        Person.Touch("GreenGem");
        Person.Touch("BlueGem");
        EngineLoop.Frame();
        Assert.Equal(MissionManager.doubleMode ? 2 : 1, player.LevelModel.RedGemCount);
        Assert.Equal(player.LevelModel.RedGemCount, player.LevelModel.GreenGemCount);
        Assert.Equal(player.LevelModel.RedGemCount, player.LevelModel.BlueGemCount);
        Assert.True(player.LevelModel.coinCount() >= coins + 150);
        Assert.True(DevelopEngine.MonoSingleton<UIManager>.Instance.IsVisible("UI_EatFiftyCoin"));

        int maps = Account.instance.getMapCount();
        Person.Touch("80106_MapItem");
        Assert.Equal(maps + 1, Account.instance.getMapCount());
        Assert.Contains(80106, MissionManager.instance.getCurrentMissionInfo().currentItem);

        Person.Touch("ComboTrigger");
        Assert.True(player.LevelModel.Combo.MaxCombo >= 1);

        Person.Touch("Ghost");
        EngineLoop.RunFor(1.1f);
        Person.Touch("Ghost");
        EngineLoop.Frame();
        Assert.True(DevelopEngine.MonoSingleton<UIManager>.Instance.IsVisible("UI_Combo"));
        Assert.Equal("Ui_Icom_Combo_1", GameObject.Find("UI_Combo/Num2").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void EnemiesCostAHeartASlideSmashesABoxAndTheShooterFires()
    {
        Player player = RunTests.Run(8);
        float hp = Account.instance.getCurrentPlayer().getHP();
        Person.Touch("Enemy");
        Assert.Equal(hp - 1, Account.instance.getCurrentPlayer().getHP());
        // The hit sets the monster behind the player on.
        EngineLoop.Frame();
        Assert.Contains(Object.FindObjectsOfType(typeof(BackwardMonster)), m => Mathf.Abs(((BackwardMonster)m).transform.position.z - (player.transform.position.z - 7.5f)) < 1f);

        Person.Touch("MovePrecipice");
        Assert.Equal(1, GameObject.Find("MovePrecipice").GetComponent<Animator>().GetInteger("Move"));

        Person.Swipe(new Vector2(0, -1));
        Person.Touch("SmashableBox");
        Assert.NotNull(GameObject.Find("BrokenBox(Clone)"));
        Assert.False(GameObject.Find("SmashableBox") != null && GameObject.Find("SmashableBox").transform.position == player.transform.position);

        // The chaser runs forward at the mission's speed.
        Transform chaser = GameObject.Find("ChaseAI").transform;
        float from = chaser.position.z;
        EngineLoop.RunFor(1f);
        Assert.True(chaser.position.z > from + 0.5f * MissionManager.instance.getCurrentMissionInfo().m_Speed);

        // Coming near the shooter wakes it (its enemy part turns on) and it fires a projectile back down the track.
        Person.Touch("ProjectileEnemy");
        Assert.True(GameObject.Find("ProjectileEnemy").GetComponent<Enemy>().enabled);
        GameObject projectile = GameObject.Find("Projectile(Clone)");
        float z = projectile.transform.position.z;
        EngineLoop.Frames(5);
        Assert.True(projectile.transform.position.z < z);
    }

    [Fact]
    public void AShooterPlacedAgainBeforeTheRunnerCameNearIsStillAHazardOnceItIsNear()
    {
        RunTests.Run(8);
        GameObject shooter = new GameObject("Shooter");
        shooter.SetActive(false);
        BoxCollider near = shooter.AddComponent<BoxCollider>();
        near.isTrigger = true;
        shooter.AddComponent<Rigidbody>().isKinematic = true;
        shooter.AddComponent<Enemy>();
        FunctionalUnit unit = shooter.AddComponent<FunctionalUnit>();
        unit.IsHazardous = true;
        ProjectileEnemy shooting = shooter.AddComponent<ProjectileEnemy>();
        Scenes.Set(shooting, "_trigger", near);
        Scenes.Set(shooting, "_distanceToTrigger", 20f);
        // Placed, taken back by its pool and placed again, the runner still far off: no hazard until it comes near.
        shooter.SetActive(true);
        shooter.SetActive(false);
        shooter.SetActive(true);
        Assert.False(unit.IsHazardous);
        // The runner comes within its 20.
        shooter.transform.position = GameObject.FindWithTag("Player").transform.position + new Vector3(0f, 0f, 10f);
        EngineLoop.Frame();
        Assert.True(shooter.GetComponent<Enemy>().enabled);
        Assert.True(unit.IsHazardous);
    }

    [Fact]
    public void APowerUpPointGivesBackOnlyThePowerUpItPlaced()
    {
        RunTests.Run(8);
        GameObject point = new GameObject("PowerUpSpawnPoint");
        point.SetActive(false);
        point.transform.position = new Vector3(500f, 0f, 0f);
        LevelComponent piece = point.AddComponent<LevelComponent>();
        PowerUpSpawnPoint spawn = point.AddComponent<PowerUpSpawnPoint>();
        Scenes.Set(spawn, "_powerups", new System.Collections.Generic.List<string> { "Projectile" });
        Scenes.Set(spawn, "_seperationDistance", 1000f);
        // Placed, it places a power-up; taken back, it gives it back; placed again too soon after, it places none.
        point.SetActive(true);
        piece.OnBecomeActive(MissionManager.instance.infiniteLevel);
        GameObject placed = null;
        foreach (Projectile p in Object.FindObjectsOfType(typeof(Projectile)))
            placed = p.transform.position == point.transform.position ? p.gameObject : placed;
        point.SetActive(false);
        Assert.False(placed.activeSelf);
        point.SetActive(true);
        piece.OnBecomeActive(MissionManager.instance.infiniteLevel);
        // Another takes the power-up from the pool; the point, taken back again, leaves it to them.
        Assert.Same(placed, DevelopEngine.MonoSingleton<EffectManager>.Instance.CreateObject("Projectile"));
        point.SetActive(false);
        Assert.True(placed.activeSelf);
    }

    [Fact]
    public void PropsPlayAsTheRunnerComesNearAndStopWhenPassed()
    {
        Player player = RunTests.Run(8);
        // The props of the first piece whose cave is still more than 90 ahead.
        Anim2612Control cave = null;
        foreach (Anim2612Control c in Object.FindObjectsOfType(typeof(Anim2612Control)))
            if (c.transform.position.z > player.transform.position.z + 90f && (cave == null || c.transform.position.z < cave.transform.position.z))
                cave = c;
        Transform piece = cave.transform.parent;
        Animation camel = piece.Find("70001").GetComponent<Animation>();
        Animator trends = piece.Find("Trends").GetComponentInChildren<Animator>();
        GameObject shown = cave.transform.Find("cave").gameObject;
        Assert.False(shown.activeSelf);
        Assert.False(camel.IsPlaying("CamelL"));
        // The sliding and walking props wait beside the track, still out of range, until the runner comes near.
        Transform slider = piece.Find("70003");
        Assert.NotNull(slider);
        Assert.NotNull(piece.Find("70005"));

        // 90 short of the cave it shows with "cave"; a camel plays "CamelL" once within 30 x the speed ratio (its
        // standard velocity is 20), at that ratio; Trends raises its Animator's flag in the same range.
        RunTo(player, cave.transform.position.z - 90f);
        Assert.True(shown.activeSelf);
        Assert.True(cave.GetComponent<Animation>().IsPlaying("cave"));
        float ratio = player.MoveModel.CurrentForwardSpeed / 20f;
        RunTo(player, camel.transform.position.z - 30f * ratio);
        Assert.True(camel.IsPlaying("CamelL"));
        Assert.Equal(ratio, camel["CamelL"].speed, 3);
        Assert.Equal(0, trends.GetInteger("flag"));
        // 70003's model slides in once the runner is within 30 x the ratio, and the prop goes once it is passed.
        RunTo(player, slider.position.z - 30f * ratio + 5f);
        Assert.True(slider.Find("model").localPosition.x > -20f);
        RunTo(player, slider.position.z + 1f);
        Assert.Null(piece.Find("70003"));
        RunTo(player, trends.transform.position.z - 30f * ratio);
        Assert.Equal(1, trends.GetInteger("flag"));
        RunTo(player, trends.transform.position.z + 5f);
        Assert.Equal(0, trends.GetInteger("flag"));

        // Between the top platform's inner and outer points the camera keeps to it, and lets go once the runner is
        // past them on the ground.
        Transform top = piece.Find("2112");
        CameraFollowPlayer camera = player.FollowCamera.GetComponent<CameraFollowPlayer>();
        Assert.False(camera.GetOnTopPlatfrom());
        RunTo(player, top.Find("innerPoint").position.z);
        Assert.True(camera.GetOnTopPlatfrom());
        RunTo(player, top.Find("outerPoint").position.z);
        Assert.False(camera.GetOnTopPlatfrom());

        // 50 past the cave it hides again with "nodown".
        RunTo(player, cave.transform.position.z + 50.5f);
        Assert.False(shown.activeSelf);
        Assert.True(cave.GetComponent<Animation>().IsPlaying("nodown"));
    }

    // Runs until the player is past z, then a frame more so that every prop has seen it there.
    static void RunTo(Player player, float z)
    {
        for (int i = 0; i < 1000 && player.transform.position.z < z; i++)
            EngineLoop.Frame();
        EngineLoop.Frame();
    }
}
