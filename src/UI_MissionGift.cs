/*
 * Star-reward chest panel. It reads the player's star count from Account and finds the first
 * reward tier whose two gift bag ids are both unclaimed. It shows the count against that tier's
 * threshold and enables the chest once the count reaches it. The tiers are (13,14) at 3 stars,
 * (15,16) at 9, (17,18) at 18, (19,20) at 30, (21,22) at 45 and (23,24) at 60. The lower id is the
 * normal reward and the higher id is the double reward, and claiming either one closes the tier.
 * The same tier test is repeated in refreshUI, OpenBox, OnDoubSurClick, DoubleSure and SingleSure,
 * so all five must stay in step.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_MissionGift : MonoBehaviour {
    private UILabel lab_curStars;
    private UISceneWidget btn_sure;
    private UISceneWidget btn_close;
    private UISceneWidget btn_doub_sure;
    private UILabel bel_cost_night;
    private GameObject box_textuer;
    /// <summary>
    /// There are three fixed reward slots, and every reward list is cut to its first three entries.
    /// </summary>
    private UISprite[] spr_gifts = new UISprite[3];
    private UILabel[] lab_gifts = new UILabel[3];
    GameObject missionGift;
    /// <summary>
    /// Replaced in Awake by the UISceneWidget on box03. m_spr_box and m_spr_star are likewise
    /// reassigned there.
    /// </summary>
    private UISceneWidget m_btn_box = new UISceneWidget();
    private UISprite m_spr_box = new UISprite();
    private UILabel m_spr_star = new UILabel();
    int level;
    /// <summary>
    /// Fetched from UIManager the first time a reward popup is needed, then reused.
    /// </summary>
    UI_tips ui_tips;
    private UISceneWidget Button_Buy;
    private UISceneWidget Button_Cancel;
    private UILabel Label_Prompt;
    private GameObject DoubleBuy;
    void Awake()
    {
        Button_Buy = Global.FindChild<UISceneWidget>(this.transform, "Button_Buy");
        if (Button_Buy != null)
        {
            Button_Buy.OnMouseClick = OnButtonBuyClick;
        }

        Button_Cancel = Global.FindChild<UISceneWidget>(this.transform, "Button_Cancel");
        if (Button_Cancel != null)
        {
            Button_Cancel.OnMouseClick = OnButtonCancelClick;
        }

        Label_Prompt = Global.FindChild<UILabel>(this.transform, "Label_Prompt");
        DoubleBuy = Global.FindChild(this.transform, "DoubleBuy");
        // The paid-double confirmation prompt stays hidden until OnDoubSurClick takes its non-mode
        // branch.
        DoubleBuy.SetActive(false);

        bel_cost_night = Global.FindChild<UILabel>(this.transform, "Label_cost_night");
        if (bel_cost_night != null)
        {
            // When GetMode is true, the cost line shows and the double button goes straight to
            // payment. When it is false, the line is hidden and the double button opens the
            // DoubleBuy prompt first.
            if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
            {
                bel_cost_night.text = "双倍领取仅需陆元";
                bel_cost_night.gameObject.SetActive(true);
            }
            else
            {
                bel_cost_night.gameObject.SetActive(false);
            }
        }

        lab_curStars = Global.FindChild<UILabel>(this.transform, "LabelCurrent");
        m_spr_box = Global.FindChild<UISprite>(this.transform, "box03");
        box_textuer = Global.FindChild(this.transform, "Texture");

        if (box_textuer != null)
        {
            box_textuer.SetActive(false);
        }
        // Clicking the chest runs OpenBox. m_spr_star is the first UILabel under box03 and shows
        // "count/threshold".
        m_btn_box = m_spr_box.GetComponent<UISceneWidget>();
        m_btn_box.OnMouseClick = OpenBox;
        m_spr_star = m_spr_box.transform.GetComponentInChildren<UILabel>();
        missionGift = Global.FindChild(this.transform, "MissionGift");
        Transform gift = missionGift.transform.Find("Gift");
        for (int i = 0; i < 3; i++)
        {
            // Child names are built from i+1, so i = 0 looks up "item01" and i = 2 looks up
            // "item03".
            spr_gifts[i] = Global.FindChild<UISprite>(gift, "item0"+(i+1).ToString());
            lab_gifts[i] = Global.FindChild<UILabel>(spr_gifts[i].transform, "Label");
        }
        btn_sure = Global.FindChild<UISceneWidget>(this.transform, "ButtonSure");
        if (btn_sure != null)
        {
            btn_sure.OnMouseClick = OnSureClick;
        }

        btn_doub_sure = Global.FindChild<UISceneWidget>(this.transform, "ButtonDoubSure");
        if (btn_doub_sure != null)
        {
            btn_doub_sure.OnMouseClick = OnDoubSurClick;
        }
        btn_close = Global.FindChild<UISceneWidget>(this.transform, "ButtonClose");
        if (btn_close != null)
        {
            btn_close.OnMouseClick = OnCloseClick;
        }

    }

    private  void OnButtonCancelClick(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        DoubleBuy.SetActive(false);
    }

    private void OnButtonBuyClick(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // With sdk on, the payment flow is started with the double-pack item string and nothing is
        // granted here. Otherwise DoubleSure grants the reward at once. The prompt closes either
        // way.
        if (Pay.instance.sdk == true)
        {
            Pay.instance.itemIndex = "星级礼包双倍";
            Pay.instance.PayItem();
        }
        else
        {
            DoubleSure();
        }
        DoubleBuy.SetActive(false);
    }

    void OnEnable()
    {
        // Runs each time the panel is shown, hiding any old preview and recomputing the chest
        // state.
        missionGift.SetActive(false);
        ObscuredInt stars = Account.instance.getStarCount();
        lab_curStars.text = stars.ToString();
        refreshUI();
    }

    void refreshUI()
    {
        missionGift.SetActive(false);
        ObscuredInt count = Account.instance.getStarCount();
        ObscuredInt star = 3;
        bool tierLeft = true;
        // The first tier with both ids unclaimed sets the threshold. For example, if 13 is claimed
        // and 15 and 16 are not, star becomes 9. With 7 stars the label then reads "7/9" and the
        // chest stays dark and unclickable.
        if (Account.instance.getOwnerGiftbag(13) == false && Account.instance.getOwnerGiftbag(14) == false)
        {
            star = 3;
          
        }
        else if (Account.instance.getOwnerGiftbag(16) == false && Account.instance.getOwnerGiftbag(15) == false)
        {
            star = 9;
        }
        else if (Account.instance.getOwnerGiftbag(17) == false && Account.instance.getOwnerGiftbag(18) == false)
        {
            star = 18;
        }
        else if (Account.instance.getOwnerGiftbag(19) == false && Account.instance.getOwnerGiftbag(20) == false)
        {
            star = 30;
        }
        else if (Account.instance.getOwnerGiftbag(21) == false && Account.instance.getOwnerGiftbag(22) == false)
        {
            star = 45;
        }
        else if (Account.instance.getOwnerGiftbag(24) == false && Account.instance.getOwnerGiftbag(23) == false)
        {
            star = 60;
        }
        else
        {
            // Once all six tiers are claimed, the label still shows the 60 threshold, but tierLeft
            // keeps the chest disabled whatever the count.
            star = 60;
            tierLeft = false;
        }
        m_spr_star.text = count.ToString() + "/" + star.ToString();
        // The chest turns white and clickable, and the extra Texture hint appears, only when a
        // tier remains and its threshold is met.
        if (tierLeft && count >= star)
        {
            m_spr_box.color= Color.white;
            m_spr_box.collider.enabled=true;
            box_textuer.SetActive(true);
 
        }
        else
        {
            m_spr_box.color=Color.black;
            m_spr_box.collider.enabled=false;
            box_textuer.SetActive(false);
        }
    }


    /// <summary>
    /// Previews the normal (lower id) reward of the first tier that is unclaimed and reached;
    /// nothing is granted here. If no tier qualifies, the preview stays hidden.
    /// </summary>
    void OpenBox(UISceneWidget ue)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        ObscuredInt count = Account.instance.getStarCount();
        List<GiftBagDef> giftList = null;
        if (Account.instance.getOwnerGiftbag(13) == false && Account.instance.getOwnerGiftbag(14) == false && count >= 3)
        {
            giftList = GiftBagDefManager.instance.getDef(13);
        }
        else if (Account.instance.getOwnerGiftbag(16) == false && Account.instance.getOwnerGiftbag(15) == false && count >= 9)
        {
            giftList = GiftBagDefManager.instance.getDef(15);
        }
        else if (Account.instance.getOwnerGiftbag(17) == false && Account.instance.getOwnerGiftbag(18) == false && count >= 18)
        {
            giftList = GiftBagDefManager.instance.getDef(17);
        }
        else if (Account.instance.getOwnerGiftbag(19) == false && Account.instance.getOwnerGiftbag(20) == false && count >= 30)
        {
            giftList = GiftBagDefManager.instance.getDef(19);
        }
        else if (Account.instance.getOwnerGiftbag(21) == false && Account.instance.getOwnerGiftbag(22) == false && count >= 45)
        {
            giftList = GiftBagDefManager.instance.getDef(21);
        }
        else if (Account.instance.getOwnerGiftbag(24) == false && Account.instance.getOwnerGiftbag(23) == false && count >= 60)
        {
            giftList = GiftBagDefManager.instance.getDef(23);
        }
        if (giftList != null)
        {
            // Slots past the list length keep whatever sprite and text they showed before.
            int num = giftList.Count>3?3:giftList.Count;
            for (int i = 0; i < num; i++)
            {
                spr_gifts[i].spriteName = UIManager.ItemIdToSpriteName(giftList[i].m_item_id);
                lab_gifts[i].text = "x" + giftList[i].m_item_count;

            }
            missionGift.SetActive(true);
        }
    }

    protected void OnDoubSurClick(UISceneWidget ue)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // In mode, this branch behaves like OnButtonBuyClick: it pays through the SDK when
        // available and otherwise grants directly.
        if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
        {
            if (Pay.instance.sdk == true)
            {
                Pay.instance.itemIndex = "星级礼包双倍";
                Pay.instance.PayItem();
            }
            else
            {
                DoubleSure();
            }
        }
        else
        {
            // Outside mode, this branch builds a purchase prompt from the double (higher id)
            // reward of the qualifying tier and shows DoubleBuy. If no tier qualifies, the prompt
            // opens with its previous text.
            ObscuredInt count = Account.instance.getStarCount();
            List<GiftBagDef> giftList = null;
            if (Account.instance.getOwnerGiftbag(13) == false && Account.instance.getOwnerGiftbag(14) == false && count >= 3)
            {
                giftList = GiftBagDefManager.instance.getDef(14);
            }
            else if (Account.instance.getOwnerGiftbag(15) == false && Account.instance.getOwnerGiftbag(16) == false && count >= 9)
            {
                giftList = GiftBagDefManager.instance.getDef(16);
            }
            else if (Account.instance.getOwnerGiftbag(17) == false && Account.instance.getOwnerGiftbag(18) == false && count >= 18)
            {
                giftList = GiftBagDefManager.instance.getDef(18);
            }
            else if (Account.instance.getOwnerGiftbag(19) == false && Account.instance.getOwnerGiftbag(20) == false && count >= 30)
            {
                giftList = GiftBagDefManager.instance.getDef(20);
            }
            else if (Account.instance.getOwnerGiftbag(21) == false && Account.instance.getOwnerGiftbag(22) == false && count >= 45)
            {
                giftList = GiftBagDefManager.instance.getDef(22);
            }
            else if (Account.instance.getOwnerGiftbag(24) == false && Account.instance.getOwnerGiftbag(23) == false && count >= 60)
            {
                giftList = GiftBagDefManager.instance.getDef(24);
            }
            if (giftList != null)
            {
                int num = giftList.Count > 3 ? 3 : giftList.Count;
                string[] name = new string[3];
                int[] count02 = new int[3];
                for (int i = 0; i < num; i++)
                {
                    int id = giftList[i].m_item_id;
                    int cot = giftList[i].m_item_count;
                    name[i] = UIManager.IdToName(id);
                    count02[i] = cot;
                }
                // The first line is fixed. Items follow as name and count pairs joined by commas,
                // for example "A x2,B x5" written without the spaces.
                Label_Prompt.text = "是否花费6元购买？\n";
                for (int i = 0; i < num; i++)
                    Label_Prompt.text += (i > 0 ? "," : "") + name[i] + "x" + count02[i];
            }
            DoubleBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Grants the double reward. It logs an analytics event and a payment record, marks the higher
    /// id of the first qualifying tier as owned, and gives its items.
    /// </summary>
    public void DoubleSure()
    {
        Umeng.Analytics.Event("4008");
        Umeng.GA.Pay(6, Account.instance.UmengPaySource, "星级礼包", 1, 6);

        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        ObscuredInt count = Account.instance.getStarCount();
        List<GiftBagDef> giftList = null;
        if (Account.instance.getOwnerGiftbag(13) == false && Account.instance.getOwnerGiftbag(14) == false && count >= 3)
        {
            giftList = GiftBagDefManager.instance.getDef(14);
            // Marking only the higher id is enough, because every tier test requires both ids to
            // be unclaimed, so the tier is closed.
            Account.instance.addOwnerGiftbag(14);
        }
        else if (Account.instance.getOwnerGiftbag(15) == false && Account.instance.getOwnerGiftbag(16) == false && count >= 9)
        {
            giftList = GiftBagDefManager.instance.getDef(16);
            Account.instance.addOwnerGiftbag(16);
        }
        else if (Account.instance.getOwnerGiftbag(17) == false  && Account.instance.getOwnerGiftbag(18) == false && count >= 18)
        {
            giftList = GiftBagDefManager.instance.getDef(18);
            Account.instance.addOwnerGiftbag(18);
        }
        else if (Account.instance.getOwnerGiftbag(19) == false && Account.instance.getOwnerGiftbag(20) == false && count >= 30)
        {
            giftList = GiftBagDefManager.instance.getDef(20);
            Account.instance.addOwnerGiftbag(20);
        }
        else if (Account.instance.getOwnerGiftbag(21) == false && Account.instance.getOwnerGiftbag(22) == false && count >= 45)
        {
            giftList = GiftBagDefManager.instance.getDef(22);
            Account.instance.addOwnerGiftbag(22);
        }
        else if (Account.instance.getOwnerGiftbag(24) == false && Account.instance.getOwnerGiftbag(23) == false && count >= 60)
        {
            giftList = GiftBagDefManager.instance.getDef(24);
            Account.instance.addOwnerGiftbag(24);
        }
        if (giftList != null)
        {
            int num = giftList.Count > 3 ? 3 : giftList.Count;
            string[] name= new string[3];
            int[] count02 =new int[3];
            for (int i = 0; i < num; i++)
            {
                int id = giftList[i].m_item_id;
                int cot = giftList[i].m_item_count;
                // Only the first three items of the bag are granted, matching the three display
                // slots.
                Account.instance.gavenItem(id, cot);
                name[i] = UIManager.IdToName(id);
                count02[i] = cot;
            }
            // setM_save_f(true) and the tips popup happen only when a tier matched. refreshUI
            // always runs so the chest moves to the next tier.
            Account.instance.setM_save_f(true);
            if (ui_tips == null)
            {
                ui_tips = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
            }
            ui_tips.SetVisible(true);
            ui_tips.PopUpTips(name, count02);
        }
        refreshUI();
    }

    protected  void OnSureClick(UISceneWidget ue)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // The sure button claims the normal reward of the current tier.
        SingleSure();
    }

    /// <summary>
    /// Grants the normal (lower id) reward of the first qualifying tier and marks that id as owned.
    /// </summary>
    void SingleSure()
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        ObscuredInt count = Account.instance.getStarCount();
        List<GiftBagDef> giftList = null;
        if (Account.instance.getOwnerGiftbag(13) == false && Account.instance.getOwnerGiftbag(14) == false && count >= 3)
        {
            giftList = GiftBagDefManager.instance.getDef(13);
            Account.instance.addOwnerGiftbag(13);
        }
        else if (Account.instance.getOwnerGiftbag(16) == false && Account.instance.getOwnerGiftbag(15) == false && count >= 9)
        {
            giftList = GiftBagDefManager.instance.getDef(15);
            Account.instance.addOwnerGiftbag(15);
        }
        else if (Account.instance.getOwnerGiftbag(17) == false && Account.instance.getOwnerGiftbag(18) == false  && count >= 18)
        {
            giftList = GiftBagDefManager.instance.getDef(17);
            Account.instance.addOwnerGiftbag(17);
        }
        else if (Account.instance.getOwnerGiftbag(19) == false && Account.instance.getOwnerGiftbag(20) == false  && count >= 30)
        {
            giftList = GiftBagDefManager.instance.getDef(19);
            Account.instance.addOwnerGiftbag(19);
        }
        else if (Account.instance.getOwnerGiftbag(21) == false && Account.instance.getOwnerGiftbag(22) == false && count >= 45)
        {
            
            giftList = GiftBagDefManager.instance.getDef(21);
            Account.instance.addOwnerGiftbag(21);
        }
        else if (Account.instance.getOwnerGiftbag(24) == false && Account.instance.getOwnerGiftbag(23) == false && count >= 60)
        {
            giftList = GiftBagDefManager.instance.getDef(23);
            Account.instance.addOwnerGiftbag(23);
        }
        // The arrays always hold three entries. When fewer items, or no tier, match, PopUpTips
        // gets null names and zero counts in the unused slots.
        string[] name = new string[3];
        int[] count02 = new int[3];
        if (giftList != null)
        {
            int num = giftList.Count > 3 ? 3 : giftList.Count;
            for (int i = 0; i < num; i++)
            {
                int id = giftList[i].m_item_id;
                int cot = giftList[i].m_item_count;
                Account.instance.gavenItem(id, cot);
                name[i] = UIManager.IdToName(id);
                count02[i] = cot;
            }
            Account.instance.setM_save_f(true);
        }
        // Unlike DoubleSure, the popup is shown even when no tier matched.
        if (ui_tips == null)
        {
            ui_tips = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
        }
        ui_tips.SetVisible(true);
        ui_tips.PopUpTips(name, count02);
        refreshUI();
    }

    /// <summary>
    /// Close only plays the sound and recomputes the chest state. It changes no panel visibility
    /// itself.
    /// </summary>
    void OnCloseClick(UISceneWidget ue)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        refreshUI();
    }
}
