// The parts of the run's scenes that only the boss fight needs. MissionGame: the boss's assets, which BossMoveCtrl
// loads by name (its models with their clips, their projectiles, the material of boss 3), and the boss missions'
// first scene piece, which carries the BossModeTrigger with the boss object. UIInGame: the boss's HP bar, the QTE
// targets and the slider, on the HUD. Art is blank.
using Fennerel.InfiniteRunner;
using UnityEngine;

public static partial class Scenes
{
    // The scene piece that the boss missions' first level chunk names (missionbuild.xml).
    const string BossArena = "1002";

    // The boss's clips, with their lengths in seconds (run and idle loop).
    static readonly string[] BossClips = { "show", "attack", "run", "death", "idle", "hurt", "spring", "side", "springback", "leftattack", "frontattack", "rightattack" };

    // Once per engine reset: the boss models and projectiles, their material, and the trigger on the arena piece.
    public static void BossAssets()
    {
        LevelComponent arena = Resources.Load<LevelComponentGroups>("LevelComponentGroups").GetSceneComponent(BossArena);
        if (arena == null || arena.transform.Find("BossModeTrigger") != null)
            return;
        for (int id = 1; id <= 6; id++)
        {
            GameObject model = EngineLoop.CreatePrefab("Mod_Monster_0" + id);
            Animation animation = model.AddComponent<Animation>();
            foreach (string clip in BossClips)
                animation.AddClip(new AnimationClip { name = clip, length = clip == "show" || clip == "death" ? 2f : 1f,
                    wrapMode = clip == "run" || clip == "idle" ? WrapMode.Loop : WrapMode.Once }, clip);
            Make("mesh", model.transform).AddComponent<SkinnedMeshRenderer>();
            Resources.Register("BossModel/Mod_Monster_0" + id, model);

            // The minion the boss sends down a lane: a trigger box that runs at the player.
            GameObject childe = EngineLoop.CreatePrefab("Mod_Monster_0" + id + "childe");
            childe.AddComponent<BoxCollider>().isTrigger = true;
            Animation run = Make("model", childe.transform).AddComponent<Animation>();
            foreach (string clip in new[] { "run", "idle" })
                run.AddClip(new AnimationClip { name = clip, wrapMode = WrapMode.Loop }, clip);
            childe.AddComponent<BossChildAttack>();
            Resources.Register("BossModel/Mod_Monster_0" + id + "childe", childe);
        }
        Resources.Register("Materials/MR_Monster_05", new Material { name = "MR_Monster_05" });

        GameObject trigger = Make("BossModeTrigger", arena.transform);
        trigger.transform.localPosition = new Vector3(0f, 1f, 40f);
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(12f, 4f, 2f);
        trigger.AddComponent<BossModeTrigger>().bossObj = BossObject();
    }

    // The boss object the trigger puts in the world: its camera (with its two clips), head, warning plane and roar
    // effect; the three items the boss buttons throw at it.
    static GameObject BossObject()
    {
        GameObject boss = EngineLoop.CreatePrefab("BossObject");
        boss.tag = "Boss";
        GameObject cam = Make("BossCam", boss.transform);
        cam.AddComponent<Camera>().enabled = false;
        Animation shots = cam.AddComponent<Animation>();
        foreach (string clip in new[] { "BossCameAnim", "BossCameAnim02" })
            shots.AddClip(new AnimationClip { name = clip }, clip);
        cam.AddComponent<BossCam>();
        Make("BossHead", boss.transform).transform.localPosition = new Vector3(0f, 3f, 0f);
        Make("WarningPlane", boss.transform);
        Make("Effect_Yell", boss.transform).SetActive(false);
        BossMoveCtrl ctrl = boss.AddComponent<BossMoveCtrl>();
        ctrl.bossShowEffect = Make("Effect_Show", boss.transform);
        ctrl.bossShowEffect.SetActive(false);
        ctrl.helpObj1 = BossItem("Item_Hoof");
        ctrl.helpObj2 = BossItem("Item_Charm");
        ctrl.helpObj3 = BossItem("Item_Rocket");
        return boss;
    }

    static GameObject BossItem(string name)
    {
        GameObject item = EngineLoop.CreatePrefab(name);
        item.AddComponent<PlayerAttackBoss>();
        return item;
    }

    // On the HUD: the boss's HP bar, the QTE targets (seven, shown at fifteen spots) and the slider.
    public static void BossScreens(Transform ui)
    {
        Transform hud = ui.Find("UI_InGame");
        UI_BossHp hp = Widgets.Node("UI_BossHp", hud).AddComponent<UI_BossHp>();
        Widgets.Sprite("Sprite_Background", hp.transform).width = 300;
        hp.foreGround2 = Widgets.Sprite("Sprite_Forground2", hp.transform);
        hp.foreGround2.width = 300;
        hp.foreGround = Widgets.Sprite("Sprite_Forground", hp.transform);
        hp.foreGround.width = 300;

        UI_bosBat_QTE qte = Widgets.Node("UI_bosBat_QTE", hud).AddComponent<UI_bosBat_QTE>();
        for (int i = 1; i <= 7; i++)
        {
            GameObject target = Widgets.Button("QTE0" + i, qte.transform).gameObject;
            target.AddComponent<SingleQTE>();
        }
        for (int i = 0; i < qte.QTEpos.Length; i++)
            qte.QTEpos[i] = new Vector3(-280f + 140f * (i % 5), 150f - 150f * (i / 5), 0f);

        Transform slider = Widgets.Node("UI_bosBat_Slider", hud).transform;
        Widgets.Sprite("Sprite_Bar", slider).width = 260;
        Widgets.Sprite("Sprite_Range", slider).width = 60;
        Widgets.Sprite("Sprite_Thumb", slider);
        slider.gameObject.AddComponent<UI_bosBat_Slider>();
    }
}
