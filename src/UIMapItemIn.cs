/*
 * Shows a small info popup for a map item, with a name label and a state label. The close button
 * and the black mask both hide it through UIManager.
 */
using UnityEngine;

public class UIMapItemIn : UIScene {

    public UILabel Label_Name;
    public UILabel Label_State;

    UISceneWidget mClose_Button;  //关闭按钮
    UISceneWidget btn_blackMask;  //黑色遮罩

    protected override void Awake() {
        base.Start();

        mClose_Button = GetWidget("Button_Close");
        mClose_Button.OnMouseClick = ButtonClose;

        // Awake overwrites these public labels by name lookup, and UIMapItemIndex writes them
        // either through SetInfo or directly.
        Label_Name = Global.FindChild<UILabel>(transform, "Label_Name");
        Label_State = Global.FindChild<UILabel>(transform, "Label_State");

        btn_blackMask = GetWidget("Sprite_blackmask");
        btn_blackMask.OnMouseClick = ButtonClose;
    }

    void ButtonClose(UISceneWidget eventObj) {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_MapItemIn", false);
    }

    public void SetInfo(string name, string state)
    {
        Label_Name.text = name;
        Label_State.text = state;
    }

}
