/*
 * Shows the endless-mode results and offers three actions: return to the UIChoose scene, start
 * another endless run through UILoading, or upgrade the player's actor. EndLessScore has to run
 * before the level-up button is used, because it sets the actor field that OnLevelUpClick and
 * LevelUpCollider read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEndless : UIScene 
{
	UILabel label_socre;
	UILabel label_coin;
	UILabel label_coinAdd;
	
	UISceneWidget btn_close;
	UISceneWidget btn_again;
	UISceneWidget btn_levelup;

	ActorInfo actor;
	AsyncOperation async;
	/// <summary>
	/// Skill names for the level-up popup. The list is cleared and rebuilt on each upgrade so that
	/// entries from earlier upgrades don't pile up.
	/// </summary>
	List<string> skillDef = new List<string>();


	protected override void Awake()
	{
		label_coin = Global.FindChild<UILabel>(transform ,"Label_coin");
		label_socre = Global.FindChild<UILabel>(transform ,"Label_socre");
		label_coinAdd = Global.FindChild<UILabel>(transform ,"Label_coinAdd");
		
		btn_close = Global.FindChild<UISceneWidget>(transform ,"Button_close");
		btn_close.OnMouseClick = OnCloseClick;
		btn_again = Global.FindChild<UISceneWidget>(transform ,"Button_again");
		btn_again.OnMouseClick = OnAgainClick;
		btn_levelup = Global.FindChild<UISceneWidget>(transform ,"Button_levelup");
		btn_levelup.OnMouseClick = OnLevelUpClick;
	}


	/// <summary>
	/// The bonus label is the coin count times the account's BounsCoin attribute, truncated to an
	/// int. For example, 120 coins with an attribute of 0.5 shows 60.
	/// </summary>
	public void EndLessScore()
	{
		actor = ActorInfoManager.instance.getActorInfo(FindObjectOfType<ArrPlayer>().ArrId);
		label_socre.text =  MissionManager.instance.inGame.Player.LevelModel.score().ToString();
		label_coin.text =  MissionManager.instance.inGame.Player.LevelModel.coinCount().ToString();
		label_coinAdd.text = ((int)(MissionManager.instance.inGame.Player.LevelModel.coinCount() * Account.instance.getAttr(AttName.BounsCoin))).ToString();
	}

	void OnCloseClick (UISceneWidget sceneWidgetevent)
	{
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		StartCoroutine(EnterMissionGame());
	}

	/// <summary>
	/// Unity holds progress at 0.9 while allowSceneActivation is false, so the loop waits for
	/// loading to finish and then lets UIChoose activate. By the end, async tracks only the
	/// UIChoose load.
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

	void OnLevelUpClick(UISceneWidget sceneWidgetevent)
	{
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_Tips" ,true);
		
		// Upgrade runs before the skill list is built, so the popup lists the actor's skills after
		// the upgrade. The button stays disabled until UI_Tips calls LevelUpCollider.
		Upgrade(actor.Id(), 1);
		skillDef.Clear();
		btn_levelup.collider.enabled = false;

		if(!actor.skill1.Equals(string.Empty))
		{
			skillDef.Add(actor.skill1);
		}
		if(!actor.skill2.Equals(string.Empty))
		{
			skillDef.Add(actor.skill2);
		}
		if(!actor.skill3.Equals(string.Empty))
		{
			skillDef.Add(actor.skill3);
		}
		if(!actor.skill4.Equals(string.Empty))
		{
			skillDef.Add(actor.skill4);
		}

		MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").callback = LevelUpCollider;
		MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").PopUpTips(skillDef, null, true);
	}

	/// <summary>
	/// A result of -1 or -2 opens UI_CheckBuy. The save flag is set for any result, failures
	/// included, as long as the actor exists.
	/// </summary>
	protected void Upgrade(int _id, int _lv = -1, bool _cost = true)
	{
		ActorInfo info = ActorInfoManager.instance.getActorInfo(_id);
		if(info != null)
		{
			int result = info.upgrade(_lv, _cost);
			switch(result)
			{
			case -1:
				print ("没有钻石");
				MonoSingleton<UIManager>.Instance.SetVisible("UI_CheckBuy" ,true);
				break;
			case -2:
				print ("没有金币");
				MonoSingleton<UIManager>.Instance.SetVisible("UI_CheckBuy" ,true);
				break;
			default:
				break;
			}
			Account.instance.setM_save_f(true);
		}
	}

	void LevelUpCollider()
	{
		btn_levelup.collider.enabled = true;
		// The button is enabled again, then disabled if the actor is now at its maximum level.
		CheckLevel(actor.isMaxLevel());
	}

	void CheckLevel(bool full)
	{
		if(full)
		{
			btn_levelup.collider.enabled = false;
		}
		else
		{
			btn_levelup.collider.enabled = true;
		}
	}

	void OnAgainClick (UISceneWidget sceneWidgetevent)
	{
		AudioManager.instance.CloseMusic(false);
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		StartCoroutine("LodingScene");
	}
	
	/// <summary>
	/// The coroutine is started by name, so renaming this method breaks OnAgainClick.
	/// </summary>
	protected IEnumerator LodingScene() 
	{
		MissionManager.instance.getCurrentMissionInfo().initial();
		MissionManager.instance.setCurrentMission(99, false);
		MissionManager.instance.getCurrentMissionInfo().setMasterTraditionType(MissionControlType.MISSION_CONTROL_INFINITY);
		yield return Application.LoadLevelAsync ("UILoading");
	}
}
