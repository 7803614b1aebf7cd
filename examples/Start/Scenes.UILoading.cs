// The loading scene, UILoading: GameInfo (which shows the loading screens), the loading screen UI_Loading with its
// progress bar, Enter button and tip, the mission briefing UI_LoadingInfo, the cloud transition (UIClody) and
// LoadingIt, which loads the run's scenes and clears this UI when the player enters.
using UnityEngine;

public static partial class Scenes
{
    static void BuildUILoading()
    {
        Make("GameInfo").AddComponent<GameInfo>();

        Transform ui = Widgets.Root("UI Root");
        Transform loading = Widgets.Screen<LoadingScenes>("UI_Loading", ui).transform;
        Widgets.Sprite("Background", loading);
        UIProgressBar bar = Widgets.Node("ProgressBar", loading).AddComponent<UIProgressBar>();
        bar.value = 0f;
        Widgets.Sprite("Foreground", bar.transform);
        Widgets.Label("Label_Info", loading);
        Widgets.Button("Button_Enter", loading);
        Widgets.Label("Label_PointAnyWhere", loading, "点击任意处进入游戏");

        Transform info = Widgets.Screen<UILoadingInfo>("UI_LoadingInfo", ui).transform;
        UILabel text = Widgets.Label("Label", info);
        TweenAlpha fade = Widgets.Tween<TweenAlpha>(text.gameObject);
        fade.from = 0f;
        fade.to = 1f;

        Transform clouds = Widgets.Node("UIClody", ui).AddComponent<UIClody>().transform;
        for (int i = 1; i <= 2; i++)
        {
            UITexture cloud = Widgets.Node("Cloud0" + i, clouds).AddComponent<UITexture>();
            TweenPosition move = Widgets.Tween<TweenPosition>(cloud.gameObject);
            move.from = new Vector3(-43f, 58f, 0f);
            move.to = move.from;
        }

        LoadingIt load = Make("LoadingIt").AddComponent<LoadingIt>();
        load.Root = ui.parent.gameObject;
        load.pro = bar;
        ui.parent.position = new Vector3(0f, -10000f, 0f); // clear of the run's world boxes, which load under it (last: children keep their world place)
    }
}
