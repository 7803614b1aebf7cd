/*
 * Runs a persistent singleton that offers one time-limited gift bag in the menu scenes and shows
 * its countdown on a "UI_TimeGift" panel. Each frame in those scenes, GiftBagDisplayTimeInterval
 * may start a new offer when the clock hour no longer matches the stored deadline's hour. It picks
 * a random unowned bag and stores a new deadline. Countdown then shows the remaining time until
 * the deadline passes, and BuyGiftBag grants the bag's items, marks it owned and hides the panel.
 * The display flag and deadline live on Account, so they carry across scenes and sessions.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftBagControl : MonoBehaviour {
    
	private static GiftBagControl _instance;

    private GameObject go_timeGift;

    private UI_TimeGift ui_timegift;

    /// <summary>
    /// Time left until the stored deadline, recomputed by Countdown every frame while an offer is
    /// displayed.
    /// </summary>
    private System.TimeSpan endTime;

    /// <summary>
    /// New deadline, set to now plus the online minute count; it is written back as the account's
    /// last date time.
    /// </summary>
    private System.DateTime startTime;
  
    private string stringEndTime;

    /// <summary>
    /// Bag picked by generateGiftBag; RandomDisplayGiftBag and BuyGiftBag both read it, and it
    /// changes only when generateGiftBag runs.
    /// </summary>
    private int m_currentGiftBagID = 0;


    public static GiftBagControl instance
    {
        get
        {
            return _instance;
        }
    }
    
    //UI 部分
    void Start() {

        // The first instance is kept across scene loads, and any later copy destroys its own
        // object, so only one controller drives the offer.
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else {
            Destroy(this.gameObject);
        }

        FindTimeGift();

    }

    void Update() {

        // Offers and the countdown run only in these three scenes; elsewhere the component stays
        // idle.
        if (Application.loadedLevelName == "UIGameEnter" || Application.loadedLevelName == "UIChoose" || Application.loadedLevelName == "UIMissonChoose") {

            //判断当前时间与上个时间 相差几个小时 如果相差一个小时 判断礼包完成情况 随机出现一个礼包 并记录相关信息
            GiftBagDisplayTimeInterval();

            //按时间刷新 时间标签
            Countdown();

            // After a scene load the cached panel is destroyed and compares equal to null, so the
            // new scene's panel is looked up again.
            if (go_timeGift == null) {
                FindTimeGift();
            }

        }

    }

    public void buyFail() {
        if (ui_timegift != null) {
            ui_timegift.buyFail();
        }
    }


    void Countdown() {
        
        if (Account.instance.getGiftbagDisplay()) {
            

            // Negative once the deadline has passed, because the deadline is subtracted from, not
            // added to, the current time.
            endTime = Account.instance.getLastDateTime() - System.DateTime.Now;
            

            // Once both minute and second parts reach zero or below, the offer ends: the flag is
            // cleared and the panel hidden.
            if (endTime.Minutes <= 0 && endTime.Seconds <= 0) {
                Account.instance.setGiftbagDisplay(false);

                if (go_timeGift != null) {
                    go_timeGift.SetActive(false);
                }
            }
            else {
                
                if (endTime.Days >= 0 && endTime.Hours >= 0) {
                    
                    // TimeSpan text carries fractional seconds, so cutting at the first dot turns
                    // "00:04:31.1234567" into "00:04:31".
                    string[] strs = endTime.ToString().Split('.');

                    stringEndTime = strs[0];
                    
                    if (go_timeGift != null) {
                       
                        if (go_timeGift.activeSelf == false) {
                            go_timeGift.SetActive(true);
                        }

                        // The label is refreshed every frame, and the panel is re-shown if another
                        // path had hidden it.
                        ui_timegift.SetTimeLabel(stringEndTime);
                    }
                }
            }
        }
    }



    void GiftBagDisplayTimeInterval() {
        
        // With all five bags owned, no new offer is ever started.
        if (Account.instance.getOwnerGiftbag((int)GiftBag.BAG_25) && Account.instance.getOwnerGiftbag((int)GiftBag.BAG_26) && Account.instance.getOwnerGiftbag((int)GiftBag.BAG_27) && Account.instance.getOwnerGiftbag((int)GiftBag.BAG_29) && Account.instance.getOwnerGiftbag((int)GiftBag.BAG_28))
        {
            return;
        }
       

        // Example: stored deadline 13:55, now 14:10, so the hours differ and, with 5 minutes, the
        // new deadline is 14:15. No new offer starts until the clock hour moves off 14.
        if (System.DateTime.Now.Hour != Account.instance.getLastDateTime().Hour) {

            int timegiftTime = MonoSingleton<UmengAnalytics>.Instance.GetOnlineTimeGiftTime();

            // An online value of zero falls back to a five-minute offer.
            if (timegiftTime != 0) {

                startTime = System.DateTime.Now.AddMinutes(timegiftTime);
                
            } else {
                startTime = System.DateTime.Now.AddMinutes(5);
            }


            Account.instance.setGiftbagDisplay(true);
            
            generateGiftBag();

            Account.instance.setLastDateTime(startTime);
        }

    }

    
    protected void generateGiftBag() {

        List<int> tempGiftBag = new List<int>();
        
        // Each unowned bag adds its offset from BAG_25; BAG_28 adds 3 and BAG_29 adds 4. At least
        // one bag must be unowned, and GiftBagDisplayTimeInterval returns early when none is.
        if (!Account.instance.getOwnerGiftbag((int)GiftBag.BAG_25)) {
            tempGiftBag.Add(0);
        }
        if (!Account.instance.getOwnerGiftbag((int)GiftBag.BAG_26)) {
            tempGiftBag.Add(1);
        }
        if (!Account.instance.getOwnerGiftbag((int)GiftBag.BAG_27)) {
            tempGiftBag.Add(2);
        }
        if (!Account.instance.getOwnerGiftbag((int)GiftBag.BAG_29)) {
            tempGiftBag.Add(4);
        }
        if (!Account.instance.getOwnerGiftbag((int)GiftBag.BAG_28)) {
            tempGiftBag.Add(3);
        }

        // Example: only BAG_26 and BAG_28 unowned gives the list {1, 3}, so the ID becomes BAG_25
        // + 1 or BAG_25 + 3.
        m_currentGiftBagID = (int)GiftBag.BAG_25 + tempGiftBag[Random.Range(0, tempGiftBag.Count)];
    }

    /// <summary>
    /// Re-rolls the current bag, then fills the caller's first three sprite and count slots from
    /// its definitions; both arrays need at least three entries.
    /// </summary>
    public void RandomDisplayGiftBag(UISprite[] spr, UILabel[] lab_counts) {
        generateGiftBag();

        List<GiftBagDef> giftBagDefs = GiftBagDefManager.instance.getDef(m_currentGiftBagID);

        if (giftBagDefs != null) {

            for (int i = 0; i < 3; ++i) {
                spr[i].gameObject.SetActive(false);
                lab_counts[i].gameObject.SetActive(false);
            }

            // Items beyond the third are not shown, and slots past the item count stay hidden from
            // the reset loop above.
            int shownCount =(giftBagDefs.Count > 3)? 3:giftBagDefs.Count;
            for (int i = 0; i< shownCount; ++i) {
                spr[i].gameObject.SetActive(true);
                lab_counts[i].gameObject.SetActive(true);
                spr[i].spriteName = UIManager.ItemIdToSpriteName(giftBagDefs[i].m_item_id);
                lab_counts[i].text = "x" + giftBagDefs[i].m_item_count.ToString();
            }

        }
    }

    /// <summary>
    /// Records the purchase with analytics and grants the current bag only if it is not already
    /// owned. In every case it then closes the offer and, in UIChoose, re-enables the
    /// BookColliderEvent singleton.
    /// </summary>
    public void BuyGiftBag() {
       
        //umeng
        Umeng.Analytics.Event("4006"); //限时礼包
        Umeng.GA.Pay(19, Account.instance.UmengPaySource, "限时礼包", 1, 19);

        if (!Account.instance.getOwnerGiftbag(m_currentGiftBagID)) {
            List<GiftBagDef> cachedGb_def = GiftBagDefManager.instance.getDef(m_currentGiftBagID);

            string[] onlineGiftTime = null;
            onlineGiftTime = MonoSingleton<UmengAnalytics>.Instance.GetOnlineGiftByUmeng(GiftBagID.BAG_TIME, GiftBagID.BAG_TIME.ToString());


            // With an online list, items are granted from the local definitions but the tip shows
            // the online entries. The online list needs at least as many entries as the
            // definitions.
            if (onlineGiftTime != null) {
                string[] tipsName = new string[cachedGb_def.Count];
                int[] value = new int[cachedGb_def.Count];

                for (int i = 0; i < cachedGb_def.Count; ++i) {
                    Account.instance.gavenItem(cachedGb_def[i].m_item_id, cachedGb_def[i].m_item_count);

                    // Each online entry is "id,count": the first field becomes the item name via
                    // IdToName and the second the shown amount.
                    tipsName[i] = UIManager.IdToName(int.Parse(onlineGiftTime[i].Split(',')[0]));
                    value[i] = int.Parse(onlineGiftTime[i].Split(',')[1]);
                }


                UI_tips ui_tips = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
                // If UIManager has no tips UI in UIChoose, the one under UIChooseMain is used
                // instead.
                if (ui_tips == null && Application.loadedLevelName == "UIChoose") {
                    ui_tips = FindObjectOfType<UIChooseMain>().GetComponentInChildren<UI_tips>();
                }

                if (ui_tips != null) {
                    ui_tips.SetVisible(true);
                    ui_tips.PopUpTips(tipsName, value);
                }
            } else {
               
                if (cachedGb_def != null) {

                    string[] tipsName = new string[cachedGb_def.Count];
                    int[] value = new int[ cachedGb_def.Count];

                    for (int i = 0; i < cachedGb_def.Count; ++i) {
                        Account.instance.gavenItem(cachedGb_def[i].m_item_id, cachedGb_def[i].m_item_count);

                        tipsName[i] = UIManager.IdToName(cachedGb_def[i].m_item_id);
                        value[i] = cachedGb_def[i].m_item_count;
                    }


                    UI_tips ui_tips = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
                    if (ui_tips == null && Application.loadedLevelName == "UIChoose") {
                        ui_tips = FindObjectOfType<UIChooseMain>().GetComponentInChildren<UI_tips>();
                    }

                    if (ui_tips != null) {
                        ui_tips.SetVisible(true);
                        ui_tips.PopUpTips(tipsName, value);
                    }

                }
            }



            // Marking the bag owned removes it from later random picks, and the save flag asks
            // Account to persist the change.
            Account.instance.addOwnerGiftbag(m_currentGiftBagID);
            Account.instance.setM_save_f(true);
        }

        if (go_timeGift != null) {
            go_timeGift.SetActive(false);
        }

        Account.instance.setGiftbagDisplay(false);

        if (Application.loadedLevelName == "UIChoose") {
            MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        }
    }





    /// <summary>
    /// Looks up the panel under "UI Root" and caches its UI_TimeGift component. The panel is hidden
    /// at once when no offer is active, so it never shows before Countdown enables it.
    /// </summary>
    void FindTimeGift() {

        GameObject root = GameObject.Find("UI Root");

        go_timeGift = Global.FindChild(root.transform, "UI_TimeGift");

        if (go_timeGift != null) {
            ui_timegift = go_timeGift.GetComponent<UI_TimeGift>();
        }

        if (go_timeGift != null && Account.instance.getGiftbagDisplay() == false) {
            go_timeGift.SetActive(false);
        }

    }

    void Cancle() {
    }

}
