/*
 * Drives the main menu. Start finds each button under this transform and binds its handler,
 * decides whether the more-game button shows, sets the sound icon, and then picks at most one
 * novice-guide step from PlayerPrefs flags and account progress. Most handlers play the click
 * sound and show another panel by name through the UIManager singleton. The mission and infinite
 * buttons instead set the game mode and start an async scene load. The guide is a small state
 * machine: its current step is read from which guide child is active, and clicks on the ground
 * button advance it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMode : UIScene
{
	private UISceneWidget mButton_Infinite;
	private UISceneWidget mButton_Mission;
	private UISceneWidget mButton_Activities;
	private UISceneWidget mButton_CardMode;
	private UISceneWidget mButton_MapItem;
	private UISceneWidget mButton_Xiaoshuo;
	private UISceneWidget btn_vip;
	private UISceneWidget btn_gift;
	private UISceneWidget button_option;
	private UISceneWidget btn_help;
	private UISceneWidget btn_notice;
	private UISceneWidget btn_voice;
	private UISceneWidget btn_exit;
	private UISceneWidget btn_moreGame;
	private UISprite spr_voice;
	/// <summary>
	/// Submenu that the option button toggles; it is hidden in Start.
	/// </summary>
	private GameObject go_optionseconds;
	private UIOption uioption;
	/// <summary>
	/// Root of the guide overlay. The guide sprites, the label and the ground button are all looked
	/// up under it, so hiding it hides the whole guide.
	/// </summary>
	private GameObject obj_NoviceUI;
	private UISprite spr_gift;
	private UISprite spr_VIP;
	private UISprite spr_card;
	private GameObject spr_mission;
	private GameObject spr_infinite;
	private GameObject spr_xiaoshuo;
	private UILabel lab_lable;
	private UISceneWidget mButton_Ground;
	private UISprite spr_finger;
	private UISprite spr_arrow;
	private UISceneWidget button_novice_mission;
	private UISceneWidget but_sign;
	/// <summary>
	/// Tip shown on the card mode button while that mode is locked; it fades out through its
	/// tweens.
	/// </summary>
	private UILabel label_card_tip;
	private UI_MakeSure ui_MakeSure;
	/// <summary>
	/// Shared by both load coroutines. It holds the operation most recently started, which is the
	/// one they poll.
	/// </summary>
	private AsyncOperation async;

	/// <summary>
	/// Only ever hides buttons and never shows them again. The gift button hides when the account
	/// owns gift bag 12 or 11. The sign button hides when the account has signed and the last sign
	/// date is today. State is read fresh on each call.
	/// </summary>
	public void refreshUI()
	{
		if (btn_gift != null)
		{
			if (Account.instance.getOwnerGiftbag(12) || Account.instance.getOwnerGiftbag(11))
			{
				btn_gift.gameObject.SetActive(false);
			}
		}
		if (but_sign != null)
		{
			if (Account.instance.getIsSign())
			{
				// Only the date parts are compared. So a sign at 23:59 yesterday still leaves the
				// button visible today.
				if (Account.instance.getLastSignDateTime().Date == System.DateTime.Now.Date)
				{
					but_sign.gameObject.SetActive(false);
				}	
			}
		}
	}

    protected override void Start()
    {
        base.Start();

		ui_MakeSure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");

		mButton_Infinite = GetWidget("Button_Infinite");
        if (mButton_Infinite != null)
        {
            mButton_Infinite.OnMouseClick = ButtonInfiniteOnClick;
        }

		mButton_Mission = GetWidget("Button_Mission");
		if (mButton_Mission != null) {
			mButton_Mission.OnMouseClick = ButtonMissionOnClick;
		}

		mButton_Activities = GetWidget("Button_Activities");
		if (mButton_Activities != null) {
			mButton_Activities.OnMouseClick = ButtonActivitiesOnClick;
		}

		mButton_MapItem = GetWidget("Button_MapItem");
		mButton_Xiaoshuo = GetWidget("Button_Xiaoshuo");
		// The card mode button is required: its handler is set below with no null check, and its
		// Label child is looked up from it directly.
		mButton_CardMode = Global.FindChild<UISceneWidget>(transform,"Button_CardMode");
		label_card_tip = Global.FindChild<UILabel>(mButton_CardMode.transform, "Label");
		if (label_card_tip != null) {
			// The tip starts hidden; OnCardModeClick shows it only while the mode is locked.
			label_card_tip.gameObject.SetActive (false);
		}
		mButton_CardMode.OnMouseClick = OnCardModeClick;

		if (mButton_MapItem != null) {
			mButton_MapItem.OnMouseClick = MapItemOnClick;
		}
		if (mButton_Xiaoshuo != null) {
			mButton_Xiaoshuo.OnMouseClick = XiaoshuoOnClick;
		}
		btn_vip = GetWidget ("Button_VIP");
		if (btn_vip != null) {
			btn_vip.OnMouseClick = OnVipClick;
		}
		btn_gift = GetWidget ("Button_Gift");
		if (btn_gift != null) {
			btn_gift.OnMouseClick = OnGiftClick;
		}
		button_option = Global.FindChild<UISceneWidget> (transform, "Button_Option");
		if (button_option != null) {
			button_option.OnMouseClick = OnOptionClick;
		}
		but_sign = Global.FindChild<UISceneWidget>(transform, "Button_Sign");
		if (but_sign != null){
			but_sign.OnMouseClick = OnSignClick;
		}

		// OptionSeconds is required too, because it is hidden without a null check.
		go_optionseconds = Global.FindChild (transform, "OptionSeconds");
		go_optionseconds.SetActive (false);
		btn_help = Global.FindChild<UISceneWidget> (transform, "Button_help");
		if (btn_help != null) {
			btn_help.OnMouseClick = OnHelpClick;
		}

		btn_notice = Global.FindChild<UISceneWidget> (transform, "Button_Notice");
		if (btn_notice != null) {
			btn_notice.OnMouseClick = OnNoticeClick;
		}

		btn_voice = Global.FindChild<UISceneWidget> (transform, "Button_Voice");
		if (btn_voice != null) {
			btn_voice.OnMouseClick = OnVoiceClick;
		}

		btn_exit = Global.FindChild<UISceneWidget> (transform, "Button_Exit");
		if (btn_exit != null) {
			btn_exit.OnMouseClick = OnExitClick;
		}

		btn_moreGame = Global.FindChild<UISceneWidget>(transform, "Button_MoreGame");
		if (btn_moreGame != null) {
			btn_moreGame.OnMouseClick = moreGame;
		}
		// The more-game button shows only when the SDK flag is on and the Android activity's
		// moreGameButtonVisibel returns true; otherwise it is hidden. The button must exist here
		// because no null check guards it.
		if (Pay.instance.sdk) {
			// AndroidJavaClass reaches the Java UnityPlayer class, and its static currentActivity
			// field is the running Android activity.
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			if (jo.Call<bool> ("moreGameButtonVisibel")) {
				btn_moreGame.gameObject.SetActive (true);
			} else {
				btn_moreGame.gameObject.SetActive (false);
			}
		} else {
			btn_moreGame.gameObject.SetActive (false);
		}

		uioption = MonoSingleton<UIManager>.Instance.GetUI<UIOption> ("UI_Option");
		spr_voice = Global.FindChild<UISprite>(transform, "Sprite_Voice");
		// The icon reflects the music setting only, which is the same value OnVoiceClick uses to
		// pick the icon.
		spr_voice.spriteName = AudioManager.instance.GetMusic () ? "Ui_Btn_Sound_Open" : "Ui_Btn_Sound_Close";
		//新手引导
		obj_NoviceUI = Global.FindChild (transform, "NoviceUI");
		if (obj_NoviceUI != null) {
			spr_gift = Global.FindChild<UISprite> (obj_NoviceUI.transform, "Gift");
			spr_VIP = Global.FindChild<UISprite> (obj_NoviceUI.transform, "VIP");
			spr_card = Global.FindChild<UISprite>(obj_NoviceUI.transform, "Card");
			spr_mission = Global.FindChild (obj_NoviceUI.transform, "Mission");
			spr_infinite = Global.FindChild (obj_NoviceUI.transform, "Infinite");
			spr_xiaoshuo = Global.FindChild (obj_NoviceUI.transform, "XiaoShuo");
			lab_lable = Global.FindChild<UILabel> (obj_NoviceUI.transform, "Label_novice");
			spr_finger = Global.FindChild<UISprite> (obj_NoviceUI.transform, "Sprite_Finger");
			spr_arrow = Global.FindChild<UISprite> (obj_NoviceUI.transform, "Sprite_Mission_Arrow");
			button_novice_mission = Global.FindChild<UISceneWidget> (obj_NoviceUI.transform, "Mission");

			if (button_novice_mission != null) {
				button_novice_mission.OnMouseClick = ButtonMissionOnClick;
				button_novice_mission.GetComponent<BoxCollider> ().enabled = false;
			}
			if (spr_finger != null) {
				spr_finger.gameObject.SetActive (false);
			}
			if (spr_arrow != null) {
				spr_arrow.gameObject.SetActive (false);
			}
			if (lab_lable != null) {
				lab_lable.gameObject.SetActive (false);
			}
			mButton_Ground = Global.FindChild<UISceneWidget> (obj_NoviceUI.transform, "Button_Ground");
			if (mButton_Ground != null) {
				mButton_Ground.OnMouseClick = OnButtonGroundClick;
				mButton_Ground.gameObject.SetActive (false);
			}


			// The whole overlay starts hidden; at most one branch below reopens it for a single
			// guide step.
			obj_NoviceUI.SetActive (false);
		}

		// The branches are tested in order. First comes the VIP step while oneUInovice is 0. Next
		// comes the novel step when kanxiaoshuo is 0 and oneMission is 1. Last comes the card step
		// when onecard is 0, mission 1 has a star and card time is above 0. Example: with
		// oneUInovice 1, kanxiaoshuo 0, oneMission 0, onecard 0, two stars and card time 3, the
		// first two branches fail and the card step shows.
		if (PlayerPrefs.GetInt ("oneUInovice", 0) == 0) {
			obj_NoviceUI.SetActive (true);
			if (spr_VIP != null) {
				spr_VIP.gameObject.SetActive (true);
			}
			if (spr_card != null) {
				spr_card.gameObject.SetActive (false);
			}
			if (spr_gift != null) {
				spr_gift.gameObject.SetActive (false);
			}
			if (spr_mission != null) {
				spr_mission.gameObject.SetActive (false);
			}
			if (spr_infinite != null) {
				spr_infinite.gameObject.SetActive (false);
			}
			if (lab_lable != null) {
				lab_lable.gameObject.SetActive (true);
				// Each step sets its own label text, pins the label pivot to the left and logs its
				// own Umeng event id.
				lab_lable.text = "嗨，欢迎来到鬼吹灯的世界\nvip功能福利多多，每天既能够领取道具，还能享有诸多特权";
				lab_lable.pivot = UIWidget.Pivot.Left;
				Umeng.Analytics.Event ("1101");
			}
			if (spr_xiaoshuo != null) {
				spr_xiaoshuo.gameObject.SetActive (false);
			}
			if (mButton_Ground != null) {
				mButton_Ground.gameObject.SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("kanxiaoshuo", 0) == 0 && PlayerPrefs.GetInt ("oneMission", 0) == 1) {
			obj_NoviceUI.SetActive (true);
			if (spr_xiaoshuo != null) {
				spr_xiaoshuo.gameObject.SetActive (true);
			}
			if (spr_VIP != null) {
				spr_VIP.gameObject.SetActive (false);
			}
			if (spr_card != null) {
				spr_card.gameObject.SetActive (false);
			}
			if (spr_gift != null) {
				spr_gift.gameObject.SetActive (false);
			}
			if (spr_mission != null) {
				spr_mission.gameObject.SetActive (false);
			}
			if (spr_infinite != null) {
				spr_infinite.gameObject.SetActive (false);
			}
			if (lab_lable != null) {
				lab_lable.gameObject.SetActive (true);
				lab_lable.text = "游戏中收集到的16字风水秘术残片，可以用来兑换天下霸唱最新小说章节";
				lab_lable.pivot = UIWidget.Pivot.Left;
				Umeng.Analytics.Event ("1301");
			}
			if (mButton_Ground != null) {
				mButton_Ground.gameObject.SetActive (true);
			}
		}else if(PlayerPrefs.GetInt("onecard",0) == 0 && Account.instance.getMissionStar(1) > 0 && Account.instance.GetCardTime() > 0) {
			obj_NoviceUI.SetActive (true);
			if (spr_card != null) {
				spr_card.gameObject.SetActive (true);
			}
			if (spr_VIP != null) {
				spr_VIP.gameObject.SetActive (false);
			}
			if (spr_gift != null) {
				spr_gift.gameObject.SetActive (false);
			}
			if (spr_mission != null) {
				spr_mission.gameObject.SetActive (false);
			}
			if (spr_infinite != null) {
				spr_infinite.gameObject.SetActive (false);
			}
			if (lab_lable != null) {
				lab_lable.gameObject.SetActive (true);
				lab_lable.text = "特殊关卡完成后会获得充值卡玩法入场券，使用入场券即可进入话费收集赛";
				lab_lable.pivot = UIWidget.Pivot.Left;
				Umeng.Analytics.Event ("1113");
			}
			if (mButton_Ground != null) {
				mButton_Ground.gameObject.SetActive (true);
			}
			if (spr_xiaoshuo != null) {
				spr_xiaoshuo.gameObject.SetActive (false);
			}
		}
		// Runs last, after btn_gift and but_sign have been found, so it has the buttons to hide.
		refreshUI ();
	}

	//退出游戏
	private void OnExitClick(UISceneWidget eventObj){
		// With the SDK flag on, the activity's exitVisibel decides the path: true hands exit to
		// Pay.instance.ExitGame, and false falls back to the same confirm dialog used when the
		// flag is off.
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		if (Pay.instance.sdk) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			if (jo.Call<bool> ("exitVisibel")) {
				Pay.instance.ExitGame ();
			} else {
				UI_MakeSure ui = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure> ("UI_MakeSure");
				if (ui != null) {
					ui.SetVisible (true);
					ui.Set ("是否确认离开游戏", "确认", "取消", null);
					ui.cacelCallBack = () => {
						Application.Quit();
						MonoBehaviour.print("1");
					};
				}
			}
		} else {
			UI_MakeSure ui = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure> ("UI_MakeSure");
			if (ui != null) {
				ui.SetVisible (true);
				ui.Set ("是否确认离开游戏", "确认", "取消", null);
				ui.cacelCallBack = () => {
					Application.Quit();
					MonoBehaviour.print("1");
				};
			}
		}
	}
	/// <summary>
	/// Only reachable when Start left the more-game button visible; the work is delegated to Pay.
	/// </summary>
	private void moreGame(UISceneWidget eventObj){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		Pay.instance.MoreGame ();
	}
	//签到
	private void OnSignClick(UISceneWidget obj){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.GetUI<Sign> ("UI_SignIn").SetVisible(true);
	}
	//新手引导
	private void OnButtonGroundClick(UISceneWidget obj){
		// Advances the guide one step per click. The step is read from the active sprite, tested
		// in the order VIP, card, infinite, novel. VIP moves to card. Card opens the card info
		// panel if mission 0 has a star, and otherwise moves to infinite. Infinite moves to
		// mission. Novel closes the overlay and opens the novel index. At the mission step this
		// does nothing; the mission widget, whose collider is now enabled, moves on by starting a
		// game. The guide fields are used without null checks.
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		if (spr_VIP.gameObject.activeSelf) {
			spr_VIP.gameObject.SetActive (false);
			spr_card.gameObject.SetActive (true);
			lab_lable.gameObject.SetActive (true);
			lab_lable.text = "百万话费等你拿，只需要获得入场券就可以进行挑战了";
			lab_lable.pivot = UIWidget.Pivot.Left;
			Umeng.Analytics.Event ("1102");
		} else if (spr_card.gameObject.activeSelf) {
			if (Account.instance.getMissionStar (0) > 0) {
				lab_lable.gameObject.SetActive (false);
				spr_card.gameObject.SetActive (false);
				AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
				MonoSingleton<UIManager>.Instance.SetVisible ("UI_CradInfo", true);
			} else {
				spr_card.gameObject.SetActive (false);
				spr_infinite.gameObject.SetActive (true);
				lab_lable.gameObject.SetActive (true);
				lab_lable.text = "通过无尽酷跑模式，你可以和其他跑者一较高下";
				lab_lable.pivot = UIWidget.Pivot.Left;
				Umeng.Analytics.Event ("1103");
			}
		} else if (spr_infinite.gameObject.activeSelf) {
			spr_infinite.gameObject.SetActive (false);
			spr_mission.gameObject.SetActive (true);
			// The arrow is shown and then swapped for the finger if the finger is not active yet.
			// On the first visit the finger shows, the arrow ends hidden and the guide mission
			// collider becomes clickable.
			spr_arrow.gameObject.SetActive (true);
			if (!spr_finger.gameObject.activeSelf) {
				spr_arrow.gameObject.SetActive (false);
				spr_finger.gameObject.SetActive (true);
				button_novice_mission.GetComponent<BoxCollider> ().enabled = true;
			}
			lab_lable.gameObject.SetActive (true);
			lab_lable.text = "进入游戏后就可以挑战关卡";
			lab_lable.pivot = UIWidget.Pivot.Center;
			Umeng.Analytics.Event ("1104");
		} else if (spr_xiaoshuo.gameObject.activeSelf) {
			// Same steps as XiaoshuoOnClick, taken after hiding the guide overlay.
			obj_NoviceUI.SetActive (false);
			AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
			AudioManager.instance.CloseMusic (false);
			MonoSingleton<UIManager>.Instance.SetVisible ("UI_XiaoshuoIndex", true);
			MonoSingleton<UIManager>.Instance.GetUI<UIXiaoshuoIndex> ("UI_XiaoshuoIndex").OpenText ();
		}
	}

	private void XiaoshuoOnClick(UISceneWidget eventObj){
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible ("UI_XiaoshuoIndex", true);
		AudioManager.instance.CloseMusic (false);
		MonoSingleton<UIManager>.Instance.GetUI<UIXiaoshuoIndex> ("UI_XiaoshuoIndex").OpenText ();
	}

	private void MapItemOnClick(UISceneWidget eventObj){
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible ("UI_MapItemIndex", true);
		MonoSingleton<UIManager> .Instance.GetUI<UIMapItemIndex>("UI_MapItemIndex").ShowEnabel();
	}

    /// <summary>
    /// Infinite mode goes through the same UIChoose load as mission mode; only m_Game_Type differs.
    /// </summary>
    private void ButtonInfiniteOnClick(UISceneWidget eventObj)
    {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_INFINITE;
		StartCoroutine (EnterMissionGame ());
    }

	//进入新手指导
	private IEnumerator EnterNoviceGame(){
		// Builds the guide level chunks before loading. Both loads are started, but async ends up
		// holding only the NoviceGuide operation, which is polled each frame until it is done.
		MissionManager.instance.CreatNoviceGuideLevelChunk ();
		async = Application.LoadLevelAdditiveAsync ("TempLoading");
		async = Application.LoadLevelAsync ("NoviceGuide");
		while (!async.isDone) {
			yield return null;
		}
		yield return async;
	}

	//进入选关
	private IEnumerator EnterMissionGame(){
		// Loads UIChoose with activation held back. Unity reports progress only up to 0.9 while
		// activation is off, so the loop waits for 0.9 and then allows activation. Waiting for
		// isDone instead would never finish.
		AudioManager.instance.CloseMusic (false);
		async = Application.LoadLevelAdditiveAsync ("TempLoading");
		async = Application.LoadLevelAsync ("UIChoose");
		async.allowSceneActivation = false;
		while (async.progress < 0.9f) {
			yield return null;
		}
		async.allowSceneActivation = true;
	}

	/// <summary>
	/// Shared by the main mission button and the guide's mission widget. It hides the guide
	/// overlay, so obj_NoviceUI must have been found. A first play goes to the novice level; later
	/// plays go to mission select.
	/// </summary>
	private void ButtonMissionOnClick(UISceneWidget eventObj)
	{
		obj_NoviceUI.SetActive (false);
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_MISSION;
		if (Account.instance.getIsFristPlay ()) {
			StartCoroutine (EnterNoviceGame ());
		} else {
			StartCoroutine (EnterMissionGame ());
		}
	}

	private void ButtonActivitiesOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_Activities", true);
	}

	private void OnCardModeClick(UISceneWidget eventobj){
		// Card mode stays locked until mission 1 has at least one star. While locked, each click
		// rewinds and re-enables both tweens to replay the tip, and the tip is hidden when the
		// alpha tween finishes.
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		if (Account.instance.getMissionStar (1) > 0) {
			MonoSingleton<UIManager>.Instance.SetVisible ("UI_CradInfo", true);
		} else {
			label_card_tip.gameObject.SetActive (true);
			label_card_tip.text = "第二关通过后开启此功能";
			label_card_tip.GetComponent<TweenAlpha> ().ResetToBeginning ();
			label_card_tip.GetComponent<TweenPosition> ().ResetToBeginning ();
			label_card_tip.GetComponent<TweenAlpha> ().enabled = true;
			label_card_tip.GetComponent<TweenPosition> ().enabled = true;
			label_card_tip.GetComponent<TweenAlpha> ().AddOnFinished (new EventDelegate.Callback (SetLabelCardTipVisibel));
		}
	}

	/// <summary>
	/// Callback for the alpha tween's finish, which ends one showing of the tip.
	/// </summary>
	private void SetLabelCardTipVisibel(){
		label_card_tip.gameObject.SetActive (false);
	}

	//vip界面
	private void OnVipClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible ("UI_VIP", true);
	}
	//礼包界面
	private void OnGiftClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible ("UI_Gift", true);
	}

	//进入选关界面
	public void LoadToChoose(){
		// Public path to mission select. Unlike the button handlers, it passes the last saved
		// music state to CloseMusic before loading.
		AudioManager.instance.CloseMusic (AudioManager.instance.getLastMusicState ());
		StartCoroutine (EnterMissionGame ());
	}
	//游戏设置界面
	private void OnOptionClick(UISceneWidget ue){
		// Each click flips the submenu's active state.
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		go_optionseconds.SetActive (!go_optionseconds.activeSelf);
	}
	//帮助
	private void OnHelpClick(UISceneWidget ue){
		// Help and notice open the same UIOption panel; the flag passed to HelpOrNotice picks
		// which child is shown.
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		uioption.SetVisible (true);
		uioption.HelpOrNotice (true);
	}
	//公告
	private void OnNoticeClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		uioption.SetVisible (true);
		uioption.HelpOrNotice (false);
	}
	//音效开关
	private void OnVoiceClick(UISceneWidget ue){
		// The music state is read once before it changes, so CloseMusic, the BGM restart and the
		// icon all use the old value. When music was off, the login BGM restarts and the icon
		// becomes the open one. Sound is flipped from its own current value, separately from
		// music.
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		var musicWasOn = AudioManager.instance.GetMusic ();
		AudioManager.instance.CloseMusic (!musicWasOn);
		
		if(!musicWasOn){
			AudioManager.instance.PlayBGMLogin();
		}

		AudioManager.instance.CloseSound (!AudioManager.instance.GetSound ());
		spr_voice.spriteName = musicWasOn ? "Ui_Btn_Sound_Close" : "Ui_Btn_Sound_Open";
	}
}
