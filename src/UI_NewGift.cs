/*
 * Drives the new-player gift popup. Awake binds the buttons, labels and four item slots, Start
 * fills the slots from gift bag definition 11 and may take counts from the remote list, and
 * OnEnable relabels the two buttons from the UmengAnalytics mode flag. Depending on that flag and
 * Pay.instance.sdk, a click starts an SDK purchase, grants the gift directly, or just closes the
 * popup. Direct grants go through gavenGift, which reads the same UmengGiftsBag that Start loaded,
 * so the granted items match the displayed ones; afterwards the account is saved, the popup is
 * hidden and UI_Mode is refreshed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_NewGift : UIScene
{	
	UISceneWidget btn_close;
	UISceneWidget btn_blackmask;
	
	UISceneWidget btn_cancel;
	UISceneWidget btn_sure;
	
	UILabel lab_get;
	UILabel lab_double;
	
	UILabel label_price;
	UISprite spr_back;
	
	UI_MakeSure ui_makesure;
	
	UISprite[] m_spr_items = new UISprite[4];
	UILabel[] m_lab_items = new UILabel[4];
	
	UILabel lab_left, lab_mid, lab_right;
	UISceneWidget btn_mid;
	
	/// <summary>
	/// Holds remote gift entries as "id,count" strings, or null when the online config has no list
	/// for this bag; when it is set, its values override the local definition.
	/// </summary>
	string[] UmengGiftsBag;
	
	protected override void Awake()
	{
		btn_close = Global.FindChild<UISceneWidget>(transform, "Button_close");
		btn_blackmask = Global.FindChild<UISceneWidget>(transform, "Sprite_blackmask");
		btn_cancel = Global.FindChild<UISceneWidget>(transform, "Button_get");
		btn_sure = Global.FindChild<UISceneWidget>(transform, "Button_double");
		
		// lab_get belongs to Button_get (btn_cancel) and lab_double belongs to Button_double
		// (btn_sure).
		lab_get = btn_cancel.GetComponentInChildren<UILabel>();
		lab_double = btn_sure.GetComponentInChildren<UILabel>();
		
		if(btn_close != null){
			btn_close.OnMouseClick = this.OnCloseClick;
		}
		
		if(btn_blackmask != null){
			btn_blackmask.OnMouseClick = this.OnCloseClick;
		}
		
		if(btn_cancel != null){
			btn_cancel.OnMouseClick = this.OnCancelClick;
		}
		
		if(btn_sure != null){
			btn_sure.OnMouseClick = this.OnSureClick;
		}
		
		Transform allItems = Global.FindChild<Transform>(transform, "allitem");
		for(int i = 0; i < 4; ++i){
			// The slots are named item01 to item04 under allitem.
			Transform childTrans = Global.FindChild<Transform> (allItems, "item0" + (i+1).ToString());
			m_spr_items[i] = Global.FindChild<UISprite>(childTrans, "itemSprite");
			m_lab_items[i] = Global.FindChild<UILabel>(childTrans, "itemLabel");
		}
		
		ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
		
		label_price = Global.FindChild<UILabel>(transform, "Label_price");
		 if(label_price != null)
		{
			label_price.gameObject.SetActive(false);
		}
		
		spr_back = Global.FindChild<UISprite>(transform,"Sprite_back");
	}
	
	// Use this for initialization
	protected override void Start()
	{
		for(int i = 0; i < 4; ++i){
			m_spr_items[i].gameObject.SetActive(false);
			m_lab_items[i].gameObject.SetActive(false);
		}
		
		List<GiftBagDef> defList = GiftBagDefManager.instance.getDef(11);
        UmengGiftsBag = MonoSingleton<UmengAnalytics>.Instance.GetOnlineGiftByUmeng(GiftBagID.BAG_NEW,"NewGift");
		if (defList != null)
		{
			// At most four definitions are shown and any extra ones are ignored; slots past
			// defList.Count stay hidden by the loop above.
			for (int i = 0, max = defList.Count > 4 ? 4 : defList.Count; i < max; ++i)
			{
				m_spr_items[i].spriteName = UIManager.ItemIdToSpriteName(defList[i].m_item_id);
                if (UmengGiftsBag != null)
                {
                    // Takes the count after the comma, so the entry "301,5" shows x5. The sprite
                    // still comes from defList, and UmengGiftsBag needs at least as many entries
                    // as this loop runs.
                    m_lab_items[i].text = "x" + UmengGiftsBag[i].Split(new char[] { ',' })[1];
                }
                else
                {
				    m_lab_items[i].text = "x" + defList[i].m_item_count.ToString();
                }
				
				m_spr_items[i].gameObject.SetActive(true);
				m_lab_items[i].gameObject.SetActive(true);
			}			
		}
	}
	
	void OnEnable()
	{
		btn_cancel.GetComponent<BoxCollider>().enabled = true;
		// With the mode on, the buttons read as claim and double-claim and the price is shown;
		// with it off, they read as cancel and buy and the price is hidden.
		if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			lab_double.text = "双倍领取";
			lab_get.text = "领  取";
			label_price.gameObject.SetActive(true);
			spr_back.spriteName = "Ui_World_Have";

		}
		else
		{
			lab_double.text = "购  买";
			lab_get.text = "取  消";
			label_price.gameObject.SetActive(false);
			spr_back.spriteName = "Ui_World_8yuan";
		}
	}
	
	void OnCloseClick(UISceneWidget ue)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		SetVisible(false);
	}

	/// <summary>
	/// Grants the single gift through GetOneGift.
	/// </summary>
	public void pay()
	{
		if(MonoSingleton<UmengAnalytics>.Instance.GetMode()){
			GetOneGift();
			}
		else
		{
			GetOneGift();
		}
	}
	void OnCancelClick(UISceneWidget ue)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		// With the mode on, this is the single-claim button: it pays through the SDK when one is
		// present and otherwise grants directly. With the mode off, it only closes the popup.
		if(MonoSingleton<UmengAnalytics>.Instance.GetMode()){
			if(Pay.instance.sdk){
			Pay.instance.itemIndex = "新手礼包";
			Pay.instance.PayItem();
			}
			else
			{
				GetOneGift();
			}
		}
		else{
		    SetVisible(false);

		}
		
	}

	public void GetOneGift()
	{
		// The flag is set before CheckGift reads it back through GetNoviceGift to relabel the
		// buttons and lock their colliders.
		Account.instance.SetNoviceGift(true,false);
		Account.instance.addOwnerGiftbag(12);
		gavenGift(1);
		CheckGift();
		Account.instance.setM_save_f(true);
		SetVisible(false);
		MonoSingleton<UIManager>.Instance.GetUI<UIMode>("UI_Mode").refreshUI();
	}

	void OnSureClick(UISceneWidget ue)
	{
		// These analytics events are sent on every click, before it is known whether a purchase
		// completes.
		Umeng.Analytics.Event("4007");
		Umeng.GA.Pay(8, Account.instance.UmengPaySource, "新手礼包", 1, 8);
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        if (Pay.instance.sdk)
        {
            Pay.instance.itemIndex = "新手礼包";
            Pay.instance.PayItem();
        }
        else
        {
            if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
            {
				// Double grant: gavenGift(2) doubles every count, and unlike GetOneGift this path
				// does not call CheckGift.
				Account.instance.SetNoviceGift(false,false);
				Account.instance.addOwnerGiftbag(12);
				gavenGift(2);
				Account.instance.setM_save_f(true);
				SetVisible(false);
				MonoSingleton<UIManager>.Instance.GetUI<UIMode>("UI_Mode").refreshUI();
			}
			else
			{
				GetOneGift();
			}
        }
    }

    /// <summary>
    /// 赠送道具
    /// </summary>
    /// <param name="_scale"></param>
    void gavenGift(int _scale)
    {
        // _scale multiplies each count; with a scale of 2, a definition count of 3 becomes 6 both
        // in the account and in the tip popup.
        List<GiftBagDef> defList = GiftBagDefManager.instance.getDef(11);
        if (defList != null)
        {
            string[] itemName = new string[4];
            int[] itemNum = new int[4];
            for (int i = 0, max = defList.Count > 4 ? 4 : defList.Count; i < max; ++i)
            {
                int ItemID;
                int ItemCount;
                if (UmengGiftsBag != null)
                {
                    // Remote entries use the form "id,count", and nothing here catches an
                    // int.Parse failure on a malformed entry.
                    ItemID = int.Parse(UmengGiftsBag[i].Split(new char[] { ',' })[0]);
                    ItemCount = int.Parse(UmengGiftsBag[i].Split(new char[] { ',' })[1]) * _scale;
                }
                else
                {
                    ItemID = defList[i].m_item_id;
                    ItemCount = defList[i].m_item_count * _scale;
                }
                Account.instance.gavenItem(ItemID,ItemCount);

                itemName[i] = UIManager.IdToName(ItemID);
                itemNum[i] = ItemCount;
            }
			
			// Shows the granted names and counts through UI_tips, which plays them one after
			// another.
			MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").SetVisible(true);
            MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").PopUpTips(itemName, itemNum);
        }
    }

	/// <summary>
	/// 检查显示
	/// </summary>
	void CheckGift()
    {
		if(Account.instance == null)
			return;
        // A nonzero value means claimed; each button is locked and relabelled independently.
        bool free_f = (Account.instance.GetNoviceGift(true) != 0);
        bool mode_f = (Account.instance.GetNoviceGift(false) != 0);		

        if (free_f)
        {
			btn_cancel.collider.enabled = false;
            lab_get.text = "已领取";
        }
        else
        {
			btn_cancel.collider.enabled = true;
			lab_get.text = "领取";
        }

        if (mode_f)
        {
			btn_sure.collider.enabled = false;
            lab_double.text = "已领取";
        }
        else
        {
			btn_sure.collider.enabled = true;
            lab_double.text = "双倍领取";
        }
     }
}
