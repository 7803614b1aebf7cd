/*
 * Drives a character panel that sells the displayed character, upgrades it, or spends currency to
 * revive the player, and on close opens the result screen for the current game mode. Start caches
 * the widgets and hooks up the click handlers. Show then reads the ArrPlayer in the scene, looks
 * up its ActorInfo and, based on ownership, toggles the buy or level-up button and the cost label.
 * It also caches the next level's upgrade info in up_info. Purchase and upgrade handlers debit
 * Account currency and call Show again so the panel reflects the new state. When funds are short
 * they open the shared UI_MakeSure dialog and set its cacelCallBack to either Pay.instance.PayItem
 * (when Pay.instance.sdk is set) or a local grant method.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAttribute : UIScene
{
    private UISceneWidget m_Button_LevelUp;
    private UISceneWidget m_Button_Close;
    private UISceneWidget m_Button_Buy;
    private UISceneWidget m_Button_Relife_Diamond;//复活
	private UILabel label_relife;
    /// <summary>
    /// Set by Show and read by the level-up handler; up_info holds the entry for level getLevel()+1
    /// and keeps that value until the next Show call replaces it.
    /// </summary>
    private ActorInfo actor;
    private ActorUpgradeInfo up_info;
    /// <summary>
    /// The ArrPlayer found in the scene by Show; its ArrId picks which actor the panel describes
    /// and buys.
    /// </summary>
    private ArrPlayer showModel;
    private UI_tips tips;
    private UI_MakeSure ui_makesure;
    private UILabel lab_left;
    private UILabel lab_mid;
    private UILabel lab_right;
    private UISceneWidget btn_mid;
    private UILabel label_cost;
    /// <summary>
    /// Rebuilt on each level-up with the skill entries that are handed to the tips popup.
    /// </summary>
    private List<string> skillDef = new List<string>();
    
    protected override void Start()
    {
        base.Start();
		// The revive cost label is shown only when GetMode returns true, the same branch in which
		// ButtonRelifeDiamondOnClick charges 60 gems instead of asking for a cash payment.
		label_relife=Global.FindChild<UILabel> (transform,"Label_Relive_Cost");
		if(!MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
			label_relife.enabled=false;
		}
		else
		{
			label_relife.text="继续游戏60玉髓";
			label_relife.enabled=true;
		}
        m_Button_LevelUp = GetWidget("Button_LevelUp");
        if (m_Button_LevelUp != null)
            m_Button_LevelUp.OnMouseClick = ButtonLevelUpOnClick;
        // The level-up and buy buttons both start hidden; Show decides which one becomes visible.
        m_Button_LevelUp.gameObject.SetActive(false);

        m_Button_Relife_Diamond = GetWidget("Button_Relife_Diamond");
        if (m_Button_Relife_Diamond != null)
            m_Button_Relife_Diamond.OnMouseClick = ButtonRelifeDiamondOnClick;
        m_Button_Close = GetWidget("Button_Close");
        if (m_Button_Close != null)
            m_Button_Close.OnMouseClick = ButtonCloseOnClick;


        m_Button_Buy = GetWidget("Button_Buy");
        if (m_Button_Buy != null)
        {
            m_Button_Buy.OnMouseClick = ButtonBuy;
        }
        m_Button_Buy.gameObject.SetActive(false);
        // Cached here, although BuyShirley fetches the dialog again before using it.
        ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
        label_cost = Global.FindChild<UILabel>(transform, "Label_Cost");
        label_cost.gameObject.SetActive(false);

    }
    /// <summary>
    /// Expects Start to have cached the widgets and an ArrPlayer to exist in the scene whose ArrId
    /// has actor info.
    /// </summary>
    public void Show()
    {
        showModel = FindObjectOfType<ArrPlayer>();
        actor = ActorInfoManager.instance.getActorInfo(showModel.ArrId);
        // Not owned: Buy is shown. With GetMode true, actor 121 is priced from its level-1 upgrade
        // info (cost type 1 is coins, any other type gems), and every other actor shows a fixed
        // cash price.
        if (!Account.instance.getOwnerPlayers().Contains(showModel.ArrId))
        {
                m_Button_Buy.gameObject.SetActive (true);
                m_Button_LevelUp.gameObject.SetActive (false);
				if (MonoSingleton<UmengAnalytics>.Instance.GetMode()) {
					if (showModel.ArrId == 121) {
						
						if (ActorInfoManager.instance.getActorInfo (121).getUpgradeInfo (1).m_cost_type == 1) {
							label_cost.gameObject.SetActive (true);
							label_cost.text = "花费" + (ActorInfoManager.instance.getActorInfo (121).getUpgradeInfo (1).m_coin_cost).ToString () + "金币购买此角色";
						} else {
							label_cost.gameObject.SetActive (true);
							label_cost.text = "花费" + ActorInfoManager.instance.getActorInfo (121).getUpgradeInfo (1).m_gems_cost + "玉髓购买此角色";
						}
					} else {
						label_cost.gameObject.SetActive (true);
						label_cost.text = "花费10元购买此角色";
					}
				}
                else
                    label_cost.gameObject.SetActive(false);
        }
        else
        {
            // Owned: level-up is shown and the next level's info is cached; for example, an actor
            // at level 3 reads the level-4 entry here.
            m_Button_LevelUp.gameObject.SetActive(true);
            m_Button_Buy.gameObject.SetActive(false);
            up_info = actor.getUpgradeInfo(actor.getLevel()+1);
            if (actor.isMaxLevel())
            {
                label_cost.gameObject.SetActive(false);
            }
            // When a next-level entry exists, the label is shown with its price: cost type 2 shows
            // gems, 1 shows coins, and any other type leaves the previous text.
            if (up_info != null)
            {
                label_cost.gameObject.SetActive(true);
                switch (up_info.m_cost_type)
                {
                    case 2:
                        label_cost.text = "花费" + (up_info.m_gems_cost).ToString() + "玉髓";
                        break;
                    case 1:
                        label_cost.text = "花费" + (up_info.m_coin_cost).ToString() + "金币";
                        break;
                }
            }
        }
        m_Button_Relife_Diamond.gameObject.SetActive(true);
    }
    /// <summary>
    /// Buys actor 121 at its level-1 upgrade price. The actor is added and Show refreshes the panel
    /// before the price is debited, so Show already treats it as owned.
    /// </summary>
    private void BuyShirley()
    {
        if(ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_cost_type == 1) //金币
		{
			ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			if(Account.instance.isGoldCoin(ActorInfoManager.instance.getActorInfo (121).getUpgradeInfo (1).m_coin_cost))
			{
				Account.instance.addOwnerActor (121); 
				Show ();
				Account.instance.addGoldCoin( -ActorInfoManager.instance.getActorInfo (121).getUpgradeInfo (1).m_coin_cost);
				Account.instance.setM_save_f(true);
				return;
			}
			else
			{
				// Short on coins: the dialog offers the gems-for-coins trade, and BuyCoins runs
				// when the dialog invokes cacelCallBack.
				if(ui_makesure!=null)
				{
					ui_makesure.gameObject.SetActive(true);
					ui_makesure.Set("是否花费80玉髓购买50k金币？",
					                "购 买","取 消",null);
					ui_makesure.cacelCallBack=BuyCoins;
                    return;
				}
			}

		}
		else if(Account.instance.isGems(ActorInfoManager.instance.getActorInfo (121).getUpgradeInfo (1).m_gems_cost)) //玉髓
		{
			// Any cost type other than 1 is paid in gems; when isGems is false, this method does
			// nothing.
			Account.instance.addOwnerActor (121);
			Show ();
			Account.instance.addGems( -ActorInfoManager.instance.getActorInfo (121).getUpgradeInfo (1).m_gems_cost);
			Account.instance.setM_save_f(true);
		}
        return;
    }
    /// <summary>
    /// Actor 121 always goes through BuyShirley. For other actors, GetMode true buys at once
    /// through the SDK or Buy; otherwise a confirmation dialog opens whose cacelCallBack is the SDK
    /// payment or Buy.
    /// </summary>
    private void ButtonBuy(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		if (FindObjectOfType<ArrPlayer>().ArrId==121)
		{
			BuyShirley ();
		}
		else if(MonoSingleton<UmengAnalytics>.Instance.GetMode())
		{
            if (Pay.instance.sdk)
            {
                // itemIndex names the product for the payment call, so it is set before PayItem
                // runs or is registered.
                Pay.instance.itemIndex = "购买角色/宠物/坐骑";
                Pay.instance.PayItem();
            }
            else
            {
                Buy();
            }
		}
		else
		{		
			UI_MakeSure ui_makesure=MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			ui_makesure.SetVisible(true);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买角色/宠物/坐骑";
                ui_makesure.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui_makesure.cacelCallBack = Buy;
            }
			ui_makesure.Set("是否花费10元购买此角色？",
			                "购  买","取  消",null);
		}
    }
	/// <summary>
    /// 直接购物
	/// </summary>
    public void Buy()
    {
		// Grants the displayed character with no currency check or debit, then refreshes through
		// Show; this is the non-SDK purchase callback.
		Account.instance.addOwnerActor(FindObjectOfType<ArrPlayer>().ArrId); 

        Show();
    }
    /// <summary>
    /// Hides this panel, then opens the result screen for the mode. Endless and card modes show
    /// their own screens and return early; every other mode branches on the current mission's
    /// in-game star count.
    /// </summary>
    protected void ButtonCloseOnClick(UISceneWidget eventObj)
    {
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Attribute", false);
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_ENDLESS)
        {
            GameObject.FindGameObjectWithTag("MCamera").GetComponent<Camera>().enabled = false;
            MonoSingleton<UIManager>.Instance.SetVisible("UI_Endless", true);
            MonoSingleton<UIManager>.Instance.GetUI<UIEndless>("UI_Endless").EndLessScore();
            return;
        }
        else if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            GameObject.FindGameObjectWithTag("MCamera").GetComponent<Camera>().enabled = false;
            MonoSingleton<UIManager>.Instance.SetVisible("UI_CardMode", true);
            MonoSingleton<UIManager>.Instance.GetUI<UICardModeEnd>("UI_CardMode").CradCounts();
            return;
        }

        else
        {
            // Zero stars means the mission was not cleared: mission mode shows UI_Fail and logs
            // the failed mission id, and any other mode shows UI_Accounts with the score.
            if (MissionManager.instance.getCurrentMissionInfo().getInGameStarNum() == 0)
            {
                if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MISSION)
                {
                    MonoSingleton<UIManager>.Instance.SetVisible("UI_Fail", true);
                    MonoSingleton<UIManager>.Instance.GetUI<UIFail>("UI_Fail").ResetLabel();
					Umeng.GA.FailLevel (MissionManager.instance.getCurrentMissionId ().ToString ());
					Debug.Log ("失败" + MissionManager.instance.getCurrentMissionId ().ToString () + "关");
                   
                }
                else
                {
                    MonoSingleton<UIManager>.Instance.SetVisible("UI_Accounts", true);
                    MonoSingleton<UIManager>.Instance.GetUI<UIAccounts>("UI_Accounts").ShowScore();
                }
            }
            else
            {
                //通过关卡
                //结算
                MonoSingleton<UIManager>.Instance.SetVisible("UI_Success", true);
                MonoSingleton<UIManager>.Instance.GetUI<UISuccess>("UI_Success").ResetLabel();
                MonoSingleton<UIManager>.Instance.GetUI<UISuccess>("UI_Success").ShowLights();

				// On success, each item id in currentItem is added to the account's map list
				// before the mission info is saved.
				if(MissionManager.instance.getCurrentMissionInfo().currentItem.Count!=0)
				{
                	foreach(int i in MissionManager.instance.getCurrentMissionInfo().currentItem)
					{
						Account.instance.AddIntoMapList(i);
					}
				}
             
                MissionManager.instance.getCurrentMissionInfo().SaveDate();
            }
            // Runs after both star outcomes, so the MCamera camera is disabled whichever screen
            // opened.
            GameObject.FindGameObjectWithTag("MCamera").GetComponent<Camera>().enabled = false;
		}
    }
    /// <summary>
    /// Revive action used as a dialog callback. It flags the revive coroutine on UIManager,
    /// respawns the player, hides this panel and sets the ArrPlayer's ArrId back to the account's
    /// current player id.
    /// </summary>
    public void UICheckBuyButton()
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.RELIVE);
        MonoSingleton<UIManager>.Instance.isInReLifeCoroutine = true;
        MissionManager.instance.inGame.Respawn();
        GameObject.FindGameObjectWithTag("MCamera").GetComponent<Camera>().enabled = false;
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Attribute", false);
        Account.instance.setM_save_f(true);
        FindObjectOfType<ArrPlayer>().GetComponent<ArrPlayer>().ArrId = Account.instance.getCurrentPlayerId();
    }
    /// <summary>
    /// GetMode picks the pricing. When false, a cash-payment dialog revives through
    /// UICheckBuyButton or the SDK; when true, 60 gems pay for the revive directly, or a gem pack
    /// is offered instead.
    /// </summary>
    protected void ButtonRelifeDiamondOnClick(UISceneWidget eventObj)
    {
        UI_MakeSure ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
        ui_makesure.SetVisible(true);

            if (!MonoSingleton<UmengAnalytics>.Instance.GetMode())
            {
                AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
                ui_makesure.Set("是否花费0.1元?\n购买一次复活,继续游戏",
                               "购 买", "取 消", null);
                GameObject.FindGameObjectWithTag("MCamera").GetComponent<Camera>().enabled = false;
				if(Pay.instance.sdk)
				{
                    Pay.instance.itemIndex = "继续游戏";
					ui_makesure.cacelCallBack=Pay.instance.PayItem;
				}
				else
				{
                	ui_makesure.cacelCallBack = UICheckBuyButton;
				}
            }
            else
            {
                // When isGems(60) is false, the dialog offers the 76-gem pack and no revive
                // happens on this click.
                if (!Account.instance.isGems(60))
                {
                    ui_makesure.Set("是否花费6元购买76玉髓？",
                                   "购 买", "取 消", null);
                    GameObject.FindGameObjectWithTag("MCamera").GetComponent<Camera>().enabled = false;
					if(Pay.instance.sdk)
					{
						Pay.instance.itemIndex="购买76玉髓";
						ui_makesure.cacelCallBack=Pay.instance.PayItem;
					}
					else
					{
						ui_makesure.cacelCallBack = Buy76Diamoonds;
					}
                }
                else
                {
                    // Enough gems: the dialog is hidden again, 60 gems are debited, and the same
                    // respawn steps as UICheckBuyButton run.
                    ui_makesure.SetVisible(false);
                    AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.RELIVE);
                    Account.instance.addGems(-60);
                    MonoSingleton<UIManager>.Instance.isInReLifeCoroutine = true;
                    MissionManager.instance.inGame.Respawn();
                    MonoSingleton<UIManager>.Instance.SetVisible("UI_Attribute", false);
                    GameObject.FindGameObjectWithTag("MCamera").GetComponent<Camera>().enabled = false;
                    FindObjectOfType<ArrPlayer>().GetComponent<ArrPlayer>().ArrId = Account.instance.getCurrentPlayerId();
                }

            }
        
    }
	/// <summary>
    /// 购买76钻石
	/// </summary>
    private void Buy76Diamoonds()
    {
        // Grants 76 gems with no payment step; this is the non-SDK callback for the 76-gem offers.
        Account.instance.addGems(76);
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        Account.instance.setM_save_f(true);
    }
    void Buy148Diamoonds()
    {
        // Grants 148 gems with no payment step; this is the non-SDK callback for the 148-gem
        // offers.
        Account.instance.addGems(148);
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        Account.instance.setM_save_f(true);
    }
    protected void ButtonLevelUpOnClick(UISceneWidget eventObj)
    {
        // The tips popup is fetched once and reused; it is shown before any branch runs.
        if (tips == null)
        {
            tips = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
        }
        tips.SetVisible(true);

        // Relies on actor and up_info cached by the last Show call. At max level it only reports
        // that and hides the cost, and the popup's callback re-enables the button.
        if (actor.isMaxLevel())
        {
            AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
            tips.callback = LevelUpCollider;
            tips.PopUpTips("当前角色已满级！");
            label_cost.gameObject.SetActive(false);
            return;
        }

        switch (up_info.m_cost_type)
        {
            case 2:
                if (Account.instance.isGems(up_info.m_gems_cost))
                {
                    Account.instance.addGems(-up_info.m_gems_cost);
                    LevleUp();
                } else
                { AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
                    UI_MakeSure ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
                    ui_makesure.SetVisible(true);
                    // A gem shortfall picks the pack by the upgrade's gem price: a cost of 60
                    // offers the 76-gem pack, while a cost of 100 offers the 148-gem pack.
                    if (up_info.m_gems_cost <= 76)
                    {
						
                        ui_makesure.Set("是否花费6元购买76玉髓？",
                                       "购 买", "取 消", null);
						if(Pay.instance.sdk)
						{
							Pay.instance.itemIndex="购买76玉髓";
							ui_makesure.cacelCallBack=Pay.instance.PayItem;
						}
						else
						{
							ui_makesure.cacelCallBack = Buy76Diamoonds;
						}
                    }
                    else
                    {
						
						ui_makesure.Set("是否花费10元购买148玉髓？",
							"购 买", "取 消", null);
						if(Pay.instance.sdk)
						{
							Pay.instance.itemIndex="购买148玉髓";
							ui_makesure.cacelCallBack=Pay.instance.PayItem;
						}
						else
						{
                        	ui_makesure.cacelCallBack = Buy148Diamoonds;
						}
                    }
                }
                break;
            case 1:
                // A coin shortfall offers the 80-gem-for-50000-coin trade, which BuyCoins carries
                // out.
                if (Account.instance.isGoldCoin(up_info.m_coin_cost))
                {
                    Account.instance.addGoldCoin(-up_info.m_coin_cost);
                    LevleUp();
                } else
                { AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
                    UI_MakeSure ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
                    ui_makesure.SetVisible(true);
                    ui_makesure.Set("是否花费80玉髓购买50k金币？",
                                   "购 买", "取 消", null);
                    ui_makesure.cacelCallBack = BuyCoins;
                }
                break;
        }
       

    }
    /// <summary>
    /// Trades 80 gems for 50000 coins when isGems(80) is true; otherwise it chains to a second
    /// dialog that offers the 148-gem pack.
    /// </summary>
    private void  BuyCoins()
    {
        if (Account.instance.isGems(80))
        {
            Account.instance.addGems(-80);
            Account.instance.addGoldCoin(50000);
            Account.instance.setM_save_f(true);
        }
        else
        {
            UI_MakeSure ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
            ui_makesure.SetVisible(true);
            ui_makesure.Set("是否花费10元购买148玉髓？",
                           "购 买", "取 消", null);
			if(Pay.instance.sdk)
			{
                Pay.instance.itemIndex = "购买148玉髓";
				ui_makesure.cacelCallBack=Pay.instance.PayItem;
			}
			else
			{
				ui_makesure.cacelCallBack = Buy148Diamoonds;
			}
        }

    }
    /// <summary>
    /// Called only after the price is debited. The collider stays off until the tips popup calls
    /// LevelUpCollider. Skill entries come from up_info, which must be read before Show replaces it
    /// with the following level's entry.
    /// </summary>
    private void  LevleUp()
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.UPGRADEANDBUY);
        Upgrade(actor.Id(), 1,true);
        actor = ActorInfoManager.instance.getActorInfo(showModel.ArrId);
        skillDef.Clear();
        m_Button_LevelUp.collider.enabled = false;
        if (!actor.skill1.Equals(string.Empty))
        {
            skillDef.Add(up_info.skill1);
        }
        if (!actor.skill2.Equals(string.Empty))
        {
            skillDef.Add(up_info.skill2);
        }
        if (!actor.skill3.Equals(string.Empty))
        {
            skillDef.Add(up_info.skill3);
        }
        if (!actor.skill4.Equals(string.Empty))
        {
            skillDef.Add(up_info.skill4);
        }
        tips.callback = LevelUpCollider;
        tips.PopUpTips(skillDef, null, true);
        Show();
		// Sends a purchase event keyed by ActorManager's currentId when that actor is at level 3,
		// 4 or 5, with values 40, 60 and 80; other levels send nothing.
		switch(ActorInfoManager.instance.getActorInfo(MonoSingleton<ActorManager>.Instance.currentId).getLevel())
		{
		case 3:
			Umeng.GA.Buy("升级角色"+MonoSingleton<ActorManager>.Instance.currentId.ToString(),1,40);
			break;
		case 4:
			Umeng.GA.Buy("升级角色"+MonoSingleton<ActorManager>.Instance.currentId.ToString(),1,60);
			break;
		case 5:
			Umeng.GA.Buy("升级角色"+MonoSingleton<ActorManager>.Instance.currentId.ToString(),1,80);
			break;
		}
    }
    /// <summary>
    /// Passes _lv to actor.upgrade. A result of -1 opens UI_CheckBuy, other results do nothing
    /// extra, and the save flag is set whenever actor is non-null.
    /// </summary>
    protected void Upgrade(int _id, int _lv = -1, bool _cost = true)
    {
        if (actor != null)
        {
            int result = actor.upgrade(_lv, false);
            switch (result)
            {
                case -1:
                    MonoSingleton<UIManager>.Instance.SetVisible("UI_CheckBuy", true);
                    break;
                case -2:
                    break;
                default:
                    break;
            }
            Account.instance.setM_save_f(true);
        }

    }
    /// <summary>
    /// Popup callback that re-enables the level-up button disabled in LevleUp, so no second upgrade
    /// can start while the popup is up.
    /// </summary>
    private void LevelUpCollider()
    {
        m_Button_LevelUp.collider.enabled = true;
    }
}
