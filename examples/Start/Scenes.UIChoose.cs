// The character book (UIChoose): the book with its tabs, page buttons and two pages, the book's managers (ActorManager
// keeps which actor the book shows while the scene lasts), and the
// UIChooseMain panel with its arrows, start buttons, coin/gem bar, first-time overlay, store, tips and dialog, and the
// time-gift screen that GiftBagControl looks for under the UI root.
using UnityEngine;

public static partial class Scenes
{
    static void BuildUIChoose()
    {
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";

        // The panel first: its Start fills the coin labels that the pages' Show refreshes.
        Transform root = Widgets.Root("UI Root");
        UIChooseMain main = Widgets.Screen<UIChooseMain>("UIChooseMain", root);
        Transform ui = main.transform;
        BookButton("Button_Left", ui);
        BookButton("Button_Right", ui);
        BookButton("Button_Start", ui);
        BookButton("Button_RoateModel", ui);
        GameObject startPet = BookButton("Button_StartPet", ui);
        startPet.AddComponent<BoxCollider>().size = Vector3.zero;   // laid out nowhere, as the start's buttons (Widgets.Button)
        startPet.AddComponent<ButtonStartPet>();
        startPet.AddComponent<ButtonChooseCollider>();

        GameObject bar = Make("UI_Main", ui);
        BookLabel("Label_Coin", BookButton("Sprite_CoinBG", bar.transform).transform);
        BookLabel("Label_Diamond", BookButton("Sprite_DiamondBG", bar.transform).transform);
        BookButton("ButtonClose", bar.transform);

        GameObject novice = Make("NoviceUI", ui);
        BookSprite("Sprite_Left", novice.transform);
        BookSprite("Sprite_Right", novice.transform);
        BookButton("Button_Ground", novice.transform);
        BookLabel("UI_Novice_Label", BookSprite("Sprite_NoviceTip", novice.transform).transform);
        BookSprite("Sprite_LevelUp", novice.transform);
        BookSprite("Sprite_Pet", novice.transform);
        BookSprite("Sprite_Horse", novice.transform);

        // The store: its items wake before the store fills them.
        GameObject store = Make("UI_Store", ui);
        BookButton("ButtonClose", store.transform);
        for (int i = 1; i <= 5; i++)
        {
            GameObject item = BookButton("Itme0" + i, store.transform);
            BookSprite("extand", item.transform);
            BookLabel("Label_extend", item.transform);
            BookLabel("Label_price01", item.transform);
            BookLabel("Label_itemCount01", item.transform);
            BookLabel("Label_itemtype", item.transform);
            item.AddComponent<UIItemSingle>();
        }
        store.AddComponent<UIStore>();

        UI_tips tips = Widgets.TipsScreen(ui);
        Widgets.MakeSureScreen(ui);
        bar.AddComponent<UIMain>();
        Widgets.TimeGiftScreen(root);

        // The book: tagged Chase, it turns its pages with the "next" and "back" clips; its colliders are the tabs
        // and the page buttons.
        GameObject book = Make("Book");
        book.tag = "Chase";
        book.AddComponent<Animation>();
        book.AddComponent<BookColliderEvent>();
        GameObject juese = BookTab("Juese", book.transform);
        GameObject chongwu = BookTab("Chongwu", book.transform);
        GameObject zuoqi = BookTab("Zuoqi", book.transform);
        Make("ActorManager").AddComponent<ActorManager>();
        BookEventManager events = Make("BookEventManager").AddComponent<BookEventManager>();
        BookCall("ButtonBuyCoin", book.transform, events, "OnButtonBuyClick");
        BookCall("ButtonBuyDiamond", book.transform, events, "OnButtonBuyClick");
        BookCall("ButtonBuyPetCoin", book.transform, events, "OnButtonBuyClick");
        BookCall("ButtonBuyPetDiamond", book.transform, events, "OnButtonBuyClick");
        BookCall("ButtonLevelUp", book.transform, events, "OnButtonLevelUpClick");
        BookCall("ButtonLevelUpFull", book.transform, events, "OnbuttonLevelUpFull");
        BookCall("ButtonMaoxian", book.transform, events, "OnAdvantureClick");
        GameObject shadow2 = Make("shadow2", book.transform);
        BookPage pageA = BookPageOf("PageA", book.transform);
        BookPage pageB = BookPageOf("PageB", book.transform);

        Set(events, "Juese", juese);
        Set(events, "Chongwu", chongwu);
        Set(events, "Zuoqi", zuoqi);
        Set(events, "shadow2", shadow2);

        GameObject adventure = Gifts.AdventureScreens(root);
        PageProcessor pages = Make("PageProcessor").AddComponent<PageProcessor>();
        Set(pages, "pageA", pageA);
        Set(pages, "pageB", pageB);
        Set(pages, "uiTips", tips);
        Set(pages, "go_ui_advanture", adventure);
    }

    // One page of the book: the shown model, its labels and sprites, the dots, the pet/horse summon button and the
    // two tips of the other kinds.
    static BookPage BookPageOf(string name, Transform book)
    {
        GameObject page = Make(name, book);
        Transform p = page.transform;
        GameObject player = Make("Player", p);
        foreach (string label in new[] { "Sprite_Name", "Label_Info", "Label_Gread", "Label_Skill0", "Label_Skill1", "Label_Skill2", "Label_Skill3",
            "Label_Cost", "Label_Cost_PetRide", "Label_chips" })
            BookLabel(label, p);
        foreach (string sprite in new[] { "Sprite_Null", "Sprite_Skill0", "Sprite_Skill1", "Sprite_Skill2", "Sprite_Skill3",
            "Sprite_Health1", "Sprite_Health2", "Sprite_Health3", "Sprite_Health4", "Sprite_Health5",
            "Sprite_LevelUp", "Sprite_LevelUpFull", "Sprite_LevelMax", "Sprite_Buy_Coin", "Sprite_Buy_Diamond",
            "Sprite_Buy_Coin_PetRide", "Sprite_Buy_Diamond_PetRide", "Sprite_Damaoxian", "Sprite_PersonPetChoose", "Sprite_PersonHorseChoose" })
            BookSprite(sprite, p);
        // The level-up costs are written on their buttons.
        BookLabel("Label_LevelUp", p.Find("Sprite_LevelUp"));
        BookLabel("Label_Cost_LevelUpFull", p.Find("Sprite_LevelUpFull"));
        GameObject dots = Make("Ui_Dot", p);
        dots.AddComponent<UIGrid>();
        for (int i = 0; i < 6; i++)
            BookSprite("Sprite_Dot" + i, dots.transform);
        dots.AddComponent<UI_Dot>();
        UISprite petButton = BookSprite("Button_Pet", p);
        BookLabel("Label", petButton.transform);
        PetChoose choose = petButton.gameObject.AddComponent<PetChoose>();
        Set(choose, "m_Sprite", petButton);
        UISprite[] tipSprites = { BookSprite("Sprite_Tip0", p), BookSprite("Sprite_Tip1", p) };
        UILabel[] tipLabels = { BookLabel("Label_Tip0", tipSprites[0].transform), BookLabel("Label_Tip1", tipSprites[1].transform) };
        BookPage bookPage = page.AddComponent<BookPage>();
        Set(bookPage, "Player", player);
        Set(bookPage, "spr_tips", tipSprites);
        Set(bookPage, "lab_tips", tipLabels);
        return bookPage;
    }

    static GameObject BookTab(string name, Transform parent)
    {
        GameObject tab = Make(name, parent);
        tab.AddComponent<MeshRenderer>();
        tab.AddComponent<BoxCollider>();
        return tab;
    }

    // A button on the book: a collider whose NGUI button calls the book's method (its onClick list, as set in the scene).
    static void BookCall(string name, Transform book, MonoBehaviour target, string method)
    {
        GameObject button = Make(name, book);
        button.AddComponent<BoxCollider>();
        button.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
    }

    static GameObject BookButton(string name, Transform parent)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<UISprite>().spriteName = "";
        button.AddComponent<UISceneWidget>();
        return button;
    }

    static UISprite BookSprite(string name, Transform parent)
    {
        UISprite sprite = Make(name, parent).AddComponent<UISprite>();
        sprite.spriteName = "";
        return sprite;
    }

    static UILabel BookLabel(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<UILabel>();
    }
}
