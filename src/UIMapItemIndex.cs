/*
 * Shows a collection index of sixteen map-text buttons, colouring each white when unlocked and
 * grey otherwise. It also sets a fill bar and percentage from the count of unlocked buttons.
 * Clicking a button opens UIMapItemIn with the stage it comes from and its open or closed state.
 * ShowEnabel fills the button array itself if Start has not yet run.
 */
using UnityEngine;

public class UIMapItemIndex : UIScene
{
    protected override void Start()
    {
        base.Start();

        pro = Global.FindChild<UISprite>(transform, "Foreground");

        // Buttons are found by two-digit name, "Button_Text01" through "Button_Text16".
        for (int i = 1; i <= texts.Length; ++i) {
            texts[i - 1] = GetWidget("Button_Text" + i.ToString("D2"));
        }

        mClose_Button = GetWidget("Button_Close");
        mClose_Button.OnMouseClick = ButtonClose;

        mClose_Text = GetWidget("Button_Text");
        mClose_Text.OnMouseClick = ButtonText;

        mLabel_Per = Global.FindChild<UILabel>(transform, "Label_Per");
    }

    public void ShowEnabel() {
        // ShowEnabel can be called before Start, so the widgets are looked up here when the array
        // is still empty.
        if (texts[0] == null) {
            for (int i = 1; i <= texts.Length; ++i) {
                texts[i - 1] = GetWidget("Button_Text" + i.ToString("D2"));
            }

            pro = Global.FindChild<UISprite>(transform, "Foreground");
        }

        mapCount = 0;

        for (int i = 1; i <= texts.Length; ++i)
        {
            // Button i counts as unlocked when the map list holds "801" plus its two-digit index,
            // so i = 3 checks 80103.
            if (Account.instance.getMapList().Contains(int.Parse("801" + i.ToString("D2"))))
            {
                mapCount++;
                Global.FindChild<UISprite>(texts[i - 1].transform, "Background").color = Color.white;
                texts[i - 1].OnMouseClick = OnTextOpenClick;
            }
            else
            {
                Global.FindChild<UISprite>(texts[i - 1].transform, "Background").color = hideColor;
                texts[i - 1].OnMouseClick = OnTextCloseClick;
            }

            Global.FindChild<UILabel>(texts[i - 1].transform, "Label").text = i.ToString("D2");
        }

        // Example: 5 of 16 unlocked gives a fill of 0.3125 and the label "31%", since the value is
        // truncated, not rounded.
        pro.fillAmount = (float)mapCount / texts.Length;

        mLabel_Per = Global.FindChild<UILabel>(transform, "Label_Per");
        mLabel_Per.text = ((int)(pro.fillAmount * 100)).ToString() + "%";
    }

    UISprite pro;
    int mapCount;

    UISceneWidget mClose_Button;  //关闭按钮
    UISceneWidget mClose_Text;  //老文按钮
    UILabel mLabel_Per;

    private UISceneWidget[] texts = new UISceneWidget[16];  //存放文案按钮
    private Color hideColor = new Color(0.3f, 0.3f, 0.3f);


    void ButtonClose(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_MapItemIndex", false);
    }

    void ButtonText(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_XiaoshuoIndex", true);

        MonoSingleton<UIManager>.Instance.GetUI<UIXiaoshuoIndex>("UI_XiaoshuoIndex").OpenText();
    }

    void OnTextOpenClick(UISceneWidget eventObj)
    {
        MonoSingleton<UIManager>.Instance.SetVisible("UI_MapItemIn", true);
        // The stage number comes from the button name's last two digits halved and rounded up:
        // "Button_Text07" gives 7 / 2 = 3.5, then 4.
        MonoSingleton<UIManager>.Instance.GetUI<UIMapItemIn>("UI_MapItemIn").SetInfo(
            "出处：第" + (Mathf.Ceil(float.Parse(eventObj.gameObject.name.Substring(eventObj.gameObject.name.Length - 2, 2))/2)).ToString() +"关",
            "状态：已开启");
    }

    void OnTextCloseClick(UISceneWidget eventObj)
    {
        MonoSingleton<UIManager>.Instance.SetVisible("UI_MapItemIn", true);
        // Same stage calculation as the open case, but the labels are written directly rather than
        // through SetInfo.
        MonoSingleton<UIManager>.Instance.GetUI<UIMapItemIn>("UI_MapItemIn").Label_Name.text = "出处：第" + (Mathf.Ceil(float.Parse(eventObj.gameObject.name.Substring(eventObj.gameObject.name.Length - 2, 2))/2)).ToString()+"关";
        MonoSingleton<UIManager>.Instance.GetUI<UIMapItemIn>("UI_MapItemIn").Label_State.text = "状态：未开启";
    }

}
