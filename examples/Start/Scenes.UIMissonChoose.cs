// The level map scene (UIMissonChoose), as the engine would load it: the main camera that flies down into the level
// (FlyCamera), GameInfo, the cloud wipe (UIClody) and the UI root with its screens: the map buttons (UI_MissonButton),
// the draggable map with its 20 doors and the first-time guide (UI_DragRoot), the briefing (UI_Settlement_Button),
// the shared dialog (UI_MakeSure, with the card-ticket tips the doors switch), the tips (UI_Tips), the VIP screen
// (UI_VIP) and the map-piece and novel screens its buttons open. Art is blank.
using UnityEngine;

public static partial class Scenes
{
    // The missions whose door carries a card ticket (Account.DayReset hands these tickets out).
    static readonly int[] TicketMissions = { 2, 5, 9, 13, 15, 19 };

    static void BuildUIMissonChoose()
    {
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        FlyCamera fly = camera.gameObject.AddComponent<FlyCamera>();
        fly.trans.Add(Make("CameraTarget").transform);
        Make("GameInfo").AddComponent<GameInfo>();

        GameObject clody = Make("UIClody");
        clody.AddComponent<UIClody>();
        foreach (string cloud in new[] { "Cloud01", "Cloud02" })
        {
            GameObject go = Make(cloud, clody.transform);
            go.AddComponent<UITexture>();
            go.AddComponent<TweenPosition>().enabled = false;
        }

        Transform ui = Widgets.Root("UI Root");

        Transform buttons = Widgets.Screen<UIMissonButton>("UI_MissonButton", ui).transform;
        foreach (string name in new[] { "Button_Close", "Button_Up", "Button_Down", "Button_MapItem", "Button_Xiaoshuo" })
            Widgets.Button(name, buttons);
        Gifts.MissionGiftScreen(buttons);

        Transform drag = Widgets.Screen<UIMissionChoose>("UI_DragRoot", ui).transform;
        GameObject map = Widgets.Node("PanelMap", drag);
        map.tag = "PanelMap";
        for (int i = 0; i < 20; i++)
            MisDoor(i, map.transform);
        Transform novice = Widgets.Node("NoviceUI", drag).transform;
        Widgets.Label("Label_novice", Widgets.Sprite("Sprite_NoviceTips", novice).transform);
        Widgets.FullScreen("Button_Ground", novice);
        foreach (string name in new[] { "Sprite_Up", "Sprite_Down", "Sprite_Button_Misson000", "Sprite_Button_Misson001", "Sprite_Button_Misson002" })
            Widgets.Sprite(name, novice);

        MisBriefing(ui);
        // The dialog with its card-ticket tips, which the doors turn on and off.
        Transform sure = Widgets.MakeSureScreen(ui).transform;
        Widgets.Node("tips_card", sure, false);
        Widgets.Sprite("Sprite_CardTips", sure).gameObject.SetActive(false);
        Widgets.TipsScreen(ui);
        Widgets.VipScreen(ui);
        Widgets.MapItemScreens(ui);
        Widgets.NovelScreens(ui);
    }

    // A door of the map: its index is the last three characters of its name.
    static void MisDoor(int index, Transform map)
    {
        Transform door = Widgets.Button("Button_Misson" + index.ToString("000"), map).transform;
        door.gameObject.AddComponent<StartCaculate>();
        door.localPosition = new Vector3(0, index * 200, 0);
        Widgets.Sprite("BG_Open_Normal", door);
        for (int s = 1; s <= 3; s++)
            Widgets.Sprite("start" + s, door);
        Widgets.Sprite("Texture", door);
        Transform points = Widgets.Node("Points", door).transform;
        for (int p = 0; p < 3; p++)
            Widgets.Sprite("Point" + p, points);
        if (System.Array.IndexOf(TicketMissions, index + 1) >= 0)
        {
            Transform ticket = Widgets.Node("CardModeTicket", door).transform;
            Widgets.Sprite("Sprite", ticket);
            Widgets.Label("Label", ticket);
        }
    }

    // The briefing: the mission's number, its goals (master, then two branches), Start, Close and VIP.
    static void MisBriefing(Transform ui)
    {
        Transform brief = Widgets.Screen<UISettlementButton>("UI_Settlement_Button", ui).transform;
        Widgets.Button("Button_Start", brief);
        Widgets.Button("Button_Close", brief);
        Widgets.Button("Button_VIP", brief);
        Widgets.Sprite("missionSprite01", brief);
        Widgets.Sprite("missionSprite02", brief);
        string[] goals = { "Main", "Brounch", "Brounch02" };
        for (int i = 0; i < 3; i++)
        {
            Transform goal = Widgets.Node(goals[i], brief).transform;
            Widgets.Sprite("Sprite_Icon", goal);
            Widgets.Label("Label_Condition0" + (i + 1), goal);
        }
        Widgets.Button("Button_Start_Novice", Widgets.Node("NoviceUI", brief).transform);
    }
}
