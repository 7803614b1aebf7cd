// The main menu scene, UIGameEnter: the objects kept across scenes (Account, Pay, MissionManager, LoadAssetsBundle,
// GiftBagControl), GameInfo (which makes the UIManager and shows the menu's screens), and the UI Root with every
// screen that the code of this scene opens by name, each with the children its script looks up. Art is blank.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Objects are made in this order: Account, Pay, MissionManager, LoadAssetsBundle,
    /// GiftBagControl and GameInfo first, then the model camera, then the UI Root with its screens.
    /// Only the screens' parent (the UI camera that Root returns) has to exist before the screen
    /// builders run.
    /// </summary>
    static void BuildUIGameEnter()
    {
        Make("Account").AddComponent<Account>();
        Pay pay = Make("Pay").AddComponent<Pay>();
        // The flag is set on the component right after AddComponent, before any of Pay's later
        // callbacks run.
        pay.sdk = true;
        MissionManager missionManager = Make("MissionManager").AddComponent<MissionManager>();
        // FinishMarks builds its prefab once, when the menu is built. MissionManager keeps the
        // returned object as its theFinishMarks template.
        missionManager.theFinishMarks = FinishMarks();
        // LevelPieceBundles gets the LoadAssetsBundle component that was just added to its own
        // object.
        LevelPieceBundles(Make("LoadAssetsBundle").AddComponent<LoadAssetsBundle>());
        Make("GiftBagControl").AddComponent<GiftBagControl>();
        Make("GameInfo").AddComponent<GameInfo>();

        // Unlike the MCamera that MissionEndScreens builds in UIInGame, this one stays enabled and
        // carries no ArrPlayer child.
        Camera models = Make("MCamera").AddComponent<Camera>();
        models.tag = "MCamera";

        // Root returns the UI camera's transform, not the root's, so every screen below becomes a
        // child of that camera.
        Transform ui = Widgets.Root("UI Root");
        // Each builder adds one screen or a pair of screens under the camera. Here the return
        // values of MakeSureScreen and TipsScreen are dropped. UIChoose keeps TipsScreen's result
        // for PageProcessor.
        Widgets.ModeScreen(ui);
        Widgets.OptionScreen(ui);
        Widgets.SignScreen(ui);
        Widgets.MakeSureScreen(ui);
        Widgets.TipsScreen(ui);
        Widgets.VipScreen(ui);
        Widgets.NewGiftScreen(ui);
        Widgets.TimeGiftScreen(ui);
        Widgets.ActivitiesScreen(ui);
        Widgets.MapItemScreens(ui);
        Widgets.NovelScreens(ui);
        Widgets.CardScreens(ui);
        Widgets.TurntableScreen(ui);
    }

    // Pieces of NGUI screens: art is a blank sprite, a button is a sprite with a collider and a UISceneWidget. The start
    // lays no button out, so a button's collider has no area: a finger (swipe, tap) finds none, `click` names it. A
    // widget over the whole screen has the screen's box.
    public static class Widgets
    {
        /// <summary>
        /// Layer 5 is Unity's built-in UI layer. Root, its camera and every object made through
        /// Screen or Node go on it. Objects made with plain Make, such as the book's buttons, stay
        /// on the default layer.
        /// </summary>
        const int UILayer = 5;

        // The UI root with its camera; screens go under the camera, as NGUI lays them out.
        public static Transform Root(string name)
        {
            GameObject root = Make(name);
            root.AddComponent<UIRoot>();
            root.layer = UILayer;
            GameObject camera = Make("Camera", root.transform);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            camera.layer = UILayer;
            // Callers receive this camera transform as the parent for their screens.
            return camera.transform;
        }

        public static T Screen<T>(string name, Transform parent) where T : Component
        {
            GameObject go = Make(name, parent);
            // The layer is set before AddComponent. On an active object that call runs T's Awake
            // at once, so Awake already sees layer 5.
            go.layer = UILayer;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// With active false the node starts hidden. Components added under it do not wake until
        /// something activates it, as with ActiveCenter's two panels.
        /// </summary>
        public static GameObject Node(string name, Transform parent, bool active = true)
        {
            GameObject go = Make(name, parent);
            go.layer = UILayer;
            go.SetActive(active);
            return go;
        }

        public static UISprite Sprite(string name, Transform parent)
        {
            UISprite sprite = Node(name, parent).AddComponent<UISprite>();
            // An empty sprite name leaves the art blank.
            sprite.spriteName = "";
            return sprite;
        }

        public static UILabel Label(string name, Transform parent, string text = "")
        {
            UILabel label = Node(name, parent).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// A label of null adds no child, while "" adds an empty child called Label. For example,
        /// Btn_Sure and Button_get get a Label child, and Btn_Close does not.
        /// </summary>
        public static UISceneWidget Button(string name, Transform parent, string label = null)
        {
            UISprite sprite = Sprite(name, parent);
            // A zero-size collider keeps the button from being hit by a finger, though it can
            // still be found and clicked by name.
            sprite.gameObject.AddComponent<BoxCollider>().size = Vector3.zero;
            if (label != null)
                Label("Label", sprite.transform, label);
            return sprite.gameObject.AddComponent<UISceneWidget>();
        }

        // A button that covers the screen (a page, a guide's ground): sprite and collider are the screen's size.
        public static UISceneWidget FullScreen(string name, Transform parent)
        {
            // The size comes from Screen at build time. A 1280×720 screen gives a 1280×720 sprite
            // and a 1280×720×1 box.
            UISceneWidget widget = Button(name, parent);
            UISprite sprite = widget.GetComponent<UISprite>();
            sprite.width = UnityEngine.Screen.width;
            sprite.height = UnityEngine.Screen.height;
            widget.GetComponent<BoxCollider>().size = new Vector3(sprite.width, sprite.height, 1f);
            return widget;
        }

        // A tween that waits, turned off, until the code plays it.
        public static T Tween<T>(GameObject go) where T : UITweener
        {
            // The tween is added disabled so that it does not play by itself when the scene
            // starts. The screen's code enables or plays it.
            T tween = go.AddComponent<T>();
            tween.enabled = false;
            return tween;
        }

        // An NGUI button that calls target's method when clicked (its onClick list, as set in the scene).
        public static UIButton CallButton(string name, Transform parent, MonoBehaviour target, string method)
        {
            UISceneWidget widget = Button(name, parent);
            UIButton button = widget.gameObject.AddComponent<UIButton>();
            // The method is given by name. A name that does not match a method on target is not
            // caught here.
            button.onClick.Add(new EventDelegate(target, method));
            return button;
        }

        // Children named prefix01, prefix02 ... each holding a sprite and a label of the given names.
        public static void Items(Transform parent, string prefix, int count, string sprite, string label)
        {
            for (int i = 1; i <= count; i++)
            {
                // The D2 format pads to two digits, so prefix Item with count 6 gives Item01
                // through Item06. Counts of 100 or more give three digits.
                Transform item = Node(prefix + i.ToString("D2"), parent).transform;
                Sprite(sprite, item);
                Label(label, item);
            }
        }

        public static void ModeScreen(Transform ui)
        {
            Transform mode = Screen<UIMode>("UI_Mode", ui).transform;
            Button("Button_Infinite", mode);
            Button("Button_Mission", mode);
            Button("Button_CardMode", mode);
            // The tip label is found under the Button_CardMode button that was just made. That
            // button must already exist, or Find returns null.
            UILabel tip = Label("Label", mode.Find("Button_CardMode"));
            TweenAlpha tipFade = Tween<TweenAlpha>(tip.gameObject);
            // The tip fades from 1 to 0 while its position tween moves it to (0, 60, 0). Both
            // tweens wait, disabled, until the menu plays them.
            tipFade.from = 1f;
            tipFade.to = 0f;
            Tween<TweenPosition>(tip.gameObject).to = new Vector3(0f, 60f, 0f);
            Button("Button_Activities", mode);
            Button("Button_MapItem", mode);
            Button("Button_Xiaoshuo", mode);
            Button("Button_VIP", mode);
            Button("Button_Gift", mode);
            Button("Button_Sign", mode);
            Button("Button_MoreGame", mode);
            Button("Button_Option", mode);
            // OptionSeconds groups the help, notice, voice and exit buttons under the mode screen.
            Transform option = Node("OptionSeconds", mode).transform;
            Button("Button_help", option);
            Button("Button_Notice", option);
            // Sprite_Voice sits inside the Button_Voice button.
            Sprite("Sprite_Voice", Button("Button_Voice", option).transform);
            Button("Button_Exit", option);

            // In the NoviceUI overlay only Button_Ground and Mission are buttons. The other
            // entries are plain sprites plus one label.
            Transform novice = Node("NoviceUI", mode).transform;
            Button("Button_Ground", novice);
            Sprite("VIP", novice);
            Sprite("Card", novice);
            Sprite("Gift", novice);
            Sprite("Infinite", novice);
            Button("Mission", novice);
            Sprite("XiaoShuo", novice);
            Sprite("Sprite_Finger", novice);
            Sprite("Sprite_Mission_Arrow", novice);
            Label("Label_novice", novice);
        }

        public static void OptionScreen(Transform ui)
        {
            UIOption option = Screen<UIOption>("UI_Option", ui);
            Transform help = Node("UI_help", option.transform).transform;
            Label("Label", help);
            Button("Button_Close", help);
            Transform notice = Node("UI_Notice", option.transform).transform;
            // UIOption's public bel field is set directly to the notice's label, so no Set call is
            // needed.
            option.bel = Label("Label", notice);
            Button("Button_Close", notice);
        }

        public static void SignScreen(Transform ui)
        {
            Transform sign = Screen<Sign>("UI_SignIn", ui).transform;
            Button("Btn_Close", sign);
            Button("Btn_Sure", sign, "");
            Transform items = Node("AllItems", sign).transform;
            // The loop makes Item01 through Item07, each holding Sprite, itemLabel and
            // Sprite_Signed. Because "Item0" + i is used, the names would lose the pad at 10 or
            // more.
            for (int i = 1; i <= 7; i++)
            {
                Transform item = Node("Item0" + i, items).transform;
                Sprite("Sprite", item);
                Label("itemLabel", item);
                Sprite("Sprite_Signed", item);
            }
            Label("Label_light", sign);
        }

        public static UI_MakeSure MakeSureScreen(Transform ui)
        {
            UI_MakeSure makeSure = Screen<UI_MakeSure>("UI_MakeSure", ui);
            Transform t = makeSure.transform;
            // The black mask is a Button, so it carries a collider and a UISceneWidget.
            Button("Sprite_blackMask", t);
            Label("Label_text", t);
            Label("Label_left", Button("Button_Left", t).transform);
            Label("Label_mid", Button("Button_Mid", t).transform);
            Label("Label_right", Button("Button_Right", t).transform);
            // The tips sprite starts inactive.
            Sprite("tips", t).gameObject.SetActive(false);
            // This second Button_Left lives under Novice. A lookup through Novice finds this one,
            // not the screen's own Button_Left.
            Button("Button_Left", Node("Novice", t).transform);
            return makeSure;
        }

        public static UI_tips TipsScreen(Transform ui)
        {
            UI_tips tips = Screen<UI_tips>("UI_Tips", ui);
            // The three labels Label_tip01 to Label_tip03 each get two tweens. One rises to (0,
            // 80, 0) and one fades from 1 to 0 over 1.5 seconds. The move tween keeps its default
            // duration.
            for (int i = 1; i <= 3; i++)
            {
                UILabel label = Label("Label_tip0" + i, tips.transform);
                TweenPosition move = Tween<TweenPosition>(label.gameObject);
                move.to = new Vector3(0f, 80f, 0f);
                TweenAlpha fade = Tween<TweenAlpha>(label.gameObject);
                fade.from = 1f;
                fade.to = 0f;
                fade.duration = 1.5f;
            }
            return tips;
        }

        public static void VipScreen(Transform ui)
        {
            Transform vip = Screen<UI_VIP>("UI_VIP", ui).transform;
            Transform center = Node("Center", vip).transform;
            Node("personModel", center);
            Sprite("Sprite_viplevel", center);
            Sprite("Spritewings01", center);
            Sprite("Spritewings02", center);
            Sprite("Sprite_Tips", center);
            // This gives all_items six children, Item01 to Item06, each holding Sprite and Label.
            Items(Node("all_items", center).transform, "Item", 6, "Sprite", "Label");
            Label("Label_CountDown", center);
            Label("Label_cost_night", center);
            Label("Label_cost_day", center);
            Button("ButtonLeft", vip);
            Button("ButtonRight", vip);
            Label("Label_button", Button("ButtonSure", vip).transform);
            Button("ButtonCanel", vip);
            Button("ButtonClose", vip);
        }

        public static void NewGiftScreen(Transform ui)
        {
            Transform gift = Screen<UI_NewGift>("UI_Gift", ui).transform;
            Button("Sprite_blackmask", gift);
            Sprite("Sprite_back", gift);
            // The gift list is item01 to item04, each with itemSprite and itemLabel.
            Items(Node("allitem", gift).transform, "item", 4, "itemSprite", "itemLabel");
            Label("Label_price", gift);
            Button("Button_get", gift, "");
            Button("Button_double", gift, "");
            Button("Button_close", gift);
        }

        public static void TimeGiftScreen(Transform ui)
        {
            Transform timeGift = Screen<UI_TimeGift>("UI_TimeGift", ui).transform;
            Button("Btn_Gift", timeGift, "");
            Transform box = Node("TimeGift", timeGift).transform;
            Label("Time", box);
            // The time gift lists three items, Item01 to Item03.
            Items(Node("AllItem", box).transform, "Item", 3, "Sprite", "Label");
            Label("Label_cost_night", box);
            Label("Label_cost_day", box);
            Button("Btn_Sure", box, "");
            Button("Btn_Canel", box);
            Button("Btn_Close", box);
        }

        public static void ActivitiesScreen(Transform ui)
        {
            Transform activities = Screen<UIActivities>("UI_Activities", ui).transform;
            Button("Button_Maoxian", activities);
            Button("Button_Close", activities);
            // ActiveCenter's integration and lukyAdventure fields are assigned directly, and both
            // panels start hidden. The three CallButtons below call the center's own methods by
            // name.
            ActiveCenter center = Node("ActiveCenter", activities).AddComponent<ActiveCenter>();
            center.integration = Node("Integration", center.transform, false);
            Label("Label", center.integration.transform);
            center.lukyAdventure = Node("LukyAdventure", center.transform, false);
            Label("Label", center.lukyAdventure.transform);
            CallButton("Button_Integration", center.transform, center, "OpenIntegration");
            CallButton("Button_LukyAdventure", center.transform, center, "ShowLuky");
            CallButton("Button_Hide", center.transform, center, "SelfHidden");
        }

        public static void MapItemScreens(Transform ui)
        {
            Transform index = Screen<UIMapItemIndex>("UI_MapItemIndex", ui).transform;
            Sprite("Foreground", index);
            Label("Label_Per", index);
            // The loop makes sixteen buttons, Button_Text01 to Button_Text16, and one more
            // Button_Text follows with no number.
            for (int i = 1; i <= 16; i++)
            {
                Transform text = Button("Button_Text" + i.ToString("D2"), index).transform;
                Sprite("Background", text);
                Label("Label", text);
            }
            Button("Button_Text", index);
            Button("Button_Close", index);

            Transform item = Screen<UIMapItemIn>("UI_MapItemIn", ui).transform;
            Button("Sprite_blackmask", item);
            Label("Label_Name", item);
            Label("Label_State", item);
            Button("Button_Close", item);
        }

        public static void NovelScreens(Transform ui)
        {
            UIXiaoshuoIndex index = Screen<UIXiaoshuoIndex>("UI_XiaoshuoIndex", ui);
            // The two prefabs are made with blank sprites and stored as the index's newGO and
            // oldGo.
            index.newGO = EngineLoop.CreatePrefab("SpriteTextNew");
            index.newGO.AddComponent<UISprite>().spriteName = "";
            index.oldGo = EngineLoop.CreatePrefab("SpriteTextOld");
            index.oldGo.AddComponent<UISprite>().spriteName = "";
            Transform t = index.transform;
            Label("Label_Count", t);
            Label("Chips_label", t);
            Label("Chips_label_count", t);
            Button("Chips_button", t);
            // The twenty entries Button_Text01 to Button_Text20 are Nodes with a hand-added
            // zero-size collider. Unlike Button they carry no sprite and no UISceneWidget of their
            // own.
            for (int i = 1; i <= 20; i++)
            {
                Transform text = Node("Button_Text" + i.ToString("D2"), t).transform;
                text.gameObject.AddComponent<BoxCollider>().size = Vector3.zero;
                Sprite("Background", text);
                Label("Label", text);
            }
            Button("Button_Close", t);
            Transform novice = Node("Novice", t).transform;
            // The Novice node repeats the names Button_Text01 and Button_Text02 as real Buttons,
            // separate from the list entries above.
            Button("Button_Text01", novice);
            Button("Button_Text02", novice);

            Transform text2 = Screen<UIXiaoshuoText>("UI_XiaoshuoText", ui).transform;
            FullScreen("Sprite_Black", text2);
            // The page label is 560 wide, 720 high and uses font size 28. Label_effect under
            // effect is given the same values so the two layouts match.
            UILabel page = Label("Label_Text", text2);
            page.width = 560;
            page.height = 720;
            page.fontSize = 28;
            Label("Label_head", text2);
            Label("Label_foot", text2);
            Transform effect = Node("effect", text2).transform;
            UILabel turning = Label("Label_effect", effect);
            turning.width = 560;
            turning.height = 720;
            turning.fontSize = 28;
            Label("Label_head", effect);
            Label("Label_foot", effect);
            Button("Button_Next", text2);
            Button("Button_Close", text2);
            // Novice holds a button covering the whole screen. Novice2 holds a zero-size button of
            // the same name.
            FullScreen("Sprite_button", Node("Novice", text2).transform);
            Button("Sprite_button", Node("Novice2", text2).transform);
        }

        public static void CardScreens(Transform ui)
        {
            // The name UI_CradInfo is spelled this way and is kept as is.
            Transform info = Screen<UICardInfo>("UI_CradInfo", ui).transform;
            Label("TicketLable", info);
            Button("ButtonStart", info);
            Button("ButtonClose", info);
            Button("ButtonStartNovice", Node("NoviceUI", info).transform);

            UICradSecond second = Screen<UICradSecond>("UI_CradInfoSecond", ui);
            Transform t = second.transform;
            Label("Label_Jackpot", Sprite("Sprite_JiangChi", t).transform);
            GameObject phones = Node("AllLable", t);
            // This TweenPosition is added directly rather than through Tween, so it stays enabled.
            // Its duration is 6 seconds.
            phones.AddComponent<TweenPosition>().duration = 6f;
            for (int i = 1; i <= 5; i++)
            {
                UILabel phone = Label("Label_phone0" + i, phones.transform);
                // The labels are set by world position at y = -0.51 + 0.068·i, so i=1 gives -0.442
                // and i=5 gives -0.17. They join trans_phoneNum in order 01 to 05.
                phone.transform.position = new Vector3(0f, -0.51f + 0.068f * i, 0f);
                second.trans_phoneNum.Add(phone.transform);
            }
            Button("ButtonStartGame", t);
            Button("ButtonTurntable", t);
            Button("ButtonClose", t);
            Button("ButtonStartGameNovice", Node("NoviceUI", t).transform);
        }

        public static void TurntableScreen(Transform ui)
        {
            UI_Turntable wheel = Screen<UI_Turntable>("UI_Turntable", ui);
            Transform t = wheel.transform;
            // The wheel's twelve fields as the scene sets them: yuan won (x) at the wheel's angle (y).
            float[] yuan = { 0f, 1f, 2f, 5f, 0f, 1f, 3f, 10f, 0f, 2f, 1f, 5f };
            // cardInfo must already hold at least 12 entries, or the indexing throws. Field i sits
            // at angle 30·i, so i=7 gives (10, 210) and i=11 gives (5, 330).
            for (int i = 0; i < 12; i++)
                wheel.cardInfo[i] = new Vector2(yuan[i], 30f * i);
            Sprite("Sprite_Turntable", t);
            Label("Label_Count", t);
            Label("Label_cardCount", t);
            Node("slider", t).AddComponent<UISlider>();
            Sprite("Sprite_Label", t);
            Label("Label_Cost", t);
            // The start button gets an empty Label child, while Button_Mid and ButtonClose get
            // none.
            Button("ButtonStart", t, "");
            Button("Button_Mid", t);
            Button("ButtonClose", t);
        }
    }
}
