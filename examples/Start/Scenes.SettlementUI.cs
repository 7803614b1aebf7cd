// The end of a mission: the scene SettlementUI, which the chest (Open) loads additively over the run: the finish
// animation (FinishGameAnimControl) with the reward stand (OpenGold) that shows the character. The screens that
// follow it (UI_Lucky with UI_VIP, UI_Success, UI_Fail, UI_Attribute and the character the revive screen shows)
// are UIScenes of the run's UIInGame scene: MissionEndScreens builds them there. Art is blank.
using UnityEngine;

public static partial class Scenes
{
    static void BuildSettlementUI()
    {
        GameObject finish = Make("FinishGameAnim");
        finish.AddComponent<FinishGameAnimControl>();
        OpenGold gold = Make("OpenGold", finish.transform).AddComponent<OpenGold>();
        gold.roleRoot = Make("RoleRoot", gold.transform).transform;
    }

    // The finish mark that MissionManager.showFinishMark puts ahead of the player (its theFinishMarks prefab): the
    // line (Win) and the chest (Open) that the player runs into, with its closed coin.
    public static GameObject FinishMarks()
    {
        GameObject marks = EngineLoop.CreatePrefab("FinishMarks");
        BoxCollider line = marks.AddComponent<BoxCollider>();
        line.isTrigger = true;
        line.size = new Vector3(1f, 40f, 20f);
        marks.AddComponent<Win>();
        GameObject chest = Make("Chest", marks.transform);
        chest.transform.localPosition = new Vector3(0f, 0f, 5f);
        chest.AddComponent<BoxCollider>().isTrigger = true;
        Open open = chest.AddComponent<Open>();
        open.m_animation = chest.AddComponent<Animation>();
        open.coin = Make("Coin", chest.transform);
        open.coin.SetActive(false);
        return marks;
    }

    // The mission's end screens, for the run's UIInGame scene (before its GameInfo, so that their Start has run
    // when the code first shows them): revive, failure, the score of other runs, success, the cards and the VIP offer, and
    // the model camera (tag MCamera) with the character that the revive and result screens read (ArrPlayer).
    public static void MissionEndScreens(Transform ui)
    {
        GameObject models = Make("MCamera");
        models.tag = "MCamera";
        models.AddComponent<Camera>().enabled = false;
        Make("UIPlayer", models.transform).AddComponent<ArrPlayer>();

        Transform revive = Widgets.Screen<UIAttribute>("UI_Attribute", ui).transform;
        Widgets.Label("Label_Relive_Cost", revive);
        Widgets.Label("Label_Cost", revive);
        foreach (string button in new[] { "Button_LevelUp", "Button_Relife_Diamond", "Button_Buy", "Button_Close" })
            Widgets.Button(button, revive);

        Transform fail = Widgets.Screen<UIFail>("UI_Fail", ui).transform;
        Widgets.Label("Label_titleMission", fail);
        Widgets.Label("Label_levelCost", fail);
        EndGoals(fail, "Main", "Branch01", "Branch02");
        foreach (string button in new[] { "Button_Replay", "Button_LevelUp", "Button_Close" })
            Widgets.Button(button, fail);

        // The score of a run outside the missions, which the revive screen's Close shows when there is no star.
        Transform accounts = Widgets.Screen<UIAccounts>("UI_Accounts", ui).transform;
        foreach (string label in new[] { "Label_Score", "Label_Coin", "Label_CoinEx" })
            Widgets.Label(label, accounts);
        foreach (string button in new[] { "Button_Replay", "Button_LevelUp", "Button_Close" })
            Widgets.Button(button, accounts);

        Transform success = Widgets.Screen<UISuccess>("UI_Success", ui).transform;
        foreach (string label in new[] { "Label_missiontitle", "Label_Goal", "Label_Goal_Add", "Label_Gold", "Label_Gold_Add", "Label_levelUpCoin" })
            Widgets.Label(label, success);
        EndGoals(success, "MainTask", "BranchTask01", "BranchTask02");
        Widgets.Node("TitleEffect", success);
        for (int i = 1; i <= 3; i++)
            Widgets.Sprite("Sprite_Light_0" + i, success).gameObject.AddComponent<Animation>();
        Widgets.Tween<TweenAlpha>(Widgets.Sprite("Sprite_Ticket", success).gameObject);
        foreach (string button in new[] { "Button_Replay", "Button_Continue", "Button_LevelUp", "Button_Close" })
            Widgets.Button(button, success);
        Transform novice = Widgets.Node("NoviceUI", success).transform;
        Widgets.Button("Button_Close_Novice", novice);
        Widgets.Sprite("Sprite_Hand", novice);
        Widgets.Label("Label", Widgets.Sprite("Sprite_Tips", novice).transform);

        // The cards: the VIP card opens the VIP offer.
        Widgets.VipScreen(ui);
        Transform lucky = Widgets.Screen<UILucky>("UI_Lucky", ui).transform;
        foreach (string card in new[] { "Button_Card01", "Button_Card02", "Button_Card03", "Button_Card04", "Button_Card05", "Button_CardVIP" })
        {
            Transform button = Widgets.Button(card, lucky).transform;
            Widgets.Sprite("Background", button);
            Widgets.Sprite("Sprite_Item", button);
            Widgets.Label("Label_Item", button);
        }
        UILabel congratulation = Widgets.Label("Label_Congratulation", lucky);
        Widgets.Tween<TweenAlpha>(congratulation.gameObject);
        Widgets.Tween<TweenScale>(congratulation.gameObject);
        Widgets.Label("Label_Cost", lucky);
        Widgets.Node("Buy_Tips", lucky);
        Widgets.Node("Guide", lucky);
        foreach (string button in new[] { "Button_CatchAll", "Button_Left", "Button_Right", "Button_Close" })
            Widgets.Button(button, lucky);
    }

    // The goals of a result screen: each with its icon, its text and its met/not-met tick.
    static void EndGoals(Transform screen, params string[] goals)
    {
        for (int i = 0; i < goals.Length; i++)
        {
            Transform goal = Widgets.Node(goals[i], screen).transform;
            Widgets.Sprite("Sprite_Icon", goal);
            Widgets.Label("Label_Condition0" + (i + 1), goal);
            Widgets.Sprite("Sprite_Tradition0" + (i + 1) + "_Bool", goal);
        }
    }
}
