/*
 * Drives the level-complete screen: Awake caches widgets and wires buttons, OnEnable turns a held
 * mission ticket into one card time, ShowLights scores the mission into stars, saves it, fills
 * score and coin labels and schedules the star animation, and ResetLabel fills the title and
 * condition rows. Buttons lead to the next mission, a gem-paid replay, the mission chooser or an
 * actor level-up paid in gems or coins, opening purchase dialogs when the balance is short.
 * ShowLights must run before a level-up click, because it sets the actor and upgrade info that the
 * level-up code reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Umeng;

public class UISuccess : UIScene
{
    #region 初始化
    public UISuccess()
        : base()
    {

    }
    protected override void Awake()
    {
        base.Start();

        Label_Goal = Global.FindChild<UILabel>(transform, "Label_Goal");
        Label_Goal_Add = Global.FindChild<UILabel>(transform, "Label_Goal_Add");
        Label_Gold = Global.FindChild<UILabel>(transform, "Label_Gold");
        Label_Gold_Add = Global.FindChild<UILabel>(transform, "Label_Gold_Add");

        m_Button_Replay = GetWidget("Button_Replay");
        if (m_Button_Replay != null)
        {
            m_Button_Replay.OnMouseClick = ButtonReplayOnClick;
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

        m_Button_LevelUp = GetWidget("Button_LevelUp");
        if (m_Button_LevelUp != null)
        {
            m_Button_LevelUp.OnMouseClick = ButtonLevelUpOnClick;
        }

        // The title effect starts hidden and is shown by ShowLight once stars are scored.
        lighteffect = Global.FindChild(this.transform, "TitleEffect");
        lighteffect.SetActive(false);

        lab_title = Global.FindChild<UILabel>(transform, "Label_missiontitle");

        lab_levelCoin = Global.FindChild<UILabel>(transform, "lab_levelCoin");

        // The novice overlay and all its parts start hidden; the check below or the ticket tween's
        // finish callback turns them back on.
        obj_novice = Global.FindChild(transform, "NoviceUI");
        if (obj_novice != null)
        {
            button_novice_close = Global.FindChild<UISceneWidget>(obj_novice.transform, "Button_Close_Novice");
            Sprite_Hand = Global.FindChild<UISprite>(obj_novice.transform, "Sprite_Hand");
            if (Sprite_Hand != null)
            {
                Sprite_Hand.gameObject.SetActive(false);
            }
            Global.FindChild<UILabel>(obj_novice.transform, "Label").transform.parent.gameObject.SetActive(false);
            if (button_novice_close != null)
            {
                button_novice_close.OnMouseClick = ButtonNoviceCloseOnClick;
                button_novice_close.gameObject.SetActive(false);
            }
            obj_novice.SetActive(false);
        }

        // && binds tighter than ||, so this is true when "kanxiaoshuo" is 0, or when "onecard" is
        // 0 and the current mission id is 2.
        if (PlayerPrefs.GetInt("kanxiaoshuo", 0) == 0 || PlayerPrefs.GetInt("onecard", 0) == 0 && MissionManager.instance.getCurrentMissionId() == 2)
        {
            Sprite_Hand.gameObject.SetActive(true);
            button_novice_close.gameObject.SetActive(true);
            obj_novice.SetActive(true);
        }

        objTicket = Global.FindChild(transform, "Sprite_Ticket");
        if (objTicket != null)
        {
            // When the ticket's fade tween finishes, SetNoviceVisibel re-runs the novice check and
            // also reveals the overlay's label panel.
            objTicket.GetComponent<TweenAlpha>().AddOnFinished(SetNoviceVisibel);
            objTicket.SetActive(false);
        }

        go_Tradition01 = Global.FindChild(transform, "MainTask");
        go_Tradition02 = Global.FindChild(transform, "BranchTask01");
        go_Tradition03 = Global.FindChild(transform, "BranchTask02");
    }

    /// <summary>
    /// Same condition as in Awake; it shows the hand, the label's parent and the close button but
    /// does not reactivate obj_novice itself.
    /// </summary>
    private void SetNoviceVisibel()
    {
        if (PlayerPrefs.GetInt("kanxiaoshuo", 0) == 0 || PlayerPrefs.GetInt("onecard", 0) == 0 && MissionManager.instance.getCurrentMissionId() == 2)
        {
            Sprite_Hand.gameObject.SetActive(true);
            Global.FindChild<UILabel>(obj_novice.transform, "Label").transform.parent.gameObject.SetActive(true);
            button_novice_close.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs each time the screen is enabled: only when the account holds a ticket for this mission
    /// and the mission's success flag is set does it add one card time, consume the ticket, flag a
    /// save and show the ticket sprite.
    /// </summary>
    private void OnEnable()
    {
        if (Account.instance.GetTicket(MissionManager.instance.getCurrentMissionId()) && MissionManager.instance.getCurrentMissionInfo().success_failure_f)
        {
            Account.instance.AddCardTime(1);
            Account.instance.RemoveTicket(MissionManager.instance.getCurrentMissionId());
            Account.instance.setM_save_f(true);
            objTicket.SetActive(true);
        }
    }

    public void ShowLights()
    {
        AudioManager.instance.Victory();
        m_mission = MissionManager.instance.getCurrentMissionInfo();
        actor = ActorInfoManager.instance.getActorInfo(FindObjectOfType<ArrPlayer>().ArrId);

        // Upgrade info for the next level is cached here so the cost label and the level-up button
        // read the same entry.
        up_info = actor.getUpgradeInfo(actor.getLevel() + 1);

        CheckLevelUpCost();



        // Stars are recomputed only if the main condition (tradition 0) was met; otherwise the
        // stored star count is left as it is. Both side conditions met gives 3, neither gives 1,
        // exactly one gives 2.
        if (m_mission.getCurrentState(m_mission.getTradition(0)))
        {
            if (m_mission.getCurrentState(m_mission.getTradition(1)) && m_mission.getCurrentState(m_mission.getTradition(2)))
            {
                m_mission.setInGameStarNum(3);
            }
            else if (!m_mission.getCurrentState(m_mission.getTradition(1)) && !m_mission.getCurrentState(m_mission.getTradition(2)))
            {
                m_mission.setInGameStarNum(1);
            }

            else
            {
                m_mission.setInGameStarNum(2);
            }

            // Boss missions always get 3 stars whenever the main condition passed, overriding the
            // count just set.
            if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
            {
                m_mission.setInGameStarNum(3);
            }

            m_mission.SaveDate();

        }

        // At 3 or more stars only Continue is offered; below that only Replay.
        if (m_mission.getInGameStarNum() >= 3)
        {
            m_Button_Continue.gameObject.SetActive(true);
            m_Button_Replay.gameObject.SetActive(false);
        }
        else
        {
            m_Button_Continue.gameObject.SetActive(false);
            m_Button_Replay.gameObject.SetActive(true);

        }

        ShowLight();

        Label_Goal.text = MissionManager.instance.inGame.Player.LevelModel.score().ToString();

        // A zero bonus attribute hides the bonus label, but its text is still filled below.
        if (Account.instance.getAttr(1) == 0)
        {
            Label_Goal_Add.gameObject.SetActive(false);
        }

        // The bonus is score times attribute 1, cast to int so any fraction is dropped; coins use
        // attribute 2 the same way.
        Label_Goal_Add.text = ((int)(MissionManager.instance.inGame.Player.LevelModel.score() * Account.instance.getAttr(1))).ToString();

        Label_Gold.text = MissionManager.instance.inGame.Player.LevelModel.coinCount().ToString();

        if (Account.instance.getAttr(2) == 0)
        {
            Label_Gold_Add.gameObject.SetActive(false);
        }

        Label_Gold_Add.text = ((int)(MissionManager.instance.inGame.Player.LevelModel.coinCount() * Account.instance.getAttr(2))).ToString();

        m_Lights[0] = Global.FindChild(transform, "Sprite_Light_01");
        m_Lights[1] = Global.FindChild(transform, "Sprite_Light_02");
        m_Lights[2] = Global.FindChild(transform, "Sprite_Light_03");

        // lightCount is read after the star count is saved, and PlayStarsAnim indexes m_Lights
        // with it, so it has to stay within the array's 3 slots.
        lightCount = MissionManager.instance.getCurrentMissionInfo().getInGameStarNum();
        Sprite_Tradition01_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition01_Bool");
        Sprite_Tradition02_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition02_Bool");
        Sprite_Tradition03_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition03_Bool");

        for (int i = 0; i < 3; i++)
        {
            m_Lights[i].SetActive(false);
        }

        // All three lights are hidden first; PlayStarsAnim re-enables the first lightCount of them
        // one second later.
        Invoke("PlayStarsAnim", 1f);
        MonoSingleton<UIManager>.Instance.ReflashData();
        Umeng.GA.FinishLevel(MissionManager.instance.getCurrentMissionId().ToString());

        // The event name uses the first digit of the mission id when the id has more than one
        // digit, else "Star0": mission 14 gives "Star1", mission 7 gives "Star0", mission 105 also
        // gives "Star1". The map is keyed by a label built from the id and holds the star count.
        string levelName = "第" + MissionManager.instance.getCurrentMissionId().ToString() + "关";
        Dictionary<string, string> starMap = new Dictionary<string, string>();
        starMap[levelName] = MissionManager.instance.getCurrentMissionInfo().getInGameStarNum().ToString();
        string starEvent = string.Empty;
        if (MissionManager.instance.getCurrentMissionId().ToString().Length > 1)
        {
            starEvent = "Star" + MissionManager.instance.getCurrentMissionId().ToString().Substring(0, 1);
        }
        else
        {
            starEvent = "Star0";
        }
        Umeng.Analytics.Event(starEvent,starMap);

    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayStarsAnim()
    {
        // Enables and plays lights 0 to lightCount-1 in order, so 2 stars lights the first two.
        for (int i = 0; i < lightCount; i++)
        {
            m_Lights[i].gameObject.SetActive(true);
            m_Lights[i].gameObject.GetComponent<Animation>().Play();
        }
    }

    protected void ButtonContinueOnClick(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Mission 10 cannot advance until the account has 25 stars in total; a tip is shown and
        // nothing else changes.
        if (Account.instance.getStarCount() < 25 && MissionManager.instance.getCurrentMissionId() == 10)
        {
            MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").SetVisible(true);
            MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").NivicePopUpTips("您当前还未获得25颗星，无法开启下一关");
            return;
        }

        Account.instance.getCurrentPlayer().relive();
        // The star count is reset after setCurrentMission, so it clears the next mission's in-game
        // stars, not the finished one's.
        MissionManager.instance.setCurrentMission(MissionManager.instance.getCurrentMissionId() + 1, false);
        MissionManager.instance.getCurrentMissionInfo().setInGameStarNum(0);
        StartCoroutine("LodingScene");
    }

    protected void ButtonReplayOnClick(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // A replay costs 30 gems; with fewer, the purchase dialog opens and no replay starts.
        if (Account.instance.isGems(30))
        {
            Account.instance.addGems(-30);
            Replay();
        }
        else
        {
            UI_MakeSure ui = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
            ui.SetVisible(true);
            ui.Set("是否花费6元购买76玉髓？", "购 买", "取 消", null);
            // With the SDK flag set, the dialog's callback goes through Pay with the item key set
            // just before; otherwise BuyDiamoonds grants 76 gems directly.
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买76玉髓";
                ui.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui.cacelCallBack = BuyDiamoonds;
            }
        }
    }

    private void BuyDiamoonds()
    {
        Account.instance.addGems(76);
        Account.instance.setM_save_f(true);
    }

    /// <summary>
    /// Trades 80 gems for 50000 coins; with too few gems it opens the same 76-gem purchase dialog
    /// as Replay.
    /// </summary>
    private void BuyCoins()
    {
        if (Account.instance.isGems(80))
        {
            Account.instance.addGems(-80);
            Account.instance.addGoldCoin(50000);
            Account.instance.setM_save_f(true);
        }
        else
        {
            UI_MakeSure ui = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
            ui.SetVisible(true);
            ui.Set("是否花费6元购买76玉髓？", "购 买", "取 消", null);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买76玉髓";
                ui.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui.cacelCallBack = BuyDiamoonds;
            }
        }
    }

    /// <summary>
    /// Reloads the same mission with true passed to setCurrentMission and doubleMode set, clears
    /// its in-game stars, then loads UILoading.
    /// </summary>
    private void Replay()
    {
        MissionManager.doubleMode = true;
        Account.instance.getCurrentPlayer().relive();
        MissionManager.instance.setCurrentMission(MissionManager.instance.getCurrentMissionId(), true);
        MissionManager.instance.getCurrentMissionInfo().setInGameStarNum(0);
        StartCoroutine("LodingScene");
    }
    private void ButtonNoviceCloseOnClick(UISceneWidget obj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        StartCoroutine(EnterLoginScene());
        // Checks the Image component's enabled flag, not whether its GameObject is active.
        if (Sprite_Hand.enabled)
        {
            Umeng.Analytics.Event("1204");
        }
    }
    #region 继续按钮方法
    protected void ButtonCloseOnClick(UISceneWidget eventObj)
    {

        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        StartCoroutine(EnterMissionGame());
    }

    protected IEnumerator LodingScene()
    {
        yield return Application.LoadLevelAsync("UILoading");
    }


    /// <summary>
    /// The async field ends up holding only the second operation, and only that one is polled.
    /// Activation is held back until progress reaches 0.9, where Unity stops reporting progress
    /// while allowSceneActivation is false; the scene then switches.
    /// </summary>
    private IEnumerator EnterMissionGame()
    {
        async = Application.LoadLevelAdditiveAsync("TempLoading");
        async = Application.LoadLevelAsync("UIMissonChoose");
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
    }

    /// <summary>
    /// Same hold-then-activate loading as EnterMissionGame, but for UIGameEnter, switching to login
    /// music once activation is allowed.
    /// </summary>
    private IEnumerator EnterLoginScene()
    {
        async = Application.LoadLevelAdditiveAsync("TempLoading");
        async = Application.LoadLevelAsync("UIGameEnter");
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
        AudioManager.instance.CloseMusic(AudioManager.instance.getLastMusicState());
        AudioManager.instance.PlayBGMLogin();
    }

    protected IEnumerator LodingIndex()
    {
        AudioManager.instance.CloseMusic(false);
        yield return Application.LoadLevelAsync("UIChoose");
    }


    #endregion
    #region 升级方法
    private void Buy76Diamoonds()
    {
        Account.instance.addGems(76);
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        Account.instance.setM_save_f(true);
    }
    private void Buy148Diamoonds()
    {
        Account.instance.addGems(148);
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        Account.instance.setM_save_f(true);
    }


    /// <summary>
    /// The UI_Tips instance is cached in tips on first use; LevleUp later relies on that cached
    /// reference.
    /// </summary>
    protected void ButtonLevelUpOnClick(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        MonoSingleton<UIManager>.Instance.isSuccess = true;
        if (tips == null)
        {
            tips = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
        }
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Tips", true);
        // At max level only a notice is shown; its callback re-enables the level-up collider.
        if (actor.isMaxLevel())
        {
            MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").callback = LevelUpCollider;
            MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").PopUpTips("当前角色已满级！");
            return;
        }
        // Cost type 2 pays in gems, 1 in coins; any other type does nothing and only refreshes the
        // cost label below.
        switch (up_info.m_cost_type)
        {
            case 2:
                if (Account.instance.isGems(up_info.m_gems_cost))
                {
                    Account.instance.addGems(-up_info.m_gems_cost);
                    LevleUp();
                }
                else
                {
                    AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
                    UI_MakeSure ui = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
                    ui.SetVisible(true);
                    // The smaller pack is offered when it covers the cost: a 60-gem upgrade offers
                    // the 76 pack, a 100-gem upgrade offers the 148 pack.
                    if (up_info.m_gems_cost <= 76)
                    {
                        ui.Set("是否花费6元购买76玉髓？", "购 买", "取 消", null);
                        if (Pay.instance.sdk)
                        {
                            Pay.instance.itemIndex = "购买76玉髓";
                            ui.cacelCallBack = Pay.instance.PayItem;
                        }
                        else
                        {
                            ui.cacelCallBack = Buy76Diamoonds;
                        }
                    }
                    else
                    {
                        ui.Set("是否花费10元购买148玉髓？", "购 买", "取 消", null);
                        if (Pay.instance.sdk)
                        {
                            Pay.instance.itemIndex = "购买148玉髓";
                            ui.cacelCallBack = Pay.instance.PayItem;
                        }
                        else
                        {
                            ui.cacelCallBack = Buy148Diamoonds;
                        }
                    }
                }
                break;
            case 1:
                if (Account.instance.isGoldCoin(up_info.m_coin_cost))
                {
                    Account.instance.addGoldCoin(-up_info.m_coin_cost);
                    LevleUp();
                }
                else
                {
                    UI_MakeSure ui = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
                    ui.SetVisible(true);
                    ui.Set("是否花费80玉髓购买50k金币？", "购 买", "取 消", null);
                    ui.cacelCallBack = BuyCoins;
                }
                break;
        }

        // Refreshes the label after any outcome so it shows the cost of whatever level is now
        // next.
        CheckLevelUpCost();


    }

    /// <summary>
    /// up_info was fetched for level+1 before Upgrade, so after the upgrade it describes the level
    /// just reached, and its skills are shown for each non-empty skill slot of the actor.
    /// </summary>
    private void LevleUp()
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.UPGRADEANDBUY);
        Upgrade(actor.Id(), 1);
        skillDef.Clear();
        // The button stays disabled until the tips popup invokes LevelUpCollider, so repeated
        // clicks cannot stack upgrades.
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
        CheckLevelUpCost();
        // Reports a purchase only when ActorManager's current actor is now at level 3, 4 or 5,
        // with value 40, 60 or 80; other levels send nothing.
        switch (ActorInfoManager.instance.getActorInfo(MonoSingleton<ActorManager>.Instance.currentId).getLevel())
        {
            case 3:
                Umeng.GA.Buy("升级角色" + MonoSingleton<ActorManager>.Instance.currentId.ToString(), 1, 40);
                break;
            case 4:
                Umeng.GA.Buy("升级角色" + MonoSingleton<ActorManager>.Instance.currentId.ToString(), 1, 60);
                break;
            case 5:
                Umeng.GA.Buy("升级角色" + MonoSingleton<ActorManager>.Instance.currentId.ToString(), 1, 80);

                break;



        }
    }

    private void LevelUpCollider()
    {
        m_Button_LevelUp.collider.enabled = true;
    }


    #endregion
    public void ResetLabel()
    {
        // On a first play the screen hides its parent, clears the first-play flag, saves and loads
        // UIChoose instead of filling any labels.
        if (Account.instance.getIsFristPlay())
        {
            StartCoroutine(LodingIndex());
            Global.HideOrAppear(transform.parent, false);
            Account.instance.setIsFristPlay(0);
            Account.instance.setM_save_f(true);
            return;
        }
        m_mission = MissionManager.instance.getCurrentMissionInfo();

        m_Label_Condition01 = Global.FindChild<UILabel>(transform, "Label_Condition01");
        m_Label_Condition02 = Global.FindChild<UILabel>(transform, "Label_Condition02");
        m_Label_Condition03 = Global.FindChild<UILabel>(transform, "Label_Condition03");
        Sprite_Tradition01_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition01_Bool");
        Sprite_Tradition02_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition02_Bool");
        Sprite_Tradition03_Bool = Global.FindChild<UISprite>(transform, "Sprite_Tradition03_Bool");
        go_Tradition01 = Global.FindChild(transform, "MainTask");
        go_Tradition02 = Global.FindChild(transform, "BranchTask01");
        go_Tradition03 = Global.FindChild(transform, "BranchTask02");


        lab_title.text = m_mission.m_name;
        m_Label_Condition01.text = m_mission.getTraditionTip(m_mission.getTradition(0));

        m_Label_Condition02.text = m_mission.getTraditionTip(m_mission.getTradition(1));

        m_Label_Condition03.text = m_mission.getTraditionTip(m_mission.getTradition(2));


        // For non-boss missions the main row's text passes through SetByMissonCondition, which
        // picks its icon and strips the leading code letter. Boss missions keep the raw tip, blank
        // the icon and use a different label position.
        if (m_mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
        {
            m_Label_Condition01.text = SetByMissonCondition(go_Tradition01, 0);
            m_Label_Condition01.transform.localPosition = new Vector3(-122, 217, 0);

        }
        else
        {
            Global.FindChild<UISprite>(go_Tradition01.transform, "Sprite_Icon").spriteName = string.Empty;
            m_Label_Condition01.transform.localPosition = new Vector3(-143, 208, 0);
        }
        if (m_mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
        {
            m_Label_Condition02.text = SetByMissonCondition(go_Tradition02, 1);
        }
        if (m_mission.getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
        {
            m_Label_Condition03.text = SetByMissonCondition(go_Tradition03, 2);
        }
        // An empty second condition hides its row and moves the main row to (80, 50).
        if (m_Label_Condition02.text.Equals(string.Empty))
        {
            go_Tradition02.SetActive(false);
            go_Tradition01.transform.localPosition = new Vector3(80, 50, 0);
        }
        else
        {
            go_Tradition02.SetActive(true);
            if (m_mission.getCurrentState(m_mission.getTradition(1)))
            {
                Sprite_Tradition02_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
            }
            else
            {
                Sprite_Tradition02_Bool.spriteName = "Ui_CustomsPass_Icom_No";
            }
        }
        // An empty third condition only hides its row; positions are unchanged.
        if (m_Label_Condition03.text.Equals(string.Empty))
        {
            go_Tradition03.SetActive(false);
        }
        else
        {
            go_Tradition03.SetActive(true);
            if (m_mission.getCurrentState(m_mission.getTradition(2)))
            {
                Sprite_Tradition03_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
            }
            else
            {
                Sprite_Tradition03_Bool.spriteName = "Ui_CustomsPass_Icom_No";
            }
        }
        if (m_mission.getCurrentState(m_mission.getTradition(0)))
        {
            Sprite_Tradition01_Bool.spriteName = "Ui_CustomsPass_Icom_Yes";
        }
        else
        {
            Sprite_Tradition01_Bool.spriteName = "Ui_CustomsPass_Icom_No";
        }
    }

    /// <summary>
    /// 设置亮灯
    /// </summary>
    private void ShowLight()
    {
        lighteffect.SetActive(true);
    }
    #endregion
    #region 任务条件
    /// <summary>
    /// The first character of a non-empty tip selects the row's icon and is removed from the
    /// returned text: "Bxyz" sets Ui_Fight_Schedule_Mouse and returns "xyz". An unlisted letter
    /// leaves the icon as it was but is still stripped, and an empty tip is returned untouched.
    /// </summary>
    private string SetByMissonCondition(GameObject go_Tradition, int traditionTip)
    {
        Mission mss = MissionManager.instance.getCurrentMissionInfo();
        string str = mss.getTraditionTip(mss.getTradition(traditionTip));
        if (str.Equals(string.Empty))
            return str;

        switch (str.Substring(0, 1))
        {
            case "A":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Icom_Gold";
                break;
            case "B":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Schedule_Mouse";
                break;
            case "C":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Schedule_Green";
                break;
            case "D":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Box_Gold";
                break;
            case "E":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_CustomsPass_Icom_Red";
                break;
            case "F":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Schedule_Blue";
                break;
            case "R":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Btn_Run";
                break;
            case "L":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Btn_Time";
                break;
            case "S":
                Global.FindChild<UISprite>(go_Tradition.transform, "Sprite_Icon").spriteName = "Ui_Fight_Icom_Chip";
                break;
        }

        return str.Substring(1);
    }
    #endregion
    #region 技能

    /// <summary>
    /// Does nothing for an unknown id. A state of -1 or -2 from upgrade opens UI_CheckBuy; any
    /// other result is silent. A save is flagged in every case where the actor exists.
    /// </summary>
    protected void Upgrade(int _id, int _lv = -1, bool _cost = true)
    {
        ActorInfo info = ActorInfoManager.instance.getActorInfo(_id);

        if (info != null)
        {
            int state = info.upgrade(_lv, false);


            switch (state)
            {
                case -1:
                    MonoSingleton<UIManager>.Instance.SetVisible("UI_CheckBuy", true);
                    break;

                case -2:
                    MonoSingleton<UIManager>.Instance.SetVisible("UI_CheckBuy", true);
                    break;



                default:
                    break;

            }
            Account.instance.setM_save_f(true);
        }
    }


    private void CheckLevelUpCost()
    {
        // Falls back to the child "Label_levelUpCoin" when Awake's lookup of "lab_levelCoin" found
        // nothing.
        if (lab_levelCoin == null)
        {
            lab_levelCoin = Global.FindChild<UILabel>(transform, "Label_levelUpCoin");
        }
        // Needs actor set by ShowLights. Re-reading the next level's info here keeps up_info
        // current after an upgrade.
        up_info = actor.getUpgradeInfo(actor.getLevel() + 1);
        if (!actor.isMaxLevel())
        {
            switch (up_info.m_cost_type)
            {
                case 2:
                    lab_levelCoin.text = "花费" + up_info.m_gems_cost.ToString() + "玉髓";
                    break;
                case 1:
                    lab_levelCoin.text = "花费" + up_info.m_coin_cost.ToString() + "金币";
                    break;
            }
        }
        else
        {
            // At max level the cost label is cleared rather than showing a stale price.
            lab_levelCoin.text = string.Empty;
        }
    }


    #endregion
    #region 变量
    UISceneWidget m_Button_Replay;
    UISceneWidget m_Button_Close;
    UISceneWidget m_Button_Continue;
    UISceneWidget m_Button_LevelUp;
    /// <summary>
    /// Fixed at three slots, filled in ShowLights and read by PlayStarsAnim.
    /// </summary>
    GameObject[] m_Lights = new GameObject[3];
    UILabel Label_Goal;
    UILabel Label_Goal_Add;
    UILabel Label_Gold;
    UILabel Label_Gold_Add;
    UILabel m_Label_Condition01;
    UILabel m_Label_Condition02;
    UILabel m_Label_Condition03;
    Mission m_mission;
    UILabel lab_title;
    UILabel lab_levelCoin;
    GameObject go_Tradition01;
    GameObject go_Tradition02;
    GameObject go_Tradition03;
    UISprite Sprite_Tradition01_Bool;
    UISprite Sprite_Tradition02_Bool;
    UISprite Sprite_Tradition03_Bool;
    GameObject lighteffect;

    GameObject obj_novice;
    UISceneWidget button_novice_close;
    UISprite Sprite_Hand;

    /// <summary>
    /// Star count captured in ShowLights for the delayed PlayStarsAnim call.
    /// </summary>
    int lightCount;
    /// <summary>
    /// Reused for each level-up; cleared before being refilled in LevleUp.
    /// </summary>
    List<string> skillDef = new List<string>();

    GameObject objTicket;

    /// <summary>
    /// Both set in ShowLights from the scene's ArrPlayer; up_info is then refreshed by
    /// CheckLevelUpCost.
    /// </summary>
    ActorInfo actor = null;
    ActorUpgradeInfo up_info = null;
    UI_tips tips;

    /// <summary>
    /// Holds the latest scene load started by the enter coroutines.
    /// </summary>
    AsyncOperation async;

    #endregion
}
