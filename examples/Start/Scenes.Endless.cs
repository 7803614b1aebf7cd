// The screens of the endless and card runs that live in the run's UIInGame scene (the endless score UI_Endless, the
// card total UI_CardMode, the turntable UI_Turntable and the UI_CheckBuy that upgrades show when short), and the
// level-piece preload of the main menu's LoadAssetsBundle: its bundle lists, the placeholder pieces the bundles'
// stand-in hands over, and the LoadingAssets bar. Art is blank.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // For UIInGame, before its GameInfo, so that the screens are hidden and registered with the others.
    public static void EndlessScreens(Transform ui)
    {
        Transform endless = Widgets.Screen<UIEndless>("UI_Endless", ui).transform;
        foreach (string label in new[] { "Label_socre", "Label_coin", "Label_coinAdd" })
            Widgets.Label(label, endless);
        foreach (string button in new[] { "Button_again", "Button_levelup", "Button_close" })
            Widgets.Button(button, endless);

        Transform card = Widgets.Screen<UICardModeEnd>("UI_CardMode", ui).transform;
        Widgets.Label("Label_TitlecardCounts", card);
        Widgets.Label("Label_cardCount", card);
        Widgets.Node("slider", card).AddComponent<UISlider>();
        Widgets.Button("Button_Prize", card);

        Widgets.TurntableScreen(ui);
        Widgets.Label("Label", Widgets.Screen<UIScene>("UI_CheckBuy", ui).transform, "");
    }

    // For UIGameEnter: asset loading on, one bundle per blank level piece and per model, and the bar that shows the preload.
    public static void LevelPieceBundles(LoadAssetsBundle preload)
    {
        RegisterRunAssets(); // the groups that the preload files the pieces into
        List<string> names = new List<string>();
        foreach (LevelComponent piece in LevelPieces())
        {
            names.Add(piece.name);
            WWW.Serve(piece.name, piece.gameObject);
        }
        Set(preload, "isLoadAssets", true);
        Set(preload, "levelComponentList", names);
        // With asset loading on, the character, pet and horse models come from bundles too, one per actor ("2" + id).
        List<string> bundles = new List<string>();
        foreach (GameObject model in ActorModels())
        {
            bundles.Add(model.name);
            WWW.Serve(model.name, model);
        }
        Set(preload, "playerAssetsList", bundles);

        GameObject bar = Make("LoadingAssets");
        bar.AddComponent<LoadingAssets>();
        Widgets.Node("Slider", bar.transform).AddComponent<UISlider>();
        Widgets.Label("Label", bar.transform);
    }
}
