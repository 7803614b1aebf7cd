/*
 * VIP gift panel that browses three VIP levels, each paired with a character model id (level 1
 * with 201 up to level 3 with 203) and a gift bag definition. Start finds the widgets, shows level
 * 1 and starts a 24-hour countdown. The left and right buttons step curlevel and currId together
 * and call SetVipInfo, which swaps sprites, model and item slots and then calls CheckLevel to lay
 * out the confirm button. Confirm either goes through Pay or calls SureBuy, which raises the VIP
 * level or grants the gift bag through Account and lists the items in UI_Tips.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_VIP : UIScene {
	public delegate void CallbackDelegate();
	public event CallbackDelegate callback;
	
	private UISprite[] itemSprite = new UISprite[6];
	private UILabel[] itemLabel = new UILabel[6];
	private UISceneWidget btn_close;
	private UISceneWidget btn_sure;
	private UISceneWidget btn_left;
	private UISceneWidget btn_right;
	private UISceneWidget btn_canel;
	private UISprite[] spr_wings = new UISprite[2];
	private UISprite spr_viplevel;
	private UILabel lab_button;
	private UILabel lab_countDown;
	private UILabel lab_cost_night;
	private UILabel lab_cost_day;
	private GameObject modelParent;
	private List<GameObject> models = new List<GameObject>();
	private int modelIndex;
    /// <summary>
    /// curlevel runs 1 to 3 and stays in step with currId, 201 to 203; SetVipInfo receives curlevel
    /// - 1.
    /// </summary>
    private int currId = 201;
	private int curlevel = 1;
	private int curTime;
	private UISprite spr_tips;

    /// <summary>
    /// Online gift entries fetched in Start, each an "id,count" string; when present, gavenGift
    /// grants these instead of the local definitions.
    /// </summary>
    private string[] UmengGiftsBag;
    private GiftBagID giftBagID;
	private int vipLevlel;
	private int index;
	
	/// <summary>
	/// Looks up every widget by child name and wires the buttons; SetVipInfo and CheckLevel use the
	/// fields set here, so this runs first in Start.
	/// </summary>
	private void Attach() {
		spr_tips = Global.FindChild<UISprite>(transform, "Sprite_Tips");
		
		modelParent = Global.FindChild(transform, "personModel");
		btn_close = Global.FindChild<UISceneWidget>(transform, "ButtonClose");
        btn_close.OnMouseClick = OnCloseClick;
        btn_sure = Global.FindChild<UISceneWidget>(transform, "ButtonSure");
		btn_sure.OnMouseClick = OnSureClick;
        
		btn_canel = Global.FindChild<UISceneWidget>(transform, "ButtonCanel");
		btn_canel.OnMouseClick = OnCloseClick;
		
		// When the UmengAnalytics mode flag is on, the cancel button is hidden and the confirm
		// button centred on x = 0; CheckLevel applies the same layout rule again later.
		if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			btn_canel.gameObject.SetActive(false);
			btn_sure.transform.localPosition = new Vector3(0,btn_sure.transform.localPosition.y,btn_sure.transform.localPosition.z);
		}
		
		lab_button = Global.FindChild<UILabel>(btn_sure.transform, "Label_button");
		
		Transform tran_Items = Global.FindChild(transform,"all_items").transform;
		// Children of all_items are taken by order, each holding a Sprite and a Label, so six
		// children are needed.
		for(int i=0;i<6;i++)
		{
			itemSprite[i] = Global.FindChild<UISprite>(tran_Items.GetChild(i),"Sprite");
			itemLabel[i] = Global.FindChild<UILabel>(tran_Items.GetChild(i),"Label");
		}
		
		spr_wings[0] = Global.FindChild<UISprite>(transform,"Spritewings01");
		spr_wings[1] = Global.FindChild<UISprite>(transform,"Spritewings02");
		
		spr_viplevel = Global.FindChild<UISprite>(transform,"Sprite_viplevel");
		
		btn_left = Global.FindChild<UISceneWidget>(transform,"ButtonLeft");
		if(btn_left != null) {
			btn_left.OnMouseClick = OnLeftClick;
		}
			 
		btn_right = Global.FindChild<UISceneWidget>(transform,"ButtonRight");
		if(btn_right != null) {
			btn_right.OnMouseClick = OnRightClick;
		}

		lab_countDown = Global.FindChild<UILabel>(transform,"Label_CountDown");
		lab_cost_night = Global.FindChild<UILabel>(transform,"Label_cost_night");
		lab_cost_day = Global.FindChild<UILabel>(transform,"Label_cost_day");

		if(lab_cost_night != null) 
		{
			if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
			{
				lab_cost_night.text = "拥有VIP特权只需陆元";
				lab_cost_night.gameObject.SetActive(true);
				lab_cost_day.gameObject.SetActive(false);
			}
			else
			{
				lab_cost_day.text = "购买VIP礼包仅需6元";
				lab_cost_night.gameObject.SetActive(false);
				lab_cost_day.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Starts on curlevel 1 and model 201, so the switch picks BAG_VIP1; that bag id and its name
	/// are passed to UmengAnalytics to fetch the online gift list.
	/// </summary>
	protected override void Start() {
		Attach();
		SetVipInfo(curlevel-1,currId);
		SetCountTime();

		switch(curlevel - 1)
		{
			case 0: 
				giftBagID = GiftBagID.BAG_VIP1;
			break;
			
			case 1: 
				giftBagID = GiftBagID.BAG_VIP2;
			break;
			
			case 2: 
				giftBagID = GiftBagID.BAG_VIP3;
			break;
		}

		UmengGiftsBag = MonoSingleton<UmengAnalytics>.Instance.GetOnlineGiftByUmeng(giftBagID,giftBagID.ToString());
	}

	/// <summary>
	/// level is zero-based, 0 to 2; the logo sprite counts down, e.g. level 0 uses Ui_Vip_logo7 and
	/// level 2 uses Ui_Vip_logo5.
	/// </summary>
	protected void SetVipInfo(int level,int personId) {
		List<GiftBagDef> list = null;
		spr_viplevel.spriteName = "Ui_Vip_logo" + (7-level);

		// Each level sets the wing and tips sprites and picks gift definition 8, 9 or 10; any
		// other level leaves list null and the item slots untouched.
		switch(level) {
			case 0:
				spr_wings[0].spriteName = string.Empty;
				spr_wings[1].spriteName = string.Empty;
				spr_tips.spriteName = "Big";
				list = GiftBagDefManager.instance.getDef(8);
				break;
			case 1:
				spr_wings[0].spriteName = "Ui_Vip_logo3";
				spr_wings[1].spriteName = "Ui_Vip_logo3";
				spr_tips.spriteName = "Great";
				list = GiftBagDefManager.instance.getDef(9);
				break;
			case 2:
				spr_wings[0].spriteName = "Ui_Vip_logo4";
				spr_wings[1].spriteName = "Ui_Vip_logo4";
				spr_tips.spriteName = "Super";
				list = GiftBagDefManager.instance.getDef(10);
				break;
		}

		GameObject model;
        GameObject prefabObject = null;

		// The prefab name is 2 followed by the person id, e.g. 2201 for model 201, read from the
		// asset bundle when its flag is set, else from Resources/UIPlayerModel.
		if (LoadAssetsBundle.instance.GetLoadAssetsFlag())
        {
			prefabObject = (GameObject)LoadAssetsBundle.instance.GetAssets("2" + personId.ToString());
        }
        else
        {
            prefabObject = (GameObject)Resources.Load("UIPlayerModel/2" + personId.ToString());
        }
        // HasModel hides all cached models and re-shows a match, so a model is instantiated on its
        // first visit and later visits only toggle it.
        if (!HasModel(prefabObject))
        {
            model = Instantiate(prefabObject);
            model.transform.parent = modelParent.transform;
            model.transform.localPosition = Vector3.zero;
            // Every child transform takes this panel's layer, so the whole model shares the
            // panel's layer.
            model.transform.localScale = Vector3.one * 100;
            model.transform.localEulerAngles = Vector3.up * 180;
			Transform[] all = model.GetComponentsInChildren<Transform>();
			for(int i=0;i<all.Length;i++)
			{
				all[i].gameObject.layer = gameObject.layer;
			}
            models.Add(model);
        }

		// All six slots are hidden first and then up to six are shown, so slots left from a longer
		// list do not stay visible.
		if(list != null) {
			for(int i=0;i<6;i++) {
				itemSprite[i].gameObject.SetActive(false);
				itemLabel[i].gameObject.SetActive(false);
			}

			int length = list.Count > 6 ? 6 : list.Count;
			for(int i=0;i<length;i++) {
				itemSprite[i].spriteName = UIManager.ItemIdToSpriteName(list[i].m_item_id);
				itemLabel[i].text = "x" + list[i].m_item_count;

				itemSprite[i].gameObject.SetActive(true);
				itemLabel[i].gameObject.SetActive(true);
			}
		}

		CheckLevel();
	}

    /// <summary>
    /// Deactivates every cached model, then activates and reports the first whose name contains the
    /// prefab name; instances carry the prefab name plus Unity's (Clone) suffix, so Contains
    /// matches them.
    /// </summary>
    private bool HasModel(GameObject go)
    {
        for (int i = 0; i < models.Count; i++)
        {
            models[i].SetActive(false);
        }

        for (int i = 0; i < models.Count; i++)
        {
            if (models[i].name.Contains(go.name))
            {
                models[i].SetActive(true);
                return true;
            }
        }

        return false;
    }

	private void OnCloseClick(UISceneWidget ue) {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        SetVisible(false);
    }

    /// <summary>
    /// Invokes the callback and clears it, so each subscription is notified on one disable only.
    /// </summary>
    private void OnDisable()
    {
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }

    private void OnLeftClick(UISceneWidget ue) {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Going left from level 1 wraps to level 3 only when the account's VIP level is 3; setting
        // 4 and 204 before the decrement lands on 3 and 203.
        if (curlevel <= 1)
        {
            if (Account.instance.getVip_level() != 3)
            {
                return;
            }
            currId = 204;
            curlevel = 4;
        }
        curlevel--;
        currId--;
		SetVipInfo(curlevel-1,currId);
	}

	private void OnRightClick(UISceneWidget ue) {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Going right needs curlevel not above the account's VIP level, e.g. with VIP level 1 the
        // view reaches level 2 but no further. From level 3 it wraps to 1 by setting 0 and 200
        // before the increment.
        if (curlevel - Account.instance.getVip_level() > 0)
        {
            return;
        }
		if(curlevel >= 3) {
            currId = 200;
			curlevel = 0;
		}
		curlevel++;
        currId++;
		SetVipInfo(curlevel-1,currId);
	}

	/// <summary>
	/// When the account's VIP level covers curlevel, the confirm button is centred with cancel
	/// hidden, and its collider is disabled if GetVIPGift reports true for this level. Otherwise
	/// the button stays clickable and, outside mode, sits at x = 104 beside the cancel button.
	/// </summary>
	private void CheckLevel() {
		if(Account.instance.getVip_level() >= curlevel) {
			if(Account.instance.GetVIPGift(curlevel - 1)) {
				lab_button.text = "已领取";
				btn_sure.transform.localPosition = new Vector3(0,btn_sure.transform.localPosition.y,btn_sure.transform.localPosition.z);
				btn_canel.gameObject.SetActive(false);
				btn_sure.collider.enabled = false;
			}else {
				btn_sure.collider.enabled = true;
				btn_canel.gameObject.SetActive(false);
				lab_button.text = "立即领取";
				btn_sure.transform.localPosition = new Vector3(0,btn_sure.transform.localPosition.y,btn_sure.transform.localPosition.z);
			}
		}else {
			btn_sure.collider.enabled = true;

			if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
			{
				btn_canel.gameObject.SetActive(false);
				lab_button.text = "立即获得";
				btn_sure.transform.localPosition = new Vector3(0,btn_sure.transform.localPosition.y,btn_sure.transform.localPosition.z);
			}
			else
			{
				lab_button.text = "购 买";
				btn_canel.gameObject.SetActive(true);
				btn_sure.transform.localPosition = new Vector3(104,btn_sure.transform.localPosition.y,btn_sure.transform.localPosition.z);
			}
		}
	}

	private void OnSureClick(UISceneWidget ue) {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		if(Pay.instance.sdk){
			Pay.instance.itemIndex = "VIP";  
			Pay.instance.PayItem();
		}else{ 
        	SureBuy();
		}
	}
	
	private void CancelBuy() {
        
        GameObject tempCenter = Global.FindChild(transform,"Center");
		if(tempCenter != null)
		{
			tempCenter.SetActive(true);
		}
	}

	/// <summary>
	/// The tip arrays hold seven entries: slot 0 for the single item 201, 202 or 203, granted when
	/// GetVIPGift is false for the level, and slots 1 to 6 for bag items. Online entries replace
	/// the local ids and counts, but the number granted is min(6, list.Count) from the local list.
	/// </summary>
	private void gavenGift()
	{
		List<GiftBagDef> list = null;
		switch(curlevel - 1) {
			case 0:
				list = GiftBagDefManager.instance.getDef(8);
				break;
			case 1:
				list = GiftBagDefManager.instance.getDef(9);
				break;
			case 2:
				list = GiftBagDefManager.instance.getDef(10);
				break;
		}
		if(UmengGiftsBag != null)
		{
            for(int j=0;j<UmengGiftsBag.Length;j++)
			{
				// The count after the comma is shown on the matching slot label, e.g. an entry
				// 101,5 shows x5.
				itemLabel[j].text = "x" + int.Parse(UmengGiftsBag[j].Split(new char[]{','})[1]);
			}
            string[] str = new string[7];
			int[] cutinfo = new int[7];
            if (!Account.instance.GetVIPGift(curlevel - 1))
            {
                switch (curlevel - 1)
                {
                    case 0:
				        int tempitem = 201;
				        Account.instance.gavenItem(tempitem, 1);
                        str[0] = UIManager.IdToName(tempitem);
                        cutinfo[0] = 1;
				        break;
				
			        case 1:
				        int tempitem_0 = 202;
				        Account.instance.gavenItem(tempitem_0, 1);
                        str[0] = UIManager.IdToName(tempitem_0);
                        cutinfo[0] = 1;
				        break;
				
			        case 2:
				        int tempitem_1 = 203;
				        Account.instance.gavenItem(tempitem_1, 1);
                        str[0] = UIManager.IdToName(tempitem_1);
                        cutinfo[0] = 1;
				        break;
                }
            }
			Account.instance.SetVIPGift(curlevel - 1,false);
			
			int length = list.Count > 6 ? 6 : list.Count;
			for(int i=0;i<length;i++) 
			{
				int temp = int.Parse(UmengGiftsBag[i].Split(new char[]{','})[0]);
				int temp_0 = int.Parse(UmengGiftsBag[i].Split(new char[]{','})[1]);
				Account.instance.gavenItem(temp,temp_0);
                str[i + 1] = UIManager.IdToName(temp);
                cutinfo[i + 1] = temp_0;
			}

			Account.instance.setM_save_f(true);
			UI_tips ut =MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
			ut.SetVisible(true);
			ut.PopUpTips(str, cutinfo);
		}
		else if(list != null)
        {
            string[] str = new string[7];
            int[] cutinfo = new int[7];
            if (!Account.instance.GetVIPGift(curlevel - 1))
            {
                switch (curlevel - 1)
                {
                    case 0:
                        int tempitem = 201;
                        Account.instance.gavenItem(tempitem, 1);
                        str[0] = UIManager.IdToName(tempitem);
                        cutinfo[0] = 1;
                        break;
                    case 1:
                        int tempitem_2 = 202;
                        Account.instance.gavenItem(tempitem_2, 1);
                        str[0] = UIManager.IdToName(tempitem_2);
                        cutinfo[0] = 1;
                        break;
                    case 2:
                        int tempitem_3 = 203;
                        Account.instance.gavenItem(tempitem_3, 1);
                        str[0] = UIManager.IdToName(tempitem_3);
                        cutinfo[0] = 1;
                        break;
                }
            }
            Account.instance.SetVIPGift(curlevel - 1, false);
			
			// Without online data, ids and counts come from the local definitions, with the same
			// seven-slot layout for the popup.
			int length = list.Count > 6 ? 6 : list.Count;
			for(int i=0;i<length;i++) {
				int temp = list[i].m_item_id;
				int temp2 = list[i].m_item_count;
				Account.instance.gavenItem(temp,temp2);
                str[i + 1] = UIManager.IdToName(temp);
                cutinfo[i + 1] = temp2;
			}

			Account.instance.setM_save_f(true);
			UI_tips ut =MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
			ut.SetVisible(true);
			ut.PopUpTips(str, cutinfo);
		}
	}	
	
	/// <summary>
	/// Re-shows the model SureBuy just hid; if addVip_level accepts curlevel, SureBuy runs again,
	/// and that pass grants the gift if getVip_level now reaches curlevel.
	/// </summary>
	private void BecameVIP(){     
		HideModles(true);
		if(Account.instance.addVip_level(curlevel)) SureBuy();
	}
	
	private void Cancel() {
		HideModles(true);
	}
	
	/// <summary>
	/// With false, records the index of the last active model and hides it; with true, re-activates
	/// models[index] without searching, relying on the index from an earlier false call (0
	/// otherwise).
	/// </summary>
	private void HideModles(bool b = false) {
		if(!b) {
			for(int i=0;i<models.Count;i++) {
				if(models[i].activeSelf) {
					index = i;
				}
			}
		}
		models[index].SetActive(b);
	}
	
	/// <summary>
	/// Defaults give 24 hours, 86400 seconds; CountDown first runs after 0.1 s and then every
	/// second.
	/// </summary>
	public void SetCountTime(int hour=24,int minute=0,int seconds=0) {
		curTime = hour * 3600 + minute * 60 + seconds;
		InvokeRepeating("CountDown", 0.1f, 1f);
	}

	private void CountDown() {
		// curTime is passed by ref so Global.GetCountTime can update it; the repetition is
		// cancelled once it drops below 1.
		lab_countDown.text = Global.GetCountTime(ref curTime,1);
		if(curTime < 1){
			CancelInvoke("CountDown");
		}
	}

	private void OnCancel(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		btn_sure.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Sends the analytics event and a 6.0 payment record for the viewed level. An account below
	/// curlevel goes through BecameVIP; otherwise the gift is granted, levels 1 and 2 step right
	/// through OnRightClick with its VIP-level check, and level 3 refreshes the button and closes
	/// the panel.
	/// </summary>
	public void SureBuy(){

		switch (curlevel)
		{
			case 1: Umeng.Analytics.Event("4003");
                    Umeng.GA.Pay(6.0, Account.instance.UmengPaySource, "VIP1",1,6.0);
                    break;
			case 2: Umeng.Analytics.Event("4004");
                    Umeng.GA.Pay(6.0, Account.instance.UmengPaySource, "VIP2", 1, 6.0);
                    break;
			case 3: Umeng.Analytics.Event("4005");
                    Umeng.GA.Pay(6.0, Account.instance.UmengPaySource, "VIP3", 1, 6.0);
                    break;
		}
		if(Account.instance.getVip_level() < curlevel) {
			HideModles(false);
			BecameVIP();
		}else{
			gavenGift();
			if(curlevel < 3) {
				OnRightClick(btn_right);
			}else {
				CheckLevel();
				if(curlevel == 3) SetVisible(false);
			}
		}
        GameObject tempCenter = Global.FindChild(transform, "Center");
        if (tempCenter != null)
        {
            tempCenter.SetActive(true);
        }
		btn_sure.gameObject.SetActive(true);
	}
}
