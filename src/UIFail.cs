/*
 * Runs the mission-failure screen. It shows the mission's three conditions with pass or fail marks
 * and offers four actions: continue by respawning, replay the mission for gems, return to
 * UIChoose, or upgrade the current actor. Upgrades are paid in gems or coins, depending on the
 * upgrade data. When the account can't pay, a UI_MakeSure dialog appears whose cacelCallBack
 * either goes through Pay or credits gems directly. ResetLabel must run before the level-up or
 * replay paths, because it fills actor and up_info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFail : UIScene
{
    private UISceneWidget m_Button_Replay;
    private UISceneWidget m_Button_Close;
    private UISceneWidget m_Button_Continue;
    private UISceneWidget m_Button_LevelUp;
    private UILabel m_Label_Condition01;
    private UILabel m_Label_Condition02;
    private UILabel m_Label_Condition03;
    private UILabel lab_titleMission;
	private UILabel lab_levelcost;
    private UISprite Sprite_Tradition01_Bool;
    private UISprite Sprite_Tradition02_Bool;
    private UISprite Sprite_Tradition03_Bool;
	
	GameObject go_Condition01;
	GameObject go_Condition02;
	GameObject go_Condition03;
    private Mission m_mission;

	ActorInfo actor;
	/// <summary>
	/// Upgrade data for the level after the actor's current one. CheckLevelUpCost refreshes it, and
	/// the cost label, the payment switch and LevleUp's skill list all read it.
	/// </summary>
	ActorUpgradeInfo up_info;
	List<string> skillDef = new List<string>();
	static private Dictionary<string ,int> jo;
	AsyncOperation async;
	protected override void Start()
	{
		m_Label_Condition01 = Global.FindChild<UILabel>(transform ,"Label_Condition01");
		m_Label_Condition02 = Global.FindChild<UILabel>(transform ,"Label_Condition02");
		m_Label_Condition03 = Global.FindChild<UILabel>(transform ,"Label_Condition03");
		Sprite_Tradition01_Bool = Global.FindChild<UISprite>(transform ,"Sprite_Tradition01_Bool");
		Sprite_Tradition02_Bool = Global.FindChild<UISprite>(transform ,"Sprite_Tradition02_Bool");
		Sprite_Tradition03_Bool = Global.FindChild<UISprite>(transform ,"Sprite_Tradition03_Bool");
		go_Condition01 = Global.FindChild(transform ,"Main");
		go_Condition02 = Global.FindChild(transform ,"Branch01");
		go_Condition03 = Global.FindChild(transform ,"Branch02");
        // The condition widgets are looked up before base.Start. The buttons are found afterwards
        // through GetWidget, and each one is hooked up only if it exists.
        base.Start();
        m_mission = MissionManager.instance.getCurrentMissionInfo();
        m_Button_Replay = GetWidget("Button_Replay");
        if (m_Button_Replay != null)
        {
            m_Button_Replay.OnMouseClick = ButtonReplayOnClick;
        }

		m_Button_LevelUp = GetWidget("Button_LevelUp");
		if (m_Button_LevelUp != null)
		{
			m_Button_LevelUp.OnMouseClick = ButtonLevelUpOnClick;
		}

        m_Button_Continue = GetWidget("Button_Continue");
        if (m_Button_Continue != null)
        {
            m_Button_Continue.OnMouseClick = ButtonContinueOnClick;
        }

        m_Button_Close = GetWidget("Button_Close");
        if (m_Button_Close != null)
        {
            m_Button_Close.OnMouseClick = ButtonCloseOnClick;
        }
		lab_titleMission = Global.FindChild<UILabel>(this.transform, "Label_titleMission");
		lab_levelcost = Global.FindChild<UILabel>(this.transform, "Label_levelCost");
		
    }
	
	/// <summary>
	/// Called each time the screen is shown. It plays the fail sound, reloads the mission and
	/// actor, updates the upgrade cost, and fills the condition rows. The child lookups are
	/// repeated so the fields are set whether or not Start has already run.
	/// </summary>
	public void ResetLabel()
	{
		AudioManager.instance.Fail();
		m_mission = MissionManager.instance.getCurrentMissionInfo();
		actor = ActorInfoManager.instance.getActorInfo(FindObjectOfType<ArrPlayer>().ArrId);
		up_info = actor.getUpgradeInfo(actor.getLevel() + 1);
		
		CheckLevelUpCost();
		
		m_Label_Condition01 = Global.FindChild<UILabel>(transform ,"Label_Condition01");
		m_Label_Condition02 = Global.FindChild<UILabel>(transform ,"Label_Condition02");
		m_Label_Condition03 = Global.FindChild<UILabel>(transform ,"Label_Condition03");
		Sprite_Tradition01_Bool = Global.FindChild<UISprite>(transform ,"Sprite_Tradition01_Bool");
		Sprite_Tradition02_Bool = Global.FindChild<UISprite>(transform ,"Sprite_Tradition02_Bool");
		Sprite_Tradition03_Bool = Global.FindChild<UISprite>(transform ,"Sprite_Tradition03_Bool");
		go_Condition01 = Global.FindChild(transform ,"Main");
		go_Condition02 = Global.FindChild(transform ,"Branch01");
		go_Condition03 = Global.FindChild(transform ,"Branch02");

		if(lab_titleMission == null)
		{
			lab_titleMission = Global.FindChild<UILabel> (this.transform, "Label_titleMission");	
		}

		lab_titleMission.text = m_mission.m_name;
		// Every row first gets the raw tip text. For non-boss missions, the rows are then
		// overwritten with the prefix-stripped text from SetByMissonCondition.
		m_Label_Condition01.text = m_mission.getTraditionTip(m_mission.getTradition (0));
		m_Label_Condition02.text = m_mission.getTraditionTip(m_mission.getTradition (1));
		m_Label_Condition03.text = m_mission.getTraditionTip(m_mission.getTradition (2));

		if(m_mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
		{
			m_Label_Condition01.text = SetByMissonCondition(go_Condition01 ,0);
			m_Label_Condition01.transform.localPosition = new Vector3(-98 ,209 ,0);
		}
		else
		{
			// For boss missions, the first row's icon is blanked and its label moved, and all
			// three rows keep their raw tip text.
			Global.FindChild<UISprite>(go_Condition01.transform ,"Sprite_Icon").spriteName = string.Empty;
			m_Label_Condition01.transform.localPosition = new Vector3(-130 ,189 ,0);
		}
		
		if(m_mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
		{
			m_Label_Condition02.text = SetByMissonCondition(go_Condition02 ,1);
		}
		if(m_mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
		{
			m_Label_Condition03.text = SetByMissonCondition(go_Condition03 ,2);
		}
		
		// An empty second tip hides Branch01 and moves Main to a new position. An empty third tip
		// hides Branch02 and leaves Main's position unchanged.
		if(m_mission.getTraditionTip(m_mission.getTradition(1)).Equals(string.Empty))
		{
			go_Condition02.SetActive(false);
			go_Condition01.transform.localPosition = new Vector3(80 ,28 ,0);
		}
		else
		{
			go_Condition02.SetActive(true);
		}
		if(m_mission.getTraditionTip(m_mission.getTradition(2)).Equals(string.Empty))
		{
			go_Condition03.SetActive(false);
		}
		else
		{
			go_Condition03.SetActive(true);
		}
		
		// getCurrentState picks the yes or no sprite for each condition separately.
		if (m_mission.getCurrentState(m_mission.getTradition (0))) 
		{
			Sprite_Tradition01_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
		} else
		{
			Sprite_Tradition01_Bool.spriteName = "Ui_CustomsPass_Icom_No";
		}
		if (m_mission.getCurrentState(m_mission.getTradition (1))) 
		{
			Sprite_Tradition02_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
		} else
		{
			Sprite_Tradition02_Bool.spriteName = "Ui_CustomsPass_Icom_No";
		}
		if (m_mission.getCurrentState(m_mission.getTradition (2))) 
		{
			Sprite_Tradition03_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
		} else
		{
			Sprite_Tradition03_Bool.spriteName = "Ui_CustomsPass_Icom_No";
		}
	}

	/// <summary>
	/// Adds gems directly and saves. It is used as the dialog callback only when Pay.instance.sdk
	/// is false.
	/// </summary>
	void Buy76Diamoonds()
	{
		Account.instance.addGems(76);
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		Account.instance.setM_save_f(true);
	}
	
	void Buy148Diamoonds()
	{
		Account.instance.addGems(148);
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		Account.instance.setM_save_f(true);
	}


	/// <summary>
	/// UI_Tips is shown before any check. At max level it only displays a message, with
	/// LevelUpCollider as its callback.
	/// </summary>
	protected void ButtonLevelUpOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_Tips" ,true);

		if(actor.isMaxLevel())
		{
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").callback = LevelUpCollider;
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").PopUpTips("当前角色已满级！");
			return;
		}
		
		// Cost type 2 is paid in gems and cost type 1 in coins. Any other type charges nothing and
		// only refreshes the cost label.
		switch(up_info.m_cost_type)
		{
		case 2:
			if(Account.instance.isGems(up_info.m_gems_cost))
			{
				// The price is taken here, before LevleUp. That is why Upgrade in this class calls
				// upgrade with the cost flag false.
				Account.instance.addGems(-up_info.m_gems_cost);
				LevleUp();
			}
			else
			{
				AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
				UI_MakeSure us = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
				us.SetVisible(true);
				// The offer depends on the shortfall. A gem cost of 76 or less offers the 76-gem
				// pack, and anything higher offers the 148-gem pack. With the sdk, the purchase
				// goes through Pay.PayItem using itemIndex. Without it, the gems are credited
				// locally.
				if(up_info.m_gems_cost <= 76)
				{
					us.Set("是否花费6元购买76玉髓？","购 买","取 消");
					if(Pay.instance.sdk)
					{
						Pay.instance.itemIndex = "购买76玉髓";
						us.cacelCallBack =Pay.instance.PayItem;
					}
					else
					{
						us.cacelCallBack = Buy76Diamoonds;
					}
				}
				else
				{
					us.Set("是否花费10元购买148玉髓？","购 买","取 消");
					if(Pay.instance.sdk)
					{
						Pay.instance.itemIndex = "购买148玉髓";
						us.cacelCallBack =Pay.instance.PayItem;
					}
					else
					{
						us.cacelCallBack = Buy148Diamoonds;
					}
				}
			}
			break;
		// When coins are short, the dialog hands off to BuyCoins. BuyCoins converts gems into
		// coins but does not retry the upgrade.
		case 1:
			if(Account.instance.isGoldCoin(up_info.m_coin_cost))
			{
				Account.instance.addGoldCoin(-up_info.m_coin_cost);
				LevleUp();
				break;
			}
			else
			{
				UI_MakeSure us = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
				us.SetVisible(true);
				us.Set("是否花费80玉髓购买50k金币？","购 买","取 消");
				us.cacelCallBack = BuyCoins;
			}
			break;
		}
		
		CheckLevelUpCost();
	}
	
	/// <summary>
	/// Exchanges 80 gems for 50000 coins. If there aren't enough gems, it offers the 148-gem pack
	/// through the same sdk or local path.
	/// </summary>
	void BuyCoins()
	{
		if(Account.instance.isGems(80))
		{
			Account.instance.addGems(-80);
			Account.instance.addGoldCoin(50000);
			Account.instance.setM_save_f(true);
		}
		else
		{
			UI_MakeSure us = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			us.SetVisible(true);
			us.Set("是否花费10元购买148玉髓？","购 买","取 消");
			
			if(Pay.instance.sdk)
			{
				Pay.instance.itemIndex = "购买148玉髓";
				us.cacelCallBack =Pay.instance.PayItem;
			}
			else
			{
				us.cacelCallBack = Buy148Diamoonds;
			}
		}
	}
	
	/// <summary>
	/// Performs the upgrade itself once payment is done. The button is disabled until UI_Tips calls
	/// LevelUpCollider back.
	/// </summary>
	void LevleUp()
	{
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.UPGRADEANDBUY);
		Upgrade(actor.Id(), 1);

		skillDef.Clear();
		m_Button_LevelUp.collider.enabled = false;

		// The check uses the actor's skill slots, but the names added come from up_info. That is
		// the next-level data read before Upgrade ran, since CheckLevelUpCost only refreshes it
		// further down.
		if(!actor.skill1.Equals(string.Empty))
		{
			skillDef.Add(up_info.skill1);
		}
		if(!actor.skill2.Equals(string.Empty))
		{
			skillDef.Add(up_info.skill2);
		}
		if(!actor.skill3.Equals(string.Empty))
		{
			skillDef.Add(up_info.skill3);
		}
		if(!actor.skill4.Equals(string.Empty))
		{
			skillDef.Add(up_info.skill4);
		}

		MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").callback = LevelUpCollider;
		MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").PopUpTips(skillDef, null, true);

		CheckLevelUpCost();
		// Reads the level after the upgrade, using ActorManager.currentId rather than actor. An
		// analytics purchase is reported with a value of 40, 60 or 80 only when that level is 3, 4
		// or 5. Other levels are not reported.
		switch (ActorInfoManager.instance.getActorInfo(MonoSingleton<ActorManager>.Instance.currentId).getLevel())
		{
		case 3:
			Umeng.GA.Buy("升级角色"+ MonoSingleton<ActorManager>.Instance.currentId.ToString() ,1 ,40);
			break;
		case 4:
			Umeng.GA.Buy("升级角色"+ MonoSingleton<ActorManager>.Instance.currentId.ToString() ,1 ,60);
			break;
		case 5:
			Umeng.GA.Buy("升级角色"+ MonoSingleton<ActorManager>.Instance.currentId.ToString() ,1 , 80);
			break;
		}
	}

	/// <summary>
	/// The _cost argument is not passed on; upgrade always gets false. A -1 or -2 result still
	/// opens UI_CheckBuy, and the save flag is set whenever the actor exists.
	/// </summary>
	protected void Upgrade(int _id, int _lv = -1, bool _cost = true)
	{
		ActorInfo info = ActorInfoManager.instance.getActorInfo(_id);
		if(info != null)
		{
			int state = info.upgrade(_lv, false);
			switch(state)
			{
			case -1:
				MonoSingleton<UIManager>.Instance.SetVisible("UI_CheckBuy" ,true);
				break;
			case -2:
				MonoSingleton<UIManager>.Instance.SetVisible("UI_CheckBuy" ,true);
				break;
			default:
				break;
			}
			Account.instance.setM_save_f(true);
		}
	}


	/// <summary>
	/// Re-enables the button without checking the max level. A press at max level is handled by the
	/// message branch in ButtonLevelUpOnClick.
	/// </summary>
	void LevelUpCollider()
	{
		m_Button_LevelUp.collider.enabled = true;
	}

	void CheckLevel(bool full)
	{
		if(full)
		{
			m_Button_LevelUp.collider.enabled = false;
		}
		else
		{
			m_Button_LevelUp.collider.enabled = true;
		}
	}


    /// <summary>
    /// Respawns the player in the running game and hides this screen, without changing scenes.
    /// </summary>
    protected void ButtonContinueOnClick(UISceneWidget eventObj)
    {
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		MissionManager.instance.inGame.Respawn();
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Fail", false);
    }

    /// <summary>
    /// Replay costs 30 gems. If the account has fewer, it offers the 76-gem pack instead, and the
    /// player has to press again after buying.
    /// </summary>
    protected void ButtonReplayOnClick(UISceneWidget eventObj)
    {
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		AudioManager.instance.CloseMusic (false);
		if(Account.instance.isGems(30))
		{
			Account.instance.addGems(-30);
			Replay();
		}
		else
		{
			UI_MakeSure us = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			us.SetVisible(true);
			us.Set("是否花费6元购买76玉髓？","购 买","取 消");
			if(Pay.instance.sdk)
			{
				Pay.instance.itemIndex = "购买76玉髓";
				us.cacelCallBack =Pay.instance.PayItem;
			}
			else
			{
				us.cacelCallBack = Buy76Diamoonds;
			}
		}
    }

    /// <summary>
    /// Sets doubleMode, revives the player, and reloads the current mission with its in-game star
    /// count reset to 0 before loading UILoading. LodingScene is started by name, so the string
    /// must match the method.
    /// </summary>
    private void Replay()
    {
		MissionManager.doubleMode = true;
		Account.instance.getCurrentPlayer().relive();
		MissionManager.instance.setCurrentMission(MissionManager.instance.getCurrentMissionId(), true);
		MissionManager.instance.getCurrentMissionInfo().setInGameStarNum(0);
		StartCoroutine("LodingScene");
    }
    /// <summary>
    /// The player is revived before leaving for UIChoose.
    /// </summary>
    protected void ButtonCloseOnClick(UISceneWidget eventObj)
    {
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		Account.instance.getCurrentPlayer().relive();
		StartCoroutine(EnterMissionGame());
    }
	
	protected IEnumerator LodingScene() 
	{
		yield return Application.LoadLevelAsync ("UILoading");
	}

	/// <summary>
	/// Holding activation until progress reaches 0.9 lets the UIChoose load finish first. async
	/// then tracks only that load, and the additive TempLoading load proceeds on its own.
	/// </summary>
	IEnumerator EnterMissionGame()
	{
		AudioManager.instance.CloseMusic(false);
		async= Application.LoadLevelAdditiveAsync ("TempLoading");
		async = Application.LoadLevelAsync ("UIChoose");
		async.allowSceneActivation = false;
		while (async.progress < 0.9f) {
			yield return null;
		}
		async.allowSceneActivation = true;
	}
	
	/// <summary>
	/// Fetches the upgrade data for level plus one even at max level, but uses it only below max.
	/// At max level the label is emptied. A cost type other than 1 or 2 leaves the label text
	/// unchanged.
	/// </summary>
	void CheckLevelUpCost()
	{
		if(lab_levelcost == null)
		{
			lab_levelcost = Global.FindChild<UILabel>(this.transform, "Label_levelCost");
		}
		
		up_info = actor.getUpgradeInfo(actor.getLevel() + 1);
		if(!actor.isMaxLevel())
		{
			switch(up_info.m_cost_type)
			{
			case 2:
				lab_levelcost.text = "花费" + up_info.m_gems_cost + "玉髓";
				break;
			case 1:
				lab_levelcost.text = "花费" + up_info.m_coin_cost  + "金币";
				break;
			}
		}
		else
		{
			lab_levelcost.text = string.Empty;
		}
	}

	/// <summary>
	/// The first character of the tip picks the row's icon, and the rest is returned as label text.
	/// For example, a tip "Xabc" with an unlisted letter leaves the icon unchanged but still
	/// returns "abc". An empty tip is returned as is, before any Substring call.
	/// </summary>
	private string SetByMissonCondition(GameObject go_Tradition ,int traditionTip)
	{
		Mission _info = MissionManager.instance.getCurrentMissionInfo();
		string str = _info.getTraditionTip(_info.getTradition(traditionTip));
		if(str.Equals(string.Empty))
			return str;
		
		switch(str.Substring(0 ,1))
		{
		case "A":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_Fight_Icom_Gold";
			break;
		case "B":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_Fight_Schedule_Mouse";
			break;
		case "C":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_Fight_Schedule_Green";
			break;
		case "D":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_Fight_Box_Gold";
			break;
		case "E":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_CustomsPass_Icom_Red";
			break;
		case "F":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_Fight_Schedule_Blue";
			break;
		case "R":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_Fight_Btn_Run";
			break;
		case "L":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_Fight_Btn_Time";
			break;
		case "S":
			Global.FindChild<UISprite>(go_Tradition.transform ,"Sprite_Icon").spriteName = "Ui_Fight_Icom_Chip";
			break;
		}
		return str.Substring(1);
	}
	
}
