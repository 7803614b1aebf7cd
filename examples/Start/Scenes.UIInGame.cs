// The run's screens (scene UIInGame, loaded additively by LoadingIt): the HUD (UI_InGame), the pause screen
// (UI_TimeOut), the hit flash, the combo, the coin fly, the countdown and the dialogs, and a GameInfo that hands
// them to the UIManager. Art is blank.
using UnityEngine;

public static partial class Scenes
{
    static void BuildUIInGame()
    {
        Transform ui = Widgets.Root("UI Root (InGame)");
        // Screens whose own Start needs nothing of the run come first, so it runs before GameInfo hides them.
        UIBreakGlass glass = Widgets.Screen<UIBreakGlass>("UI_BreakGlass", ui);
        for (int i = 1; i <= 3; i++)
            Widgets.Tween<TweenAlpha>(Widgets.Sprite("Sprite_Red0" + i, glass.transform).gameObject);
        UICombo combo = Widgets.Screen<UICombo>("UI_Combo", ui);
        combo.gameObject.AddComponent<Animation>();
        foreach (string sprite in new[] { "type", "Num1", "Num2" })
            Widgets.Sprite(sprite, combo.transform);
        Widgets.Screen<UIStarNum>("UI_StarNum", ui);
        Widgets.Screen<UIEatFiftyCoin>("UI_EatFiftyCoin", ui).gameObject.AddComponent<Animation>();
        Widgets.MakeSureScreen(ui);
        Widgets.TipsScreen(ui);
        MissionEndScreens(ui);
        EndlessScreens(ui);
        TimeOutScreen(ui);
        GuideScreen(ui);

        Make("GameInfo").AddComponent<GameInfo>();

        // The skip button over the mission's intro.
        Widgets.Button("UI_FinishAnim", Widgets.Screen<UI_FinishAnim>("UI_FinishAnim", ui).transform);
        InGameScreen(ui);
        BossScreens(ui);
        UICoinFly fly = Widgets.Screen<UICoinFly>("UI_CoinFly", ui);
        for (int i = 0; i < 10; i++)
            Widgets.Sprite("Coin0" + i, fly.transform).gameObject.AddComponent<Animation>();
        for (int i = 0; i < 5; i++)
            Widgets.Sprite("Box0" + i, fly.transform).gameObject.AddComponent<Animation>();
        for (int i = 0; i < 3; i++)
            Widgets.Sprite("BossHit0" + i, fly.transform).gameObject.AddComponent<Animation>();
        Widgets.Node("Chip00", fly.transform).AddComponent<Animation>();
        // NGUI draws the screens through their own camera; here they stay clear of the run's world boxes (last:
        // children keep their world place when parented).
        ui.parent.position = new Vector3(0f, -10000f, 0f);
    }

    // The HUD: hearts, distance and goal labels, the item buttons with their counts, the pause button.
    static void InGameScreen(Transform ui)
    {
        Transform hud = Widgets.Screen<UIInGame>("UI_InGame", ui).transform;
        for (int i = 1; i <= 5; i++)
            Widgets.Sprite("Sprite_HP_0" + i, hud);
        Widgets.Sprite("Sprite_Type_Logo", hud);
        Widgets.Sprite("Sprite_Dis", hud);
        Widgets.Sprite("Sprite_piece", hud);
        foreach (string label in new[] { "Label_Dis", "Label_Progress_bar", "Label_Left_TextNum", "Label_Left_Text", "Label_Chest_Count",
            "Label_Coin_Count", "Label_Score_Count", "Label_Magnet_Count", "Label_DoubleCoin_Count", "Label_Shield_Count", "Label_Pet_Prompt",
            "Label_MapItem", "Label_Distance", "Label_MaxDistance", "Label_CardCount" })
            Widgets.Label(label, hud);
        Widgets.Node("Condition", hud);
        Widgets.Node("mainCondition", hud);
        Widgets.Node("CradCondition", hud).AddComponent<UISlider>();
        Widgets.Node("Progress_Bottom", hud).AddComponent<UIProgressBar>();
        Widgets.Button("SkillFly", hud);
        Widgets.Button("Button_TimeOut", hud);
        foreach (string button in new[] { "Button_Skill01", "Button_Skill02", "Button_Skill03", "Button_Skill_Boos01", "Button_Skill_Boos02", "Button_Skill_Boos03" })
            Widgets.Sprite("Sprite_coolddown", Widgets.Button(button, hud).transform).fillAmount = 0f;
    }

    // The pause screen: the goals with their ticks, the endless scores, Continue, Back and Close.
    static void TimeOutScreen(Transform ui)
    {
        Transform pause = Widgets.Screen<UITimeOut>("UI_TimeOut", ui).transform;
        Transform goals = Widgets.Node("GameTradition", pause).transform;
        foreach (string goal in new[] { "Main", "Branch01", "Branch02" })
            Widgets.Sprite("Sprite_Icon", Widgets.Node(goal, goals).transform);
        for (int i = 1; i <= 3; i++)
        {
            Widgets.Label("Label_Condition0" + i, goals);
            Widgets.Sprite("Sprite_Tradition0" + i + "_Bool", goals);
        }
        Widgets.Label("MissionLabel_Title", pause);
        Widgets.Label("Label_Chest_Count", pause);
        Widgets.Label("Label_Coin_Count", pause);
        Widgets.Label("Label_Time", pause);
        Transform endless = Widgets.Node("EndLessPause", pause).transform;
        Widgets.Label("Label_coinEndless", endless);
        Widgets.Label("Label_boxEndless", endless);
        Widgets.Button("Button_Continue", pause);
        Widgets.Button("Button_Back", pause);
        Widgets.Button("Button_Close", pause);
    }

    // The novice guide over the HUD: the swipe arrow with its hand, the second hint, its button and the item hints.
    static void GuideScreen(Transform ui)
    {
        Transform guide = Widgets.Screen<UI_Guide>("UI_Guide", ui).transform;
        Transform arrow = Widgets.Node("Guide", guide).transform;
        Widgets.Tween<TweenPosition>(Widgets.Sprite("Hand", arrow).gameObject);
        Widgets.Tween<TweenPosition>(Widgets.Sprite("Hand", Widgets.Node("Guide02", guide).transform).gameObject); // UpAndDown pairs its tweens with Guide's
        Widgets.Button("Guide_button", guide);
        for (int i = 1; i <= 6; i++)
            Widgets.Button("Button_Skill0" + i, guide);
        Widgets.Label("Bel_Label", guide);
    }
}
