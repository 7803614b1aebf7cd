/// <summary>
/// 签到界面.
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Sign : UIScene {
	private UISceneWidget btn_sure;
	private UISceneWidget btn_close;
	private UI_MakeSure ui_makesure;
	/// <summary>
	/// Seven slots, one per sign-in day; index i holds day i+1.
	/// </summary>
	UISprite[] spr_Item = new UISprite[7];
	UILabel[] m_lab_items = new UILabel[7];
	UISprite[] spr_Sign = new UISprite[7];
	UILabel label_light;
	/// <summary>
	/// Wires the close and confirm buttons, then looks up each day slot's sprite, count label and
	/// signed marker. AllItems must have at most seven children, named Item01 to Item07.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		//初始化按钮
		btn_close = Global.FindChild<UISceneWidget>(transform, "Btn_Close");
		if (btn_close != null)
		{
			btn_close.OnMouseClick = OnCloseClick;
		}
		
		//确定按钮
		btn_sure = Global.FindChild<UISceneWidget>(transform,"Btn_Sure");
		if(btn_sure != null)
		{
			btn_sure.OnMouseClick = OnSureClick;
		}
		//道具图标
		Transform tr = Global.FindChild<Transform>(transform,"AllItems");
		int childnum = tr.childCount;
		for(int i = 0; i < childnum; i++)
		{
			Transform tri = Global.FindChild<Transform>(tr, "Item0" + (i + 1).ToString());
			spr_Item[i] = tri.GetComponentInChildren<UISprite>();
			m_lab_items[i] = Global.FindChild<UILabel>(tri, "itemLabel");
			spr_Sign[i] = Global.FindChild<UISprite>(tri, "Sprite_Signed");
			// Markers start hidden; initUI and SetSignedUI decide which ones to show.
			spr_Sign[i].enabled = false;
		}
		//闪烁
		label_light = Global.FindChild<UILabel>(transform, "Label_light");
		if(label_light != null)
		{
			if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
			{
				label_light.text = "签到领取奖励资费陆元";
				label_light.gameObject.SetActive(true);
			}
			else
			{
				label_light.gameObject.SetActive(false);
			}
		}
	}
	protected override void Start()
	{
		base.Start();
		initUI();
		// A new calendar day, or fristSign being set, resets the sign state. The date is stored
		// only when fristSign is false; then fristSign and the sign flag are cleared and DayReset
		// runs. On the same day, the panel hides if today is already signed or if signBagDisplay
		// is false.
		if(Account.instance.getLastSignDateTime().Date != System.DateTime.Now.Date
		   ||Account.instance.fristSign)
		{
			if(!Account.instance.fristSign)
			{
				Account.instance.setLastSignDateTime(System.DateTime.Now);
			}
			Account.instance.fristSign = false;
			Account.instance.setIsSign(false);
			Account.instance.DayReset();
		}
		else if(Account.instance.getIsSign())
		{
			gameObject.SetActive(false);
		}
		else if(!Account.instance.signBagDisplay)
		{
			gameObject.SetActive(false);
		}
		// With GetMode false the scene is hidden through SetVisible, whatever the branches above
		// did.
		if(!MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			SetVisible(false);
		}
	}
	public void OnEnable()
	{
	}
	/// <summary>
	/// Marks the days before the given one as signed, so day 4 lights slots 0 to 2. A value past 7
	/// wraps to 1, which lights none, as does 0 or below.
	/// </summary>
	void SetSignedUI(int day)
	{
		if(day > 7)
		{
			day = 1;
		}
		for(int i = 0; i < day - 1; i++)
		{
			spr_Sign[i].enabled = true;
		}
	}
	/// <summary>
	/// Day label for 1 to 7 only.
	/// </summary>
	string intToString(int day)
	{
		switch(day)
		{
		case 1:
			return "第一天";
		case 2:
			return "第二天";
		case 3:
			return "第三天";
		case 4:
			return "第四天";
		case 5:
			return "第五天";
		case 6:
			return "第六天";
		case 7:
			return "第七天";
		}
		return string.Empty;
	}
	/// <summary>
	/// Clears every marker and fills each slot from its day's gift definition, using only the first
	/// entry's item and count. It then lights the past days from the account's sign count.
	/// </summary>
	void initUI()
	{
		for(int i = 0; i < 7; i++)
		{
			spr_Sign[i].enabled = false;
			
			List<GiftBagDef> gift = null;
			// Each case passes its own day number, so slot i reads getDef(i+1).
			switch (i + 1)
			{
			case 1:
				gift = GiftBagDefManager.instance.getDef(1);
				break;
			case 2:
				gift = GiftBagDefManager.instance.getDef(2);
				break;
			case 3:
				gift = GiftBagDefManager.instance.getDef(3);
				break;
			case 4:
				gift = GiftBagDefManager.instance.getDef(4);
				break;
			case 5:
				gift = GiftBagDefManager.instance.getDef(5);
				break;
			case 6:
				gift = GiftBagDefManager.instance.getDef(6);
				break;
			case 7:
				gift = GiftBagDefManager.instance.getDef(7);
				break;
			}
			if(gift != null && gift.Count > 0)
			{
					spr_Item[i].spriteName = UIManager.ItemIdToSpriteName(gift[0].m_item_id);
					m_lab_items[i].text = "x" + gift[0].m_item_count;
			}
		}
		SetSignedUI(Account.instance.getSignCount());
	}
	//确定按
	void OnSureClick(UISceneWidget ue)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		// With GetMode true, pays through Pay when its sdk flag is set and otherwise signs
		// directly. With it false, a confirm dialog offers the gift for the current sign count.
		if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			if(Pay.instance.sdk)
			{
				Pay.instance.itemIndex = "签到礼包";
				Pay.instance.PayItem();
			}
			else
			{
				DoSign();
			}
		}
		else
		{
			List<GiftBagDef> gift = null;
			switch (Account.instance.getSignCount())
			{
			case 1:
				gift = GiftBagDefManager.instance.getDef(1);
				break;
			case 2:
				gift = GiftBagDefManager.instance.getDef(2);
				break;
			case 3:
				gift = GiftBagDefManager.instance.getDef(3);
				break;
			case 4:
				gift = GiftBagDefManager.instance.getDef(4);
				break;
			case 5:
				gift = GiftBagDefManager.instance.getDef(5);
				break;
			case 6:
				gift = GiftBagDefManager.instance.getDef(6);
				break;
			case 7:
				gift = GiftBagDefManager.instance.getDef(7);
				break;
			}
			ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			ui_makesure.SetVisible(true);
			// The dialog text is set only when a gift exists for the current sign count.
			if(gift != null && gift.Count > 0)
			{
				ui_makesure.Set("是否花费6元购买？\n" + intToString(Account.instance.getSignCount()) + "签到礼包" + UIManager.IdToName(gift[0].m_item_id) + "x" + 
				                gift[0].m_item_count.ToString(), "购 买", "取 消", null);
			}
			if(Pay.instance.sdk)
			{
				Pay.instance.itemIndex = "签到礼包";
				// The pay or sign action goes to cacelCallBack, and CanleBuy goes to callback.
				ui_makesure.cacelCallBack = Pay.instance.PayItem;
			}
			else
			{
				ui_makesure.cacelCallBack = DoSign;
			}
			ui_makesure.callback = CanleBuy;
		}
	}
	/// <summary>
	/// Closes the panel without signing and clears fristSign and signBagDisplay, so on the same day
	/// Start hides it. It then opens UI_Gift.
	/// </summary>
	void CanleBuy()
	{
		Account.instance.fristSign = false;
		Account.instance.signBagDisplay = false;
		gameObject.SetActive(false);
		MonoSingleton<UIManager>.Instance.GetUI<UI_NewGift>("UI_Gift").SetVisible(true);
	}
	/// <summary>
	/// Sends analytics events, grants the gift for the current sign count, then advances the count
	/// by one, marks today signed and refreshes UI_Mode.
	/// </summary>
	public void DoSign()
	{
			Umeng.Analytics.Event("4012");
			Umeng.GA.Pay(6, Account.instance.UmengPaySource, "签到礼包", 1, 6);
		List<GiftBagDef> gift = null;
		// giftID stays 0 and gift stays null when the sign count is outside 1 to 7.
		GiftBagID giftID = 0;
		switch (Account.instance.getSignCount())
		{
		case 1:
			gift = GiftBagDefManager.instance.getDef(1);
			giftID = GiftBagID.BAG_1DAY;
			break;
		case 2:
			gift = GiftBagDefManager.instance.getDef(2);
			giftID = GiftBagID.BAG_2DAY;
			break;
		case 3:
			gift = GiftBagDefManager.instance.getDef(3);
			giftID = GiftBagID.BAG_3DAY;
			break;
		case 4:
			gift = GiftBagDefManager.instance.getDef(4);
			giftID = GiftBagID.BAG_4DAY;
			break;
		case 5:
			gift = GiftBagDefManager.instance.getDef(5);
			giftID = GiftBagID.BAG_5DAY;
			break;
		case 6:
			gift = GiftBagDefManager.instance.getDef(6);
			// Day 6 also lights slot 5 straight away.
			spr_Sign[5].enabled = true;
			giftID = GiftBagID.BAG_6DAY;
			break;
		case 7:
			gift = GiftBagDefManager.instance.getDef(7);
			giftID = GiftBagID.BAG_7DAY;
			break;
		}
		// An online gift, when one is returned, takes precedence: its first entry is parsed as an
		// "id,count" pair, while the tip still names the local gift.
		string[] strOnLine = MonoSingleton<UmengAnalytics>.Instance.GetOnlineGiftByUmeng(giftID,giftID.ToString());
		if(strOnLine != null)
		{
			Account.instance.gavenItem(int.Parse(strOnLine[0].Split(',')[0]),int.Parse(strOnLine[0].Split(',')[1]));
			Account.instance.setM_save_f(true);
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").SetVisible(true);
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").callback = Gift;
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").PopUpTips(
						UIManager.IdToName(gift[0].m_item_id),gift[0].m_item_count);
		}
		else if(gift != null && gift.Count > 0)
		{
			Account.instance.gavenItem(gift[0].m_item_id,gift[0].m_item_count);
			Account.instance.setM_save_f(true);
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").SetVisible(true);
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").callback = Gift;
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").PopUpTips(
						UIManager.IdToName(gift[0].m_item_id),gift[0].m_item_count);
		}
		Account.instance.fristSign = false;
		// The count advances after the grant, so the next sign-in uses the next day's definition.
		Account.instance.setSignCount(Account.instance.getSignCount() + 1);
		Account.instance.setIsSign(true);
		Account.instance.signBagDisplay = false;
		MonoSingleton<UIManager>.Instance.GetUI<UIMode>("UI_Mode").refreshUI();
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Clears the same flags as CanleBuy; UI_Gift opens only when GetMode is true.
	/// </summary>
	void OnCloseClick(UISceneWidget ue)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		Account.instance.fristSign = false;
		Account.instance.signBagDisplay = false;
		gameObject.SetActive(false);
		if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			MonoSingleton<UIManager>.Instance.GetUI<UI_NewGift>("UI_Gift").SetVisible(true);
		}
	}
	/// <summary>
	/// Runs as the tip's callback after a grant; it opens UI_Gift only when GetMode is true.
	/// </summary>
	void Gift()
	{
		if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			MonoSingleton<UIManager>.Instance.GetUI<UI_NewGift>("UI_Gift").SetVisible(true);
		}
	}
}
