// The run's world (scene MissionGame, loaded additively by LoadingIt): the SceneElementManager with InGame, the
// player, its camera and the MissionLevel, the mission intros, the EffectManager's pools; and the engine assets the
// run loads by name: the LevelComponentGroups asset, the environments, the game config, the character models, and
// the blank level pieces (one per id the chunk tables name) that the main menu's preload files into the groups.
// Art is blank.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fennerel;
using Fennerel.InfiniteRunner;
using UnityEngine;

public static partial class Scenes
{
    // The pickups each platform piece carries, in the order they lie along it (the rechargeable card stays only in card mode).
    static readonly string[] Pickups = { "Coin", "CoinMagnet", "DoubleCoin", "ShieldPowerup", "BigJump", "Mushroom", "Weapon", "FlyIteam", "RechargeableCard" };

    static void BuildMissionGame()
    {
        RegisterRunAssets();
        BossAssets();
        GameObject root = Make("SceneElementManager");
        SceneElementManager manager = root.AddComponent<SceneElementManager>();

        // The camera that follows the player.
        GameObject cameraObject = Make("PlayerCamera");
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.enabled = false;
        PlayerCamera playerCamera = cameraObject.AddComponent<PlayerCamera>();
        CameraFollowPlayer follow = cameraObject.AddComponent<CameraFollowPlayer>();

        // The track.
        GameObject levelObject = Make("MissionLevel");
        levelObject.AddComponent<LevelComponentFactory>();
        MissionLevel level = levelObject.AddComponent<MissionLevel>();
        Set(level, "_startEnviroment", Resources.Load<EnvironmentGroup>("EnvironmentGroup").Environments[0]);
        Set(level, "_platformParent", Make("Platforms").transform);
        Set(level, "_sceneParent", Make("Scenes").transform);
        Set(level, "_startupChunks", new List<LevelChunk>());

        GameObject inGameObject = Make("InGame");
        InGame inGame = inGameObject.AddComponent<InGame>();

        Player player = BuildPlayer();
        Set(follow, "_player", player);

        Set(manager, "_elements", new List<SceneElement> { playerCamera, level, player, inGame });

        // The two intros StartAnimControl plays before a mission; each hands over to InGame when skipped.
        StartAnimControl intros = Make("StartAnimControl").AddComponent<StartAnimControl>();
        for (int n = 1; n <= 2; n++)
        {
            GameObject intro = Make("StartAnim" + n);
            FlameAppear flames = intro.AddComponent<FlameAppear>();
            flames.flames = new[] { Make("Flame01", intro.transform), Make("Flame02", intro.transform), Make("Flame03", intro.transform) };
            foreach (GameObject flame in flames.flames)
                flame.SetActive(false);
            flames.cameraMain = cameraObject;
            flames.localCamera = Make("Camera", intro.transform);
            flames.localCamera.AddComponent<Camera>();
            flames.roleRoot = Make("roleRoot", intro.transform).transform;
            flames.roleRoot.localPosition = new Vector3(0f, 0f, -20f);
            flames.inGame = inGame;
            Set(intros, "startAnim" + n, intro);
            intro.SetActive(false);
        }

        // The pools of the objects the code asks EffectManager for by name: the strike effect and the projectile.
        EffectManager effects = Make("EffectManager").AddComponent<EffectManager>();
        List<ObjectPoolInfo> pools = new List<ObjectPoolInfo>();
        pools.Add(new ObjectPoolInfo { ID = "EnemyStrikedEffect", Prefab = EngineLoop.CreatePrefab("EnemyStrikedEffect"), InitialCapacity = 2 });
        pools.Add(new ObjectPoolInfo { ID = "Projectile", Prefab = ProjectilePrefab(), InitialCapacity = 4 });
        Set(effects, "_poolInfos", pools);

        Make("Directional Light");
    }

    // The player: its scripts on one object tagged Player, its model root (PlayerAnim, the item models) below it.
    static Player BuildPlayer()
    {
        GameObject go = Make("Player");
        go.tag = "Player";
        CharacterController controller = go.AddComponent<CharacterController>();
        controller.height = 2f;
        controller.radius = 0.4f;
        controller.center = new Vector3(0f, 1f, 0f);
        Player player = go.AddComponent<Player>();
        go.AddComponent<Combo>(); // the ghosts' hits count here
        SkillControl skills = go.AddComponent<SkillControl>();
        Blanks(skills, go.transform);
        go.AddComponent<PlayerInput>();
        PlayerGravity gravity = go.AddComponent<PlayerGravity>();
        Transform floor = Make("FloorChecks", go.transform).transform;
        Make("Checker1", floor);
        floor.localPosition = new Vector3(0f, 0.5f, 0f);
        Set(gravity, "_floorCheckerContainer", floor);
        PlayerForwardCheck forward = go.AddComponent<PlayerForwardCheck>();
        Transform jump = Make("JumpChecks", go.transform).transform;
        Make("Checker1", jump).transform.localPosition = new Vector3(0f, 0.2f, 0f);
        Set(forward, "_jumpCheckerContainer", jump);
        go.AddComponent<PlayerCollideCheck>();
        go.AddComponent<PlayerRun>();
        Blanks(Off(go.AddComponent<PlayerFly>()), go.transform);
        Off(go.AddComponent<PlayerSwim>());
        go.AddComponent<PlayerSpeedControl>();
        Off(go.AddComponent<PlayerWithItem>());
        Blanks(Off(go.AddComponent<PlayerShooting>()), go.transform);

        GameObject effects = Make("Effects", go.transform);
        Blanks(effects.AddComponent<PlayerEffects>(), effects.transform);
        GameObject avatar = Make("Avatar", go.transform);
        PlayerAvatar playerAvatar = avatar.AddComponent<PlayerAvatar>();
        Set(playerAvatar, "_meshRenderers", new SkinnedMeshRenderer[0]);
        Blanks(playerAvatar, avatar.transform);

        GameObject roleRoot = Make("roleRoot", go.transform);
        PlayerAnim anim = roleRoot.AddComponent<PlayerAnim>();
        anim.roleAnim = roleRoot.AddComponent<Animation>();
        anim._anim = anim.roleAnim;
        GameObject items = Make("FlyItemModle", roleRoot.transform);
        Blanks(items.AddComponent<FlyItemModle>(), items.transform);

        PlayerExtend extend = go.AddComponent<PlayerExtend>();
        extend.roleRoot = roleRoot.transform;
        Blanks(extend, go.transform);
        go.transform.position = new Vector3(0f, 0.05f, 0f);
        return player;
    }

    static T Off<T>(T behaviour) where T : MonoBehaviour
    {
        behaviour.enabled = false;
        return behaviour;
    }

    // Blank, inactive stand-ins for the art objects a script's serialized GameObject fields point at.
    static T Blanks<T>(T script, Transform parent) where T : Component
    {
        for (System.Type t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
            {
                if (f.FieldType == typeof(GameObject) && (GameObject)f.GetValue(script) == null)
                {
                    GameObject blank = Make(f.Name, parent);
                    blank.SetActive(false);
                    f.SetValue(script, blank);
                }
            }
        }
        return script;
    }

    // A pickup (or a hazard) as the level piece carries it: the script and a trigger box.
    static GameObject Pickup(string id, Transform parent, Vector3 at)
    {
        GameObject go = Make(id, parent);
        go.transform.localPosition = at;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3f, 2f, 3f);
        go.AddComponent(typeof(Player).Assembly.GetType(id));
        return go;
    }

    // The enemies' projectile: a trigger box moved by its rigidbody, with its smoke trail.
    static GameObject ProjectilePrefab()
    {
        GameObject prefab = EngineLoop.CreatePrefab("Projectile");
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<PigeonCoopToolkit.Effects.Trails.SmokeTrail>();
        prefab.AddComponent<Projectile>();
        return prefab;
    }

    // ---- Engine assets of the run, loaded by name ----

    // The LevelComponentGroups asset (its three groups, which the preload of LoadAssetsBundle fills with the level
    // pieces the bundles bring: see LevelPieces), the environments, the game config and the character models;
    // registered once per engine reset, before anything loads them.
    public static void RegisterRunAssets()
    {
        if (Resources.Load<LevelComponentGroups>("LevelComponentGroups") is LevelComponentGroups known && known.PlatformGroup != null)
            return;
        LevelComponentGroups groups = ScriptableObject.CreateInstance<LevelComponentGroups>();
        groups.PlatformGroup = Group("Platforms");
        groups.SceneGroup = Group("Scenes");
        groups.FunctionalUnitGroup = Group("FunctionalUnits");
        Resources.Register("LevelComponentGroups", groups);

        // One environment, the clay ground, with the boss its missions name by index.
        Fennerel.InfiniteRunner.Environment environment = ScriptableObject.CreateInstance<Fennerel.InfiniteRunner.Environment>();
        environment.name = "Clay";
        environment.Type = EnvironmentType.Clay;
        BossConfig boss = ScriptableObject.CreateInstance<BossConfig>();
        boss.ModelPrefab = EngineLoop.CreatePrefab("Boss");
        boss.WeaponPrefab = EngineLoop.CreatePrefab("BossWeapon");
        boss.Health = 10;
        boss.m_id = 1;
        environment.Bosses = new List<BossConfig> { boss };
        environment.Transitions = new List<Fennerel.InfiniteRunner.EnvironmentTransition>();
        EnvironmentGroup environments = new EnvironmentGroup(); // enabled when loaded, with its lists set
        environments.Environments = new List<Fennerel.InfiniteRunner.Environment> { environment };
        environments.Transitions = new List<Fennerel.InfiniteRunner.EnvironmentTransition>();
        Resources.Register("EnvironmentGroup", environments);

        foreach (GameObject model in ActorModels())
            Resources.Register("UIPlayerModel/" + model.name, model);

        ScriptableGameConfig config = ScriptableObject.CreateInstance<ScriptableGameConfig>();
        config.PlatformLaneWidth = 4f;
        config.DifficultySegments = new List<int> { 1000, 2000, 4000 };
        config.Player = new PlayerConfig { SpeedShifts = new List<float> { 25f, 30f, 35f, 40f, 45f, 50f } };
        Resources.Register("ScriptableGameConfig", config);
    }

    // The models the run shows for each actor of the actor_info table, named 2<id> as the code loads them: a
    // character with the hand point its weapon hangs on, a pet, a horse with its rider's seat; each with its
    // (unplayed) animations and a blank skinned mesh.
    public static List<GameObject> ActorModels()
    {
        List<GameObject> models = new List<GameObject>();
        TextAsset actors = Resources.Load<TextAsset>("actor_info");
        foreach (string line in actors == null ? new string[0] : actors.text.Split('\n'))
        {
            string[] cells = line.Trim().Split(',');
            int id, type;
            if (cells.Length < 3 || !int.TryParse(cells[0], out id) || !int.TryParse(cells[2], out type))
                continue;
            GameObject model = EngineLoop.CreatePrefab("2" + id);
            Animation animation = model.AddComponent<Animation>();
            foreach (string clip in new[] { "idle", "run" })
                animation.AddClip(new AnimationClip { name = clip }, clip);
            Transform point = Make("point", model.transform).transform;
            Make("mesh", model.transform).AddComponent<SkinnedMeshRenderer>();
            if (type == 2)
                model.AddComponent<Pet>().petAnimator = animation;
            else if (type == 3)
                model.AddComponent<Horse>().point = point;
            else
                model.AddComponent<Role>().point = point;
            models.Add(model);
        }
        return models;
    }

    static LevelComponentGroup Group(string name)
    {
        LevelComponentGroup group = ScriptableObject.CreateInstance<LevelComponentGroup>();
        group.name = name;
        return group;
    }

    // A blank level piece for each platform and scene id that the chunk tables (missionbuild, endless) name: a
    // platform is 100 long, with its InnerPoint at the start, its OuterPoint at the end, a ground box three lanes
    // wide, its coins, pickups, an obstacle, and (beside the track) hazards and triggers; a scene is an empty piece.
    // Piece 2002 is the turn to the right (see TurnPiece); piece 2003, the run after it, is the plain ground: the
    // far-off parts of the others that measure the player's way along his forward axis would cross it as he turns.
    public static List<LevelComponent> LevelPieces()
    {
        List<LevelComponent> pieces = new List<LevelComponent>();
        HashSet<string> platforms = new HashSet<string>();
        HashSet<string> scenes = new HashSet<string>();
        foreach (string table in new[] { "missionbuild", "endless" })
        {
            TextAsset text = Resources.Load<TextAsset>(table);
            if (text == null)
                continue;
            foreach (Match m in Regex.Matches(text.text, "\\b(platform|scence|scene)\\s*=\\s*\"([^\"]*)\""))
                (m.Groups[1].Value == "platform" ? platforms : scenes).Add(m.Groups[2].Value);
        }
        foreach (string id in platforms)
            pieces.Add(id == RightTurnPiece ? TurnPiece(id) : PlatformPiece(id));
        foreach (string id in scenes)
        {
            if (platforms.Contains(id))
                continue;
            GameObject scene = EngineLoop.CreatePrefab(id);
            LevelComponent lc = scene.AddComponent<LevelComponent>();
            lc.ID = id;
            lc.Type = ObjectType.Scene;
            lc.StaticColliders = new List<Collider>();
            pieces.Add(lc);
        }
        return pieces;
    }

    static LevelComponent PlatformPiece(string id)
    {
        const float length = 100f;
        Platform platform = BlankPlatform(id);
        GameObject piece = platform.gameObject;
        LevelComponent lc = platform.LevelComponent;
        platform.InnerPoint = Make("InnerPoint", piece.transform).transform;
        platform.OuterPoint = Make("OuterPoint", piece.transform).transform;
        platform.OuterPoint.localPosition = new Vector3(0f, 0f, length);
        platform.Styles = new List<PlatformUnitsStyle>();
        platform.BezierControlPoints = new List<Transform>();
        GameObject ground = Make("Ground", piece.transform);
        BoxCollider box = ground.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, -0.5f, length / 2f);
        box.size = new Vector3(12f, 1f, length);
        lc.StaticColliders = new List<Collider> { box };
        if (id == PlainPiece)
            return lc;
        // A row of coins in the middle lane, then one of each pickup, in the side lanes.
        List<Coin> coins = new List<Coin>();
        for (int i = 0; i < 5; i++)
            coins.Add(Pickup("Coin", piece.transform, new Vector3(0f, 1f, 20f + 3f * i)).GetComponent<Coin>());
        Set(piece.AddComponent<CoinGroup>(), "_coins", coins);
        for (int i = 1; i < Pickups.Length; i++)
            Pickup(Pickups[i], piece.transform, new Vector3(i % 2 == 0 ? 4f : -4f, 1f, 30f + 8f * i));
        // An obstacle in the left lane before them; beside the track, the hazards that take a life or end the run.
        GameObject obstacle = Make("Obstacle", piece.transform);
        obstacle.transform.localPosition = new Vector3(-4f, 1f, 25f);
        obstacle.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
        Pickup("Spike", piece.transform, new Vector3(10f, 1f, 50f));
        Pickup("DeadTrigger", piece.transform, new Vector3(10f, 1f, 60f));
        // And the triggers that switch the player's way of moving: speed-up road, landscape, water, the sky.
        string[] triggers = { "SpeedUpRoad", "LandscapeModeEnterTrigger", "LandscapeModeExitTrigger", "Water", "WaterExitTrigger", "ReadyToWelkin", "UpToWelkin" };
        for (int i = 0; i < triggers.Length; i++)
            Pickup(triggers[i], piece.transform, new Vector3(-10f, 1f, 10f + 10f * i));
        // Off the track on the right: the gems, a combo trigger, two ghosts, an enemy and a smashable box.
        string[] extras = { "Ghost", "Ghost", "RedGem", "GreenGem", "BlueGem", "ComboTrigger", "Enemy", "SmashableBox" };
        for (int i = 0; i < extras.Length; i++)
        {
            GameObject extra = Pickup(extras[i], piece.transform, new Vector3(14f, 1f, 15f + 5f * i));
            if (extras[i] == "Ghost" || extras[i] == "Enemy")
            {
                Rigidbody body = extra.AddComponent<Rigidbody>();
                body.isKinematic = true;
                if (extras[i] == "Ghost")
                {
                    Set(extra.GetComponent<Ghost>(), "_rigidbody", body);
                    Set(extra.GetComponent<Ghost>(), "_anim", extra.AddComponent<Animation>());
                }
            }
            if (extras[i] == "SmashableBox")
            {
                GameObject broken = EngineLoop.CreatePrefab("BrokenBox");
                broken.AddComponent<BrokenBox>();
                Set(extra.GetComponent<SmashableBox>(), "_brokenBox", broken);
            }
        }
        // A mission's own piece (missionbuild names it by the map piece it holds, one of mission.xml's debris ids)
        // holds that map piece, its id the first five letters of its name; then a moving precipice, and the monster
        // that chases after a hit.
        if (id.StartsWith("801"))
            Pickup("MapItem", piece.transform, new Vector3(14f, 1f, 60f)).name = id + "_MapItem";
        GameObject precipice = Make("MovePrecipice", piece.transform);
        precipice.transform.localPosition = new Vector3(14f, 1f, 65f);
        BoxCollider edge = precipice.AddComponent<BoxCollider>();
        edge.isTrigger = true;
        edge.size = new Vector3(3f, 2f, 3f);
        precipice.AddComponent<Animator>();
        precipice.AddComponent<MovePrecipiceTigger>();
        Make("BackwardMonster", piece.transform).AddComponent<BackwardMonster>().transform.localPosition = new Vector3(14f, 0f, 70f);
        // A chaser, beside the track until its first lane change.
        GameObject chaser = Make("ChaseAI", piece.transform);
        chaser.transform.localPosition = new Vector3(-14f, 1.1f, 20f);
        chaser.AddComponent<CharacterController>();
        chaser.AddComponent<ChaseAI>();
        // An enemy that shoots once the player comes within 20 of it.
        GameObject shooter = Pickup("Enemy", piece.transform, new Vector3(-14f, 1f, 60f));
        shooter.name = "ProjectileEnemy";
        shooter.AddComponent<Rigidbody>().isKinematic = true;
        shooter.GetComponent<Enemy>().enabled = false; // until the player comes near
        BoxCollider near = shooter.AddComponent<BoxCollider>();
        near.isTrigger = true;
        ProjectileEnemy shooting = shooter.AddComponent<ProjectileEnemy>();
        Set(shooting, "_trigger", near);
        Set(shooting, "_distanceToTrigger", 20f);
        Props(piece.transform);
        Triggers(piece.transform);
        return lc;
    }

    // A platform piece of that id, with its LevelComponent.
    static Platform BlankPlatform(string id)
    {
        GameObject piece = EngineLoop.CreatePrefab(id);
        LevelComponent lc = piece.AddComponent<LevelComponent>();
        lc.ID = id;
        lc.Type = ObjectType.Platform;
        return piece.AddComponent<Platform>();
    }

    const string RightTurnPiece = "2002";
    const string PlainPiece = "2003";

    // The turn to the right: a curved piece (its flag IsRightTurn, which turns the level as the player comes onto it)
    // whose middle lane bends from its InnerPoint at the start, heading along the piece, to its OuterPoint 20 to the
    // right and 20 ahead, turned to face right (where the next piece goes on); one ground box under the whole bend.
    static LevelComponent TurnPiece(string id)
    {
        const float radius = 20f;
        Platform platform = BlankPlatform(id);
        GameObject piece = platform.gameObject;
        LevelComponent lc = platform.LevelComponent;
        platform.IsRightTurn = true;
        platform.IsCurved = true;
        platform.InnerPoint = Marker("InnerPoint", piece.transform, Vector3.zero);
        platform.OuterPoint = Marker("OuterPoint", piece.transform, new Vector3(radius, 0f, radius));
        platform.OuterPoint.localRotation = Quaternion.Euler(0f, 90f, 0f);
        platform.BezierControlPoints = new List<Transform> { platform.InnerPoint, Marker("Corner", piece.transform, new Vector3(0f, 0f, radius)), platform.OuterPoint };
        platform.Styles = new List<PlatformUnitsStyle>();
        BoxCollider box = Make("Ground", piece.transform).AddComponent<BoxCollider>();
        box.center = new Vector3((radius - 6f) / 2f, -0.5f, (radius + 6f) / 2f);
        box.size = new Vector3(radius + 6f, 1f, radius + 6f);
        lc.StaticColliders = new List<Collider> { box };
        return lc;
    }
}
