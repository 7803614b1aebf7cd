/*
 * Runs the prize wheel for the rechargeable card mode. Each spin draws one of twelve cardInfo
 * slots, adds its x to the card total at once, and turns the wheel until it settles near the
 * slot's y angle; the labels update only after it stops. Five spins are allowed and the first is
 * free. Later spins go through the payment call when Pay.instance.sdk is set, either directly or
 * after a confirmation dialog, depending on the analytics mode.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_Turntable : UIScene
{
	Transform turnable;
	UISceneWidget btn_start;
	UISceneWidget btn_close;
	UILabel label_cardCount;
	UISlider slider_card;
	UILabel label_count;
	UISprite spr_label;
	UILabel label_cost;
	UI_MakeSure uI_MakeSure;
	UILabel lab_left;
	UILabel lab_mid;
	UILabel lab_right;
	UISceneWidget btn_mid;
	/// <summary>
	/// 红包卡面额
	/// </summary>
	int cardCount;
	/// <summary>
	/// 开奖次数，当开奖次数为小于等于0的时候，弹出框。
	/// </summary>
	ObscuredInt count = 5;
	/// <summary>
	/// 开卡券信息
	/// </summary>
	public Vector2[] cardInfo = new Vector2[12];
	/// <summary>
	/// Last drawn slot: x is added to the card total and y is the wheel angle to stop at.
	/// </summary>
	public Vector2 cardTemp;

	protected override void Awake()
	{
		uI_MakeSure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
		btn_mid = Global.FindChild<UISceneWidget>(transform, "Button_Mid");
		turnable = Global.FindChild(transform, "Sprite_Turntable").transform;
		label_count = Global.FindChild<UILabel>(transform, "Label_Count");
		label_cardCount = Global.FindChild<UILabel>(transform, "Label_cardCount");
		btn_start = Global.FindChild<UISceneWidget>(transform, "ButtonStart");
		btn_close = Global.FindChild<UISceneWidget>(transform, "ButtonClose");

		if (btn_start != null)
		{
			btn_start.OnMouseClick = RoateTurntable;
			UILabel t = Global.FindChild<UILabel>(btn_start.transform, "Label");
			if (t != null)
			{
				t.text = "免费抽取";
			}
		}
		if (btn_close != null)
		{
			btn_close.OnMouseClick = OnCloseClick;
		}

		slider_card = Global.FindChild<UISlider>(transform, "slider");
		spr_label = Global.FindChild<UISprite>(transform, "Sprite_Label");
		if (spr_label != null)
		{
			spr_label.gameObject.SetActive(false);
		}
		label_cost = Global.FindChild<UILabel>(transform, "Label_Cost");
		if (label_cost != null)
		{
			label_cost.gameObject.SetActive(false);
		}
	}
	void OnEnable()
	{
		if (Account.instance==null)
		{
			return;
		}
		// Outside the UIGameEnter scene and after the first play, the total comes from the running
		// level; otherwise it starts at 0.
		if (Application.loadedLevelName != "UIGameEnter" && !Account.instance.getIsFristPlay())
		{
			cardCount = MissionManager.instance.inGame.Player.LevelModel.RechargeableCard;
		}
		else
		{
			cardCount = 0;
		}
		// The slider maps the total onto 0 to 1 in units of 100, so 45 fills it to 0.45.
		slider_card.value = cardCount / 100.0f;
		label_cardCount.text = cardCount + " 元";
		label_count.text = "剩余次数： " + count;
	}

	/// <summary>
	/// 转盘旋转
	/// </summary>
	public void RoateTurntable(UISceneWidget SceneWidget)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			// With no spins left, only the notice sprite is flashed for two seconds.
			if (count <= 0)
			{
				StopCoroutine(IELabel());
				StartCoroutine(IELabel());
				return;
			}
			if (count == 5)
			{
				RotateTurnDay();
				return;
			}
			if (Pay.instance.sdk)
			{
				Pay.instance.itemIndex = "充值卡玩法转盘";
				Pay.instance.PayItem();
			}
			else
			{
				RotateTurnDay();
			}
		}
		else
		{
			if (count <= 0)
			{
				StopCoroutine(IELabel());
				StartCoroutine(IELabel());
				return;
			}
			if (count == 5)
			{
				RotateTurnDay();
				return;
			}

			// In this mode paid spins ask first. The dialog's cacelCallBack is set to the payment
			// call or, without an SDK, to a direct spin.
			uI_MakeSure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			uI_MakeSure.SetVisible(true);
			if (Pay.instance.sdk)
			{
				Pay.instance.itemIndex = "充值卡玩法转盘";
				uI_MakeSure.cacelCallBack = Pay.instance.PayItem;
			}
			else
			{
				uI_MakeSure.cacelCallBack = RotateTurnDay;
			}
			uI_MakeSure.Set("是否花费4元抽取一次？", "购  买", "取  消");
		}
	}
	public void RotateTurnDay()
	{
		Umeng.Analytics.Event("4010");
		Umeng.GA.Pay(4, Account.instance.UmengPaySource, "充值卡玩法转盘", 1, 4);
		AudioManager.instance.Lucky();
		cardTemp = RandomCard();
		// The total is raised before the wheel turns, so the next RandomCard range check already
		// sees it.
		cardCount += (int)cardTemp.x;
		StopCoroutine(IE_Turntable(cardTemp.y));
		StartCoroutine(IE_Turntable(cardTemp.y));
	}

	IEnumerator IELabel()
	{
		spr_label.gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);
		spr_label.gameObject.SetActive(false);
	}
	IEnumerator IE_Turntable(float angle)
	{
		float speed = 500.0f;

		btn_start.GetComponent<BoxCollider>().enabled = false;
		// The collider stays off until the loop ends, so a second spin cannot start mid-turn.
		count--;
		while (true)
		{
			// speed is in degrees per second. It decays 0.5 percent per frame above 100 and 0.2
			// percent at or below. From 500 it drops under 180 after about 204 frames, and after
			// that the wheel stops once its z angle is within 2 degrees of the target.
			turnable.Rotate(Vector3.forward * speed * Time.deltaTime);
			if (speed > 100)
			{
				speed *= 0.995f;
			}
			else
			{
				speed *= 0.998f;
			}
			if (speed <= 180f && Mathf.Abs(turnable.eulerAngles.z - angle) < 2)
			{
				break;
			}
			yield return 0;
		}

		label_count.text = "剩余次数： " + count;
		slider_card.value = cardCount / 100.0f;
		label_cardCount.text = cardCount + " 元";
		if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			label_cost.text = "抽取仅需肆元";
			label_cost.gameObject.SetActive(true);
		}
		else
		{
			label_cost.gameObject.SetActive(false);
		}
		UILabel t = Global.FindChild<UILabel>(btn_start.transform, "Label");
		if (t != null)
		{
			t.text = "抽 取";
		}
		btn_start.GetComponent<BoxCollider>().enabled = true;
	}

	Vector2 RandomCard()
	{
		// A slot is redrawn when adding its x would push the total above 95 or below 0, so with a
		// total of 90 a slot worth 10 is rejected. On the free first spin a slot worth 0 is also
		// redrawn.
		int slot = UnityEngine.Random.Range(0, 12);
		if (cardCount + cardInfo[slot].x > 95 || cardCount + cardInfo[slot].x < 0)
		{
			if (count == 5)
			{
				while (RandomCard().x == 0)
				{
					slot = UnityEngine.Random.Range(0, 12);
				}
			}
			return RandomCard();
		}
		else
		{
			if (count == 5)
			{
				if (cardInfo[slot].x == 0)
				{
					return RandomCard();
				}
			}
			return cardInfo[slot];
		}
	}

	void OnCloseClick(UISceneWidget en)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		// Closing away from UIGameEnter loads that scene; inside it, the panel only hides.
		if (Application.loadedLevelName != "UIGameEnter")
		{
			StartCoroutine(EnterMissionGame());
		}
		else
		{
			SetVisible(false);
		}
	}
	AsyncOperation async;
	IEnumerator EnterMissionGame()
	{
		async = Application.LoadLevelAdditiveAsync("TempLoading");
		async = Application.LoadLevelAsync("UIGameEnter");
		async.allowSceneActivation = false;
		while (async.progress < 0.9f)
		{
			yield return null;
		}
		async.allowSceneActivation = true;

		// The music switch runs only after activation is allowed, once loading has reached 0.9.
		AudioManager.instance.CloseMusic(AudioManager.instance.getLastMusicState());
		AudioManager.instance.PlayBGMLogin();
	}
}
