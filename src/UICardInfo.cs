/*
 * Runs the card-mode info popup, showing the account's ticket count, which is refreshed every
 * frame. On first use it also shows a novice hint. The start buttons close this popup and open
 * "UI_CradInfoSecond", logging an analytics event.
 */
using UnityEngine;

public class UICardInfo : UIScene {

    UISceneWidget btn_close;
    UISceneWidget btn_start;

    UILabel lab_ticketCount;

    GameObject obj_Novice;
    UISceneWidget button_novice_start;

    protected override void Start() {

        btn_close = Global.FindChild<UISceneWidget>(transform, "ButtonClose");
        btn_start = Global.FindChild<UISceneWidget>(transform, "ButtonStart");

        lab_ticketCount = Global.FindChild<UILabel>(transform, "TicketLable");
        lab_ticketCount.text = Account.instance.GetCardTime().ToString();

        btn_close.OnMouseClick = OnCloseClick;
        btn_start.OnMouseClick = OnStartClick;

        obj_Novice = Global.FindChild(transform, "NoviceUI");
        if (obj_Novice != null) {
            button_novice_start = Global.FindChild<UISceneWidget>(transform, "ButtonStartNovice");
            if (button_novice_start != null) {
                button_novice_start.OnMouseClick = OnStartClick;
            }
            // The novice layer is hidden by default and shown only while the "onecard" preference
            // is still 0; UICradSecond sets it to 1 once a card game starts.
            obj_Novice.SetActive(false);
        }
        if (obj_Novice != null && PlayerPrefs.GetInt("onecard", 0) == 0) {
            obj_Novice.SetActive(true);
        }
    }

    void Update() {
        if (lab_ticketCount != null) {
            lab_ticketCount.text = Account.instance.GetCardTime().ToString();
        }
    }

    void OnCloseClick(UISceneWidget en) {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        SetVisible(false);
    }

    void OnStartClick(UISceneWidget en) {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        SetVisible(false);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_CradInfoSecond", true);

        Umeng.Analytics.Event("1114");
    }

}
