/*
 * Shows a timed gift. An icon button opens the TimeGift panel and fills three item slots through
 * GiftBagControl, and the panel's buy button either starts an SDK purchase or buys through
 * GiftBagControl directly. Awake fixes the button text, the button position and which price label
 * is visible, all from the UmengAnalytics mode flag. Closing the panel or calling buyFail brings
 * the icon back, and in the UIChoose scene the book colliders are disabled while the panel is open
 * and re-enabled when it closes. SetTimeLabel pushes one countdown string to both the icon label
 * and the panel label.
 */
using UnityEngine;

public class UI_TimeGift : UIScene
{
	UI_MakeSure ui_makesure;
	
	UISceneWidget btn_timeGift;
	UISceneWidget btn_close;
	
	UISceneWidget btn_sure;
	UISceneWidget btn_canel;
	UILabel lab_iconTime;
	UILabel lab_boxTime;
	UILabel lab_sureButton;

	UISprite[] m_spr_item = new UISprite[3];
	UILabel[] m_lab_item = new UILabel[3];
	
	UILabel lab_cost_night;
	UILabel lab_cost_day;
	GameObject TimeGift;
	
	protected override void Awake ()
	{
		TimeGift = Global.FindChild(transform, "TimeGift");
		btn_timeGift = Global.FindChild<UISceneWidget>(transform, "Btn_Gift");
		if( btn_timeGift != null )
		{
			btn_timeGift.OnMouseClick = this.OnIconClick;
		}
		
		btn_sure = Global.FindChild<UISceneWidget>(TimeGift.transform, "Btn_Sure");
		if( btn_sure != null )
		{
			btn_sure.OnMouseClick = this.OnSureClick;
			lab_sureButton = Global.FindChild<UILabel>(btn_sure.transform, "Label");

        
			// With the mode on, the cancel button is hidden below, so the buy button is centred at
			// x 0; with it off, the button moves to x 81 beside cancel. Its y and z stay the same
			// in both cases.
			if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
			{
				lab_sureButton.text = "立即拥有";
				btn_sure.transform.localPosition = new Vector3(0, btn_sure.transform.localPosition.y, btn_sure.transform.localPosition.z);
			}
			else
			{
				btn_sure.transform.localPosition = new Vector3(81, btn_sure.transform.localPosition.y, btn_sure.transform.localPosition.z);
				lab_sureButton.text = "购 买";
			}
		}
		
		btn_close = Global.FindChild<UISceneWidget>(TimeGift.transform, "Btn_Close");
		if( btn_close != null)
		{
			btn_close.OnMouseClick = this.OnCloseClick;
		}
		
		btn_canel = Global.FindChild<UISceneWidget>(TimeGift.transform, "Btn_Canel");
		if( btn_canel != null)
		{
			btn_canel.OnMouseClick = this.OnCloseClick;	
			if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
			{
				btn_canel.gameObject.SetActive(false);
			}
					
		}
		
		lab_iconTime = Global.FindChild<UILabel>(btn_timeGift.transform, "Label");
		lab_boxTime  = Global.FindChild<UILabel>(TimeGift.transform, "Time");
		
		Transform allItems = Global.FindChild<Transform>(TimeGift.transform, "AllItem");
		for(int i = 0; i < 3; ++i)
		{
			Transform childTrans = Global.FindChild<Transform>(allItems, "Item0" + (i+1).ToString());
			
			m_spr_item[i] = Global.FindChild<UISprite>(childTrans, "Sprite");
			m_lab_item[i] = Global.FindChild<UILabel>(childTrans, "Label");
		}
		
		lab_cost_night = Global.FindChild<UILabel>(TimeGift.transform, "Label_cost_night");
		lab_cost_day = Global.FindChild<UILabel>(TimeGift.transform, "Label_cost_day");
	
		if(lab_cost_night != null && lab_cost_day != null)
		{
			if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
			{
				lab_cost_night.text = "限时礼包仅需拾玖元";
				lab_cost_night.gameObject.SetActive(true);
				lab_cost_day.gameObject.SetActive(false);
			}
			else
			{		
				lab_cost_day.text = "购买限时礼包仅需19元";
				lab_cost_day.gameObject.SetActive(true);
				lab_cost_night.gameObject.SetActive(false);
			}
		}
		
		// The panel is hidden only after the lookups into its children are done; OnIconClick shows
		// it again.
		TimeGift.SetActive(false);
	}
	
	
	void OnIconClick(UISceneWidget ue)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        ue.gameObject.SetActive(false);
		TimeGift.SetActive(true);
		// The displayed gift items are picked at random each time the panel opens.
		GiftBagControl.instance.RandomDisplayGiftBag(m_spr_item, m_lab_item);

        if (Application.loadedLevelName == "UIChoose")
        {
            MonoSingleton<BookColliderEvent>.Instance.setEnable(false);
        }
	}
	
	void OnSureClick(UISceneWidget ue)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        // The icon is not restored here; buyFail does that.
        TimeGift.SetActive(false);

        if (Pay.instance.sdk)
        {
            Pay.instance.itemIndex = "限时礼包";
            Pay.instance.PayItem();
        }
        else
        {
            GiftBagControl.instance.BuyGiftBag();
        }
    }
    void OnCloseClick(UISceneWidget ue)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        TimeGift.gameObject.SetActive(false);
        btn_timeGift.gameObject.SetActive(true);

        if (Application.loadedLevelName == "UIChoose")
        {
            MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        }
    }

    /// <summary>
    /// Performs the same restore steps as OnCloseClick, without the click sound.
    /// </summary>
    public void buyFail()
    {
        TimeGift.gameObject.SetActive(false);
        btn_timeGift.gameObject.SetActive(true);

        if (Application.loadedLevelName == "UIChoose")
        {
            MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        }
    }
	
	/// <summary>
	/// 统一更新时间
	/// </summary>
	public void SetTimeLabel(string time)
	{
		// Each label is checked separately, so a missing label does not stop the other from
		// updating.
		if(lab_iconTime != null)
		{
			lab_iconTime.text = time;		
		}
		if(lab_boxTime != null)
		{
			lab_boxTime.text = time;
		}
	}
}
