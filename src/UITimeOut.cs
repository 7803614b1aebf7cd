/*
 * Runs the pause panel shown during a run. Start looks up the buttons and labels, and Continue and
 * Close share one handler. SetLabel fills the panel from the current mission: endless and card
 * modes show only coin and box counts, while other modes show the elapsed time plus up to three
 * objectives with icons and done or unknown marks. Continue hands control to a respawn or to the
 * star counter's wait. Back loads the menu scene for the current mode.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UITimeOut : UIScene
{
	UISceneWidget m_Button_Continue;
	UISceneWidget m_Button_Back;
	UISceneWidget m_Button_Close;

	UILabel m_Label_Coin;
	UILabel m_Label_Box;
	UILabel m_Label_Time;

	UILabel m_Label_Condition01;
	UILabel m_Label_Condition02;
	UILabel m_Label_Condition03;
	UILabel missionLableTitle;
	UILabel lab_coinEndless;
	UILabel lab_boxEndless;

	UISprite Sprite_Tradition01_Bool;
	UISprite Sprite_Tradition02_Bool;
	UISprite Sprite_Tradition03_Bool;

	GameObject go_Condition01;
	GameObject go_Condition02;
	GameObject go_Condition03;
	GameObject go_condition;
	GameObject go_endless;
	AsyncOperation async;

	protected override void Start()
	{
		// Continue and Close both route to ButtonContinueOnClick; each widget is wired only if it
		// is found.
		m_Button_Continue = GetWidget("Button_Continue");
		if (m_Button_Continue != null)
		{
			m_Button_Continue.OnMouseClick = ButtonContinueOnClick;
		}
		m_Button_Back = GetWidget("Button_Back");
		if (m_Button_Back != null)
		{
			m_Button_Back.OnMouseClick = ButtonBackOnClick;
		}
		m_Button_Close = GetWidget("Button_Close");
		if (m_Button_Close != null)
		{
			m_Button_Close.OnMouseClick = ButtonContinueOnClick;
		}
		base.Start();
		m_Label_Box = Global.FindChild<UILabel>(transform, "Label_Chest_Count");
		m_Label_Coin = Global.FindChild<UILabel>(transform, "Label_Coin_Count");
		m_Label_Time = Global.FindChild<UILabel>(transform, "Label_Time");
		m_Label_Condition01 = Global.FindChild<UILabel>(transform, "Label_Condition01");
		m_Label_Condition02 = Global.FindChild<UILabel>(transform, "Label_Condition02");
		m_Label_Condition03 = Global.FindChild<UILabel>(transform, "Label_Condition03");
		Sprite_Tradition01_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition01_Bool");
		Sprite_Tradition02_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition02_Bool");
		Sprite_Tradition03_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition03_Bool");
		go_Condition01 = Global.FindChild(transform, "Main");
		go_Condition02 = Global.FindChild(transform, "Branch01");
		go_Condition03 = Global.FindChild(transform, "Branch02");
		go_condition = Global.FindChild(transform, "GameTradition");

		go_endless = Global.FindChild(transform, "EndLessPause");
		lab_coinEndless = Global.FindChild<UILabel>(transform, "Label_coinEndless");
		lab_boxEndless = Global.FindChild<UILabel>(transform, "Label_boxEndless");
		missionLableTitle = Global.FindChild<UILabel>(transform, "MissionLabel_Title");
	}
	void ButtonBackOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		StartCoroutine(EnterMissionGame());
	}
	public void SetLabel()
	{
		Mission mission = MissionManager.instance.getCurrentMissionInfo();
		// The time control value is read as whole seconds, so 125 shows as 00:02:05.
		m_Label_Time.text = new TimeSpan(0, 0, (int)mission.getCurrentValue(MissionControlType.MISSION_CONTROL_TIME)).ToString();
		missionLableTitle.text = mission.m_name;
		// Endless and card modes swap to the endless panel and return here, leaving the objective
		// widgets as they were.
		if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_ENDLSS || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
		{
			go_condition.SetActive(false);
			go_endless.SetActive(true);
			lab_boxEndless.text = "X" + MissionManager.instance.inGame.Player.LevelModel.GetMushroomCount();
			lab_coinEndless.text = "X" + MissionManager.instance.inGame.Player.LevelModel.coinCount();
			return;
		}
		else {
			go_endless.SetActive(false);
			go_condition.SetActive(true);
		}

		m_Label_Box.text = "X" + MissionManager.instance.inGame.Player.LevelModel.GetMushroomCount();
		m_Label_Coin.text = "X" + MissionManager.instance.inGame.Player.LevelModel.coinCount();


		// Raw tips are set first. For non-boss missions each is then replaced by
		// SetByMissonCondition's text without its prefix letter. Boss missions keep the raw second
		// and third tips.
		m_Label_Condition01.text = mission.getTraditionTip(mission.getTradition(0));
		m_Label_Condition02.text = mission.getTraditionTip(mission.getTradition(1));
		m_Label_Condition03.text = mission.getTraditionTip(mission.getTradition(2));
		if (mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
		{
			m_Label_Condition01.text = SetByMissonCondition(go_Condition01, 0);
			m_Label_Condition01.transform.localPosition = new Vector3(-118f, 153f, 0f);
		}
		else
		{
			// Boss missions clear the main row's icon and move the label to a different fixed
			// offset.
			Global.FindChild<UISprite>(go_Condition01.transform, "Sprite_Icon").spriteName = string.Empty;
			m_Label_Condition01.transform.localPosition = new Vector3(-135f, 144f, 0f);
		}
		if (mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
		{
			m_Label_Condition02.text = SetByMissonCondition(go_Condition02, 1);
		}
		if (mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
		{
			m_Label_Condition03.text = SetByMissonCondition(go_Condition03, 2);
		}

		// An empty second tip hides its row and moves the main row to a new position. The third
		// row is shown or hidden on its own test.
		if (mission.getTraditionTip(mission.getTradition(1)).Equals(string.Empty))
		{
			go_Condition02.SetActive(false);
			go_Condition01.transform.localPosition = new Vector3(85f, 73f, 0f);
		}
		else
		{
			go_Condition02.SetActive(true);
		}
		if (mission.getTraditionTip(mission.getTradition(2)).Equals(string.Empty))
		{
			go_Condition03.SetActive(false);
		}
		else
		{
			go_Condition03.SetActive(true);
		}

		// Each mark shows the done sprite when getCurrentState reports that objective met, and the
		// unknown sprite otherwise.
		if (mission.getCurrentState(mission.getTradition(0)))
		{
			Sprite_Tradition01_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
		}
		else
		{
			Sprite_Tradition01_Bool.spriteName = "Ui_CustomsPass_Icom_Unknow";
		}
		if (mission.getCurrentState(mission.getTradition(1)))
		{
			Sprite_Tradition02_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
		}
		else
		{
			Sprite_Tradition02_Bool.spriteName = "Ui_CustomsPass_Icom_Unknow";
		}
		if (mission.getCurrentState(mission.getTradition(2)))
		{
			Sprite_Tradition03_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
		}
		else
		{
			Sprite_Tradition03_Bool.spriteName = "Ui_CustomsPass_Icom_Unknow";
		}

	}
	/// <summary>
	/// Sets the row's icon from the tip's first letter and returns the rest of the tip, so A20 sets
	/// the gold icon and yields 20. Letters with no case leave the icon as it was but are still
	/// stripped. An empty tip is returned at once, before Substring could throw.
	/// </summary>
	string SetByMissonCondition(GameObject go_Tradition, int traditionTip)
	{
		Mission mission = MissionManager.instance.getCurrentMissionInfo();

		string tip = mission.getTraditionTip(mission.getTradition(traditionTip));
		if (tip.Equals(string.Empty))
			return tip;
		switch (tip.Substring(0, 1))
		{
			case "A":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Icom_Gold";
				break;
			case "B":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Schedule_Mouse";
				break;
			case "C":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Schedule_Green";
				break;
			case "D":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Box_Gold";
				break;
			case "E":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_CustomsPass_Icom_Red";
				break;
			case "F":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Schedule_Blue";
				break;
			case "R":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Btn_Run";
				break;
			case "L":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Btn_Time";
				break;
			case "S":
				Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Icom_Chip";
				break;
		}
		return tip.Substring(1);
	}

	void ButtonContinueOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		// The star counter is hidden and shown again before either path resumes play.
		MonoSingleton<UIManager>.Instance.SetVisible("UI_StarNum", false);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_StarNum", true);
		// A pending revive pauses the mission manager and respawns the player; otherwise the star
		// counter's Wait runs. Each path raises its own coroutine flag on the UI manager.
		if (MonoSingleton<UIManager>.Instance.isToBeRelife)
		{
			MissionManager.m_pause = true;
			MissionManager.instance.inGame.Respawn();
			MonoSingleton<UIManager>.Instance.isInReLifeCoroutine = true;
		}
		else
		{
			MonoSingleton<UIManager>.Instance.GetUI<UIStarNum>("UI_StarNum").Wait();
			MonoSingleton<UIManager>.Instance.isInTimeOutCoroutine = true;
		}

	}
	IEnumerator EnterMissionGame()
	{
		// TempLoading is added first, then the handle is replaced by the target load. Card mode
		// goes to UIGameEnter with the login music; other modes go to UIChoose with the music
		// closed.
		async = Application.LoadLevelAdditiveAsync("TempLoading");
		if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
		{
			async = Application.LoadLevelAsync("UIGameEnter");
			AudioManager.instance.CloseMusic(AudioManager.instance.getLastMusicState());
			AudioManager.instance.PlayBGMLogin();
		}
		else
		{
			AudioManager.instance.CloseMusic(false);
			async = Application.LoadLevelAsync("UIChoose");
		}

		// With activation held back, Unity stops reporting progress at 0.9 once loading is done,
		// so the loop waits for that point and then lets the scene switch.
		async.allowSceneActivation = false;
		while (async.progress < 0.9f)
		{
			yield return null;
		}
		async.allowSceneActivation = true;
	}
}
