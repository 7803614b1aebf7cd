/*
 * Implements the help and notice panel. Start finds both child panels and their close buttons and
 * hides both. Under the SDK flag it also fills the label with text fetched from the Android
 * activity. HelpOrNotice shows exactly one panel, and either close button hides both.
 */
using UnityEngine;

public class UIOption : UIScene
{
	GameObject go_help;
	GameObject go_notice;
	UISceneWidget btn_helpClose;
	UISceneWidget btn_noticeClose;
	/// <summary>
	/// Never looked up here, so it must be assigned in the inspector whenever Pay.instance.sdk is
	/// true.
	/// </summary>
	public UILabel bel;
    protected override void Start()
    {
        base.Start();

		go_help = Global.FindChild (transform, "UI_help");
		go_notice = Global.FindChild (transform, "UI_Notice");
		btn_helpClose = Global.FindChild<UISceneWidget> (go_help.transform, "Button_Close");
		if (btn_helpClose != null) {
			btn_helpClose.OnMouseClick = OnCloseClick;
		}
		btn_noticeClose = Global.FindChild<UISceneWidget> (go_notice.transform, "Button_Close");
		if (btn_noticeClose != null) {
			btn_noticeClose.OnMouseClick = OnCloseClick;
		}
		go_help.SetActive (false);
		go_notice.SetActive (false);
		if (Pay.instance.sdk) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			bel.text = jo.Call<string> ("disclaimer");
		}
    }

	/// <summary>
	/// One handler serves both close buttons, since hiding both panels covers either case.
	/// </summary>
	void OnCloseClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		go_help.SetActive (false);
		go_notice.SetActive (false);
	}

	/// <summary>
	/// UIMode calls this after SetVisible(true). True shows help and hides notice; false does the
	/// reverse.
	/// </summary>
	public void HelpOrNotice(bool isHelp){
		go_help.SetActive (isHelp);
		go_notice.SetActive (!isHelp);
	}
}
