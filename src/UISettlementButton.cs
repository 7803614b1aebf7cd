/*
 * Drives the screen shown before a mission starts. Start wires the start, close and VIP buttons,
 * and shows a novice overlay until the first mission has been started. SetMissionName fills up to
 * three condition rows and the mission number from MissionManager's current mission, using the
 * first letter of each non-boss condition tip to pick an icon. Starting disables this UI's camera
 * input, closes UIClody, sets lookDown on the main FlyCamera and logs analytics events. Closing
 * returns to UI_MissonButton and UI_DragRoot.
 */
using UnityEngine;

public class UISettlementButton : UIScene 
{

    protected UISceneWidget m_ButtonStart;
    public UISceneWidget m_Button_Close { get; private set; }
    private UISceneWidget btn_vip;
    private UILabel m_Label_Condition01;
    private UILabel m_Label_Condition02;
    private UILabel m_Label_Condition03;

	private GameObject go_Condition01;
	private GameObject go_Condition02;
	private GameObject go_Condition03;

	private GameObject obj_novice;
	private UISceneWidget button_novice_start;

	/// <summary>
	/// Digit sprites for the mission number: index 0 is the ones digit and index 1 the tens digit.
	/// </summary>
	private UISprite[] missionLableSpr = new UISprite[2];

    protected override void Start () 
	{
		base.Start();

        m_ButtonStart = GetWidget( "Button_Start" );
        if( null != m_ButtonStart )
        {
            m_ButtonStart.OnMouseClick = ButtonStartOnClick;
        }

        m_Button_Close = GetWidget( "Button_Close" );
        if( null != m_Button_Close )
        {
            m_Button_Close.OnMouseClick = ButtonCloseOnClick;
        }
        btn_vip = Global.FindChild<UISceneWidget>(transform, "Button_VIP");
        if (null != btn_vip)
        {
            btn_vip.OnMouseClick = OnVipClick;
        }

		// The novice overlay has its own start button with the same handler. It is hidden here and
		// shown again only while the PlayerPrefs key oneMission is 0, which ButtonStartOnClick
		// sets to 1.
		obj_novice = Global.FindChild(transform,"NoviceUI");
		if(obj_novice != null){
			button_novice_start = Global.FindChild<UISceneWidget>(obj_novice.transform,"Button_Start_Novice");
			if(button_novice_start != null){
				button_novice_start.OnMouseClick = ButtonStartOnClick;
			}
			obj_novice.SetActive(false);
		}

		if(PlayerPrefs.GetInt("oneMission",0) == 0){
			obj_novice.SetActive(true);

		}
    }

	/// <summary>
	/// Reads the condition tip at the given index, uses its first character to choose the row's
	/// icon, and returns the rest as label text. For example, a tip starting with R sets
	/// Ui_Fight_Btn_Run and is returned without that letter. An empty tip is returned unchanged
	/// with no icon change, and an unlisted first letter leaves the icon as it is but is still
	/// stripped.
	/// </summary>
	private string SetByMissonCondition(GameObject go_Tradition,int traditionTip){
		Mission curMissionInfo = MissionManager.instance.getCurrentMissionInfo();
		string itemName = curMissionInfo.getTraditionTip(curMissionInfo.getTradition(traditionTip));
		if(itemName.Equals(string.Empty))
			return itemName;
		switch(itemName.Substring(0,1)){
		case "A":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_Fight_Icom_Gold";
			break;
		case "B":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_Fight_Schedule_Mouse";
			break;
		case "C":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_Fight_Schedule_Green";
			break;
		case "D":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_Fight_Box_Gold";
			break;
		case "E":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_CustomsPass_Icom_Red";
			break;
		case "F":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_Fight_Schedule_Blue";
			break;
		case "R":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_Fight_Btn_Run";
			break;
		case "L":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_Fight_Btn_Time";
			break;
		case "S":
			Global.FindChild<UISprite>(go_Tradition.transform,"Sprite_Icon").spriteName = "Ui_Fight_Icom_Chip";
			break;
		}
		return itemName.Substring(1);
	}

	/// <summary>
	/// Looks up its labels and rows itself, so it does not depend on Start. It sets the plain tips
	/// first and, for non-boss missions, replaces them with the icon-stripped text.
	/// </summary>
	public void SetMissionName(){
		Mission curMissionInfo = MissionManager.instance.getCurrentMissionInfo();
		
		m_Label_Condition01 = Global.FindChild<UILabel>(this.transform, "Label_Condition01");
		m_Label_Condition02 = Global.FindChild<UILabel>(this.transform, "Label_Condition02");
		m_Label_Condition03 = Global.FindChild<UILabel>(this.transform, "Label_Condition03");
		
		go_Condition01 = Global.FindChild(this.transform,"Main");
		go_Condition02 = Global.FindChild(this.transform,"Brounch");
		go_Condition03 = Global.FindChild(this.transform,"Brounch02");
		
		m_Label_Condition01.text = curMissionInfo.getTraditionTip(curMissionInfo.getTradition(0));
		m_Label_Condition02.text = curMissionInfo.getTraditionTip(curMissionInfo.getTradition(1));
		m_Label_Condition03.text = curMissionInfo.getTraditionTip(curMissionInfo.getTradition(2));   
		
		// Boss missions clear the main icon and keep the full tip, with the label placed 7 units
		// further left than in the icon case.
		if(curMissionInfo.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS){
			m_Label_Condition01.text = SetByMissonCondition(go_Condition01,0);
			m_Label_Condition01.transform.localPosition = new Vector3(-122,90,0);
		}
		else{
			Global.FindChild<UISprite>(go_Condition01.transform,"Sprite_Icon").spriteName = string.Empty;
			m_Label_Condition01.transform.localPosition = new Vector3(-129,90,0);
		}
		if(curMissionInfo.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS){
			m_Label_Condition02.text = SetByMissonCondition(go_Condition02,1);
		}
		if(curMissionInfo.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS){
			m_Label_Condition03.text = SetByMissonCondition(go_Condition03,2);
		}
		
		missionLableSpr[0] = Global.FindChild<UISprite>(transform,"missionSprite01");
		missionLableSpr[1] = Global.FindChild<UISprite>(transform,"missionSprite02");
		// With no second condition, the second row is hidden and Main moves to x=90. Otherwise
		// Main sits at x=0 beside it.
		if(curMissionInfo.getTraditionTip(curMissionInfo.getTradition(1)).Equals(string.Empty)){
			Global.FindChild<Transform>(transform,"Main").localPosition = new Vector3(90,15,0);
			go_Condition02.SetActive(false);
		}
		else{
			go_Condition02.SetActive(true);
			Global.FindChild<Transform>(transform,"Main").localPosition = new Vector3(0,15,0);
		}
		if(curMissionInfo.getTraditionTip(curMissionInfo.getTradition(2)).Equals(string.Empty)){
			go_Condition03.SetActive(false);
		}
		else{
			go_Condition03.SetActive(true);
		}
		// MissionName reads missionLableSpr, which is filled just above.
		MissionName(MissionManager.instance.getCurrentMissionId());
	}


	protected void ButtonCloseOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		MonoSingleton<UIManager>.Instance.SetVisible("UI_Settlement_Button", false);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_MissonButton", true);
		MonoSingleton<UIManager>.Instance.SetVisible ("UI_DragRoot",true);
		MonoSingleton<UIManager>.Instance.SetVisible ("UI_MissonButton",true);
	}
	/// <summary>
	/// Shared by the normal start button and the novice start button.
	/// </summary>
	protected void ButtonStartOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        // Disabling the parent UICamera stops this UI from handling input while the level begins.
        GetComponentInParent<UICamera>().enabled = false;

        FindObjectOfType<UIClody>().Close();
        Camera.main.gameObject.GetComponent<FlyCamera>().lookDown = true;

        MonoSingleton<UIManager>.Instance.SetVisible( "UI_Settlement_Button", false );
        //友盟事件统计
		switch(MonoSingleton<UIManager>.Instance.m_Game_Type){
		// Game modes other than the three listed log no mode event.
		case GAME_MODE_TYPE.GAME_MODE_CARDMODE:
			Umeng.Analytics.Event("GAME_MODE_CARDMODE");
			break;
		case GAME_MODE_TYPE.GAME_MODE_INFINITE:
			Umeng.Analytics.Event("GAME_MODE_INFINITE");
			break;
		case GAME_MODE_TYPE.GAME_MODE_MISSION:
			Umeng.Analytics.Event("GAME_MODE_MISSION");
			break;
		}
		Umeng.GA.StartLevel(MissionManager.instance.getCurrentMissionId().ToString());

		// 新手引导第一关
		if(PlayerPrefs.GetInt("oneMission",0) == 0){
			// Setting oneMission to 1 keeps the novice overlay hidden in later Start calls.
			Umeng.Analytics.Event("1112");
			PlayerPrefs.SetInt("oneMission",1);
		}

	}
	private void OnVipClick(UISceneWidget ue)
    {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_VIP", true);
    }
    private void AddVIP() { Account.instance.addVip_level(1); }

	/// <summary>
	/// Shows the id as digit sprites. For example, 23 puts tens "2" at x=-30 and ones "3" at x=20,
	/// while 7 hides the tens sprite and places "7" at x=0.
	/// </summary>
	private void MissionName(int missionId){
		if(missionId/10 > 0){
			missionLableSpr[1].gameObject.SetActive(true);
			missionLableSpr[1].spriteName = (missionId/10).ToString();
			missionLableSpr[0].spriteName = (missionId%10).ToString();
			missionLableSpr[0].transform.localPosition = new Vector3(20,296,0);
			missionLableSpr[1].transform.localPosition = new Vector3(-30,296,0);
		}
		else{
			missionLableSpr[1].gameObject.SetActive(false);
			missionLableSpr[0].spriteName = missionId.ToString();
			missionLableSpr[0].transform.localPosition = new Vector3(0,296,0);
		}
	}
}
