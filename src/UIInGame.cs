/*
 * Runs the in-game HUD for one run. Start finds every child widget by name, shows or hides them by
 * the mission's left, top and bottom condition types and the game mode, and wires the item and
 * pause buttons. Update copies the player's LevelModel counters into labels each frame, and
 * ProgressCtrl refreshes the mission text and the countdown every 0.2 seconds. The item handlers
 * share the spr_skillCD fill sprites as cooldown gates, spend items through Account, and open a
 * purchase when none are left. The static MissionManager.m_pause both stops cooldowns and blocks
 * input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIInGame : UIScene
{

    /// <summary>
    /// True while a thousand-metre banner is on screen. ShowDis clears it after two seconds, and
    /// while it is true Update neither starts a new banner nor rewrites the distance label.
    /// </summary>
    private bool isShowDis = false;
    /// <summary>
    /// Last milestone announced, in metres. It only grows in steps of 1000, so it is always a
    /// multiple of 1000, and Update compares the mission's distance against it.
    /// </summary>
    private int shownDistance = 0;
    /// <summary>
    /// Mission cached in Start. Update and ProgressCtrl read it each time they run.
    /// </summary>
    Mission m_mission;


    UISceneWidget m_Button_TimeOut = null;
    UISceneWidget m_Button_Skill01 = null;
    UISceneWidget m_Button_Skill02 = null;
    UISceneWidget m_Button_Skill03 = null;

    /// <summary>
    /// Heart objects Sprite_HP_01 to Sprite_HP_05 in order; entry i stands for hit point i+1. HP
    /// must stay at or below five for the heart loops to stay in range.
    /// </summary>
    List<GameObject> m_hearts = new List<GameObject>();
    /// <summary>
    /// Cooldown overlays of the three active item buttons, indexed 0 to 2. Their fillAmount also
    /// gates clicks: a value above 0.1 makes the handlers return.
    /// </summary>
    UISprite[] spr_skillCD = new UISprite[3];


    UIProgressBar m_Progress_Bottom = null;//底部倒计时进度条


    UILabel m_Label_Score_Count = null;//得分数量
    UILabel m_Label_Coin_Count = null;//金币数量
    UILabel m_Label_Chest_Count = null;//宝箱数量

    UILabel m_Label_Magnet_Count = null;//磁铁数目
    UILabel m_Label_DoubleCoin_Count = null;//双倍金币数目
    UILabel m_Label_Shield_Count = null;//护盾数目

    UILabel m_Label_Progress_bar = null;//进度条的时间
    UILabel m_Label_Dis = null;

    UILabel m_Lable_Pet_Prompt = null;

    UISprite m_Sprite_Type = null;
    UISprite m_Sprite_Dis = null;

    //得到专场类型sprite
    public UISprite getSpriteType()
    {
        // Returns the icon that Start set from the left condition type. It is null until Start has
        // run.
        return m_Sprite_Type;
    }


    UISprite m_sprite_piece = null;//碎片
    UILabel Label_MapItem = null;//碎片

    UILabel Label_Left_TextNum = null;
    UILabel Label_Left_Text = null;
    UILabel label_distance = null;
    UILabel label_maxDis = null;//靠中的最大距离 
    /// <summary>
    /// 卡牌模式
    /// </summary>
    GameObject mainCondition;
    /// <summary>
    /// Card-mode panel, shown only in GAME_MODE_CARDMODE. Its UISlider shows the rechargeable card
    /// count as a fraction of 100.
    /// </summary>
    GameObject cardCondition;
    UILabel label_cardCount;//卡牌数目
    UISlider cardSlider;

    /// <summary>
    /// Parent of the mission condition widgets. It is hidden when the left condition is NONE, in
    /// continue mode, and by Update in boss missions.
    /// </summary>
    GameObject conditionGO;
    /// <summary>
    /// Must be called before the boss item buttons can act, since every boss handler returns early
    /// while boss is null.
    /// </summary>
    public void SetBoss(BossMoveCtrl bmc)
    {
        boss = bmc;
    }
    BossMoveCtrl boss;
    /// <summary>
    /// Found in Start, bound to the player's SkillControl fly handler and hidden there; it stays
    /// hidden until other code turns it on.
    /// </summary>
    [HideInInspector]
    public UISceneWidget skillFlyButton;
    protected override void Start()
    {
        base.Start();
        // The star count is cleared and the player relived before the heart loop reads HP, so the
        // hearts show the revived HP.
        MissionManager.instance.getCurrentMissionInfo().setInGameStarNum(0);
        Account.instance.getCurrentPlayer().relive();
        //add events
        for (int i = 1; i <= 5; ++i)
        {
            // Shows heart i only when i is within HP. For example, with HP 3, hearts 1 to 3 are
            // shown and hearts 4 and 5 are hidden.
            m_hearts.Add(Global.FindChild<UISprite>(this.gameObject.transform, "Sprite_HP_0" + i.ToString()).gameObject);
            m_hearts[i - 1].SetActive(i <= Account.instance.getCurrentPlayer().getHP());
        }
        m_Sprite_Type = Global.FindChild<UISprite>(this.gameObject.transform, "Sprite_Type_Logo");
        m_Label_Dis = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Dis");
        m_Label_Dis.gameObject.SetActive(false);
        m_Label_Progress_bar = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Progress_bar");

        Label_Left_TextNum = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Left_TextNum");

        conditionGO = Global.FindChild(transform, "Condition");

        Label_Left_Text = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Left_Text");

        m_Label_Chest_Count = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Chest_Count");
        m_Label_Coin_Count = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Coin_Count");
        m_Label_Score_Count = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Score_Count");

        m_Label_Magnet_Count = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Magnet_Count");
        m_Label_DoubleCoin_Count = Global.FindChild<UILabel>(this.gameObject.transform, "Label_DoubleCoin_Count");
        m_Label_Shield_Count = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Shield_Count");
        m_Lable_Pet_Prompt = Global.FindChild<UILabel>(this.gameObject.transform, "Label_Pet_Prompt");
        //底部进度条 
        m_Progress_Bottom = Global.FindChild<UIProgressBar>(this.gameObject.transform, "Progress_Bottom");

        m_Sprite_Dis = Global.FindChild<UISprite>(this.gameObject.transform, "Sprite_Dis");
        Label_MapItem = Global.FindChild<UILabel>(this.gameObject.transform, "Label_MapItem");
        m_sprite_piece = Global.FindChild<UISprite>(this.gameObject.transform, "Sprite_piece");

        label_distance = Global.FindChild<UILabel>(transform, "Label_Distance");
        label_maxDis = Global.FindChild<UILabel>(transform, "Label_MaxDistance");

        mainCondition = Global.FindChild(transform, "mainCondition");

        skillFlyButton = Global.FindChild<UISceneWidget>(transform, "SkillFly");
        if (skillFlyButton != null)
        {
            // Reaches into the player's SkillControl directly, so
            // MissionManager.instance.inGame.Player must already exist when this HUD starts.
            skillFlyButton.OnMouseClick = MissionManager.instance.inGame.Player.gameObject.GetComponent<SkillControl>().OnFlyWithHorseButtonClick;
            skillFlyButton.gameObject.SetActive(false);
        }

        cardCondition = Global.FindChild(transform, "CradCondition");
        // GetComponent runs on cardCondition in every mode, so the CradCondition child must exist
        // in the prefab even outside card mode.
        cardSlider = cardCondition.GetComponent<UISlider>();
        label_cardCount = Global.FindChild<UILabel>(transform, "Label_CardCount");
        m_Sprite_Dis.gameObject.SetActive(false);

        // ProgressCtrl is invoked by name, first after 0.1 s and then every 0.2 s, so the mission
        // text and the countdown can lag up to 0.2 s behind the game.
        InvokeRepeating("ProgressCtrl", 0.1F, 0.2F);


        m_Button_TimeOut = GetWidget("Button_TimeOut");


        m_mission = MissionManager.instance.getCurrentMissionInfo();
        // Together with label_distance this reads like "350 / 2000", where the second number is
        // the master distance target.
        label_maxDis.text = " / " + m_mission.getMasterTraditionValue(MissionControlType.MISSION_CONTROL_DISTANCE).ToString();

        // The left condition text and both condition panels are hidden when the mission has no
        // left condition, or in continue mode.
        if (m_mission.getLeftTraditionType() == MissionControlType.MISSION_CONTROL_NONE || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CONTINUE)
        {
            Label_Left_Text.gameObject.SetActive(false);
            conditionGO.SetActive(false);
            mainCondition.SetActive(false);
        }

        // The bottom countdown bar and its label only appear when the mission defines a bottom
        // condition.
        if (m_mission.getBottomTraditionType() == MissionControlType.MISSION_CONTROL_NONE)
        {
            m_Progress_Bottom.gameObject.SetActive(false);
            m_Label_Progress_bar.gameObject.SetActive(false);
        }

        // The map piece counter is hidden without a top condition, and in continue or card mode. A
        // zero map-item target also hides the label further down.
        if (m_mission.getTopTraditionType() == MissionControlType.MISSION_CONTROL_NONE || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CONTINUE || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            Label_MapItem.gameObject.SetActive(false);
            m_sprite_piece.gameObject.SetActive(false);
        }



        if (m_Button_TimeOut != null)
        {
            m_Button_TimeOut.OnMouseClick = this.ButtonTimeOutOnClick;
        }

        for (int i = 0; i < Account.instance.getCurrentPlayer().getHP(); ++i)
        {
            m_hearts[i].SetActive(true);
        }
        // Non-boss missions use the regular item buttons and hide the boss set, and boss missions
        // do the reverse. The same three fields and cooldown slots hold whichever set is active,
        // so HideSkill, ShowSkill and the cooldowns work on either set.
        if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
        {
            m_Button_Skill01 = GetWidget("Button_Skill01");//吸铁石
            if (m_Button_Skill01 != null)
            {
                spr_skillCD[0] = Global.FindChild<UISprite>(m_Button_Skill01.transform, "Sprite_coolddown");
                m_Button_Skill01.OnMouseClick = this.ButtonSkill01OnClick;
            }
            GetWidget("Button_Skill_Boos01").gameObject.SetActive(false);

            m_Button_Skill02 = GetWidget("Button_Skill02");//双倍金币
            if (m_Button_Skill02 != null)
            {
                spr_skillCD[1] = Global.FindChild<UISprite>(m_Button_Skill02.transform, "Sprite_coolddown");
                m_Button_Skill02.OnMouseClick = this.ButtonSkill02OnClick;
            }
            GetWidget("Button_Skill_Boos02").gameObject.SetActive(false);

            m_Button_Skill03 = GetWidget("Button_Skill03");//护盾
            if (m_Button_Skill03 != null)
            {
                spr_skillCD[2] = Global.FindChild<UISprite>(m_Button_Skill03.transform, "Sprite_coolddown");
                m_Button_Skill03.OnMouseClick = this.ButtonSkill03OnClick;
            }
            GetWidget("Button_Skill_Boos03").gameObject.SetActive(false);

            // On first play the main condition panel stays hidden. Otherwise it shows only in
            // mission mode.
            if (Account.instance.getIsFristPlay())
            {
                mainCondition.SetActive(false);
            }
            else
            {
                mainCondition.SetActive(MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MISSION);
            }
        }
        else
        {
            m_Button_Skill01 = GetWidget("Button_Skill_Boos01");//吸铁石
            if (m_Button_Skill01 != null)
            {
                spr_skillCD[0] = Global.FindChild<UISprite>(m_Button_Skill01.transform, "Sprite_coolddown"); m_Button_Skill01.OnMouseClick = this.ButtonBoss01OnClick;
            }
            GetWidget("Button_Skill01").gameObject.SetActive(false);

            m_Button_Skill02 = GetWidget("Button_Skill_Boos02");//双倍金币
            if (m_Button_Skill02 != null)
            {
                spr_skillCD[1] = Global.FindChild<UISprite>(m_Button_Skill02.transform, "Sprite_coolddown");
                m_Button_Skill02.OnMouseClick = this.ButtonBoss02OnClick;
            }
            GetWidget("Button_Skill02").gameObject.SetActive(false);

            m_Button_Skill03 = GetWidget("Button_Skill_Boos03");//护盾
            if (m_Button_Skill03 != null)
            {
                spr_skillCD[2] = Global.FindChild<UISprite>(m_Button_Skill03.transform, "Sprite_coolddown");
                m_Button_Skill03.OnMouseClick = this.ButtonBoss03OnClick;
            }
            GetWidget("Button_Skill03").gameObject.SetActive(false);

            mainCondition.SetActive(false);
        }
        m_Lable_Pet_Prompt.gameObject.SetActive(false);

        // Picks the left condition icon. Condition types not listed keep the sprite the prefab
        // already has.
        switch (m_mission.getLeftTraditionType())
        {
            case MissionControlType.MISSION_CONTROL_GOLD:
                m_Sprite_Type.spriteName = "Ui_Fight_Icom_Gold";
                break;
            case MissionControlType.MISSION_CONTROL_BOX:
                m_Sprite_Type.spriteName = "Ui_Fight_Box_Gold";
                break;
            case MissionControlType.MISSION_CONTROL_RED:
                m_Sprite_Type.spriteName = "Ui_CustomsPass_Icom_Red";
                break;
            case MissionControlType.MISSION_CONTROL_GREEN:
                m_Sprite_Type.spriteName = "Ui_Fight_Schedule_Green";
                break;
            case MissionControlType.MISSION_CONTROL_BLUE:
                m_Sprite_Type.spriteName = "Ui_Fight_Schedule_Blue";
                break;
            case MissionControlType.MISSION_CONTROL_KICKMOUSE:
                m_Sprite_Type.spriteName = "Ui_Fight_Schedule_Mouse";
                break;
            default:
                break;
        }

        // Called after the button set is chosen, because ResetItemCount also picks its item ids by
        // the master condition type.
        ResetItemCount();

        if (m_mission.getTopTraditionValue(MissionControlType.MISSION_CONTROL_MAPITEM) == 0)
        {
            Label_MapItem.gameObject.SetActive(false);
        }
        if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            cardCondition.SetActive(true);
        }
        else cardCondition.SetActive(false);
    }


    /// <summary>
    /// Does nothing unless Start found all three item buttons. Otherwise it hides the buttons,
    /// their counters and the condition panels.
    /// </summary>
    public void HideSkill()
    {
        if (m_Button_Skill01 != null && m_Button_Skill02 != null && m_Button_Skill03 != null)
        {
            m_Button_Skill01.gameObject.SetActive(false);
            m_Button_Skill02.gameObject.SetActive(false);
            m_Button_Skill03.gameObject.SetActive(false);
            m_Label_Magnet_Count.gameObject.SetActive(false);
            m_Label_Shield_Count.gameObject.SetActive(false);
            m_Label_DoubleCoin_Count.gameObject.SetActive(false);
            Label_Left_Text.gameObject.SetActive(false);
            conditionGO.SetActive(false);
            mainCondition.SetActive(false);
        }
    }
    /// <summary>
    /// Undoes HideSkill. The condition panels only come back in mission mode outside boss missions,
    /// the same rule Start uses.
    /// </summary>
    public void ShowSkill()
    {
        if (m_Button_Skill01 != null && m_Button_Skill02 != null && m_Button_Skill03 != null)
        {
            m_Button_Skill01.gameObject.SetActive(true);
            m_Button_Skill02.gameObject.SetActive(true);
            m_Button_Skill03.gameObject.SetActive(true);
            m_Label_Magnet_Count.gameObject.SetActive(true);
            m_Label_Shield_Count.gameObject.SetActive(true);
            m_Label_DoubleCoin_Count.gameObject.SetActive(true);
            Label_Left_Text.gameObject.SetActive(true);
            if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MISSION&&MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType()!=MissionControlType.MISSION_CONTROL_BOSS)
            {
                conditionGO.SetActive(true);
                mainCondition.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 显示宠物提示
    /// </summary>
    /// <param name="str"></param>
    public void ShowLablePetPrompt(string str)
    {
        // The prompt hides itself after two seconds, except while the player is in
        // PlayerShotState. In that state it stays up until CloseLablePetPrompt is called.
        m_Lable_Pet_Prompt.gameObject.SetActive(true);
        m_Lable_Pet_Prompt.text = str;
        if (!MissionManager.instance.inGame.Player.StateMachine.IsInState<PlayerShotState>())
            StartCoroutine("HideLablePetPrompt");
    }
    /// <summary>
    /// Started by name from ShowLablePetPrompt. WaitForSeconds follows Time.timeScale, so the two
    /// seconds are game time.
    /// </summary>
    IEnumerator HideLablePetPrompt()
    {
        yield return new WaitForSeconds(2.0f);
        m_Lable_Pet_Prompt.gameObject.SetActive(false);
    }

    //关闭Boss提示
    public void CloseLablePetPrompt()
    {
        // Hides the prompt at once, which is needed for prompts shown during PlayerShotState
        // because no timer was started for them.
        m_Lable_Pet_Prompt.gameObject.SetActive(false);
    }


    private void ButtonBoss01OnClick(UISceneWidget eventObj)
    {
        // Once the boss guide is finished (fristBossAttack is 1), a click is ignored with no boss,
        // during cooldown, while paused, or with HP at 0. Before that, pause is allowed, because
        // the guide itself pauses the game.
        if (boss == null || spr_skillCD[0].fillAmount > 0.1f || MissionManager.m_pause || Account.instance.getCurrentPlayer().getHP() <= 0)
        {
            if (PlayerPrefs.GetInt("fristBossAttack", 0) == 1)
            {
                return;
            }
        }

        // While the guide runs, only the prompted button works. For example, with useBossSkill01
        // true, a boss present, fill 0 and HP 1, the click passes, then the game is unpaused and
        // the guide step is cleared.
        if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0 && (!MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill01 || boss == null || spr_skillCD[0].fillAmount > 0.1f || Account.instance.getCurrentPlayer().getHP() <= 0))
        {
            return;
        }
        //Next Step
        if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0)
        {
            MissionManager.m_pause = false;
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill01 = false;
            MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);
        }
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // No owned count is checked and no purchase is offered for item 4. In boss missions its
        // counter shows "Max" instead of a number.
        if (!MonoSingleton<UIManager>.Instance.isSuccess)
        {
            Account.instance.addOwnerItem(4, -1);
            Account.instance.setM_save_f(true);
        }
        // Attacks, then shows a 1-second cooldown on slot 0.
        boss.PlayerItemAttack(1, 0);
        StartCoroutine(IE_SkillCoolDown(spr_skillCD[0], 1F, true));
    }
    private void ButtonBoss02OnClick(UISceneWidget eventObj)
    {
        // Uses the same two-stage gate as ButtonBoss01OnClick, with useBossSkill02 and cooldown
        // slot 1.
        if (boss == null || spr_skillCD[1].fillAmount > 0.1f || MissionManager.m_pause || Account.instance.getCurrentPlayer().getHP() <= 0)
        {
            if (PlayerPrefs.GetInt("fristBossAttack", 0) == 1)
            {
                return;
            }
        }

        if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0 && (!MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill02 || boss == null || spr_skillCD[1].fillAmount > 0.1f || Account.instance.getCurrentPlayer().getHP() <= 0))
        {
            return;
        }
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Item 5 is spent only when owned and isSuccess is false. Otherwise the purchase flow
        // opens, and buyNormalItem or cancelBuyItem then release the guide step instead.
        if (!MonoSingleton<UIManager>.Instance.isSuccess && Account.instance.getOwnerItemCount(5) > 0)
        {
            Account.instance.addOwnerItem(5, -1);
            Account.instance.setM_save_f(true);
            ResetItemCount();
            boss.PlayerItemAttack(2, 1);
            // 2-second cooldown on slot 1.
            StartCoroutine(IE_SkillCoolDown(spr_skillCD[1], 2F, true));
            //Next Step
            if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0)
            {
                MissionManager.m_pause = false;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill02 = false;
                MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);
            }
        }
        else
        {
            BuyByDayOrNight();
        }
    }
    private void ButtonBoss03OnClick(UISceneWidget eventObj)
    {
        // Same gate with useBossSkill03 and slot 2. This button is the last guide step.
        if (boss == null || spr_skillCD[2].fillAmount > 0.1f || MissionManager.m_pause || Account.instance.getCurrentPlayer().getHP() <= 0)
        {
            if (PlayerPrefs.GetInt("fristBossAttack", 0) == 1)
            {
                return;
            }
        }
        if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0 && (!MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill03 || boss == null || spr_skillCD[2].fillAmount > 0.1f || Account.instance.getCurrentPlayer().getHP() <= 0))
        {
            return;
        }
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        if (!MonoSingleton<UIManager>.Instance.isSuccess && Account.instance.getOwnerItemCount(6) > 0)
        {
            Account.instance.addOwnerItem(6, -1);
            Account.instance.setM_save_f(true);
            ResetItemCount();
            boss.PlayerItemAttack(3, 2);
            // 3-second cooldown on slot 2.
            StartCoroutine(IE_SkillCoolDown(spr_skillCD[2], 3F, true));
            if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0)
            {
                MissionManager.m_pause = false;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill03 = false;
                // Saving fristBossAttack = 1 ends the guide for good, so later clicks go through
                // the stricter first check in all three boss handlers.
                PlayerPrefs.SetInt("fristBossAttack", 1);
                MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);
            }
        }
        else
        {
            BuyByDayOrNight();
        }
    }

    public void buyNormalItem()
    {
        // Records the purchase with the analytics service, then unpauses the game whatever state
        // the guide was in.
        Umeng.Analytics.Event("4009");
        Umeng.GA.Pay(3, Account.instance.UmengPaySource, "道具大礼包", 1, 3);
        MissionManager.m_pause = false;
        // While the boss guide is unfinished, steps two and three are cleared, so a purchase from
        // either step lets play go on.
        if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0)
        {
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill02 = false;
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill03 = false;
            MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);
        }

        // Grants the online-configured count when it is not zero, and 5 otherwise. For example,
        // with a remote value of 0, items 5, 6, 2, 1 and 3 each gain 5.
        if (MonoSingleton<UmengAnalytics>.Instance.GetOnlineGiftByUmeng() != 0)
        {
            Fee_UpdateGiveItemCount(MonoSingleton<UmengAnalytics>.Instance.GetOnlineGiftByUmeng());
        }
        else
        {
            Fee_UpdateGiveItemCount(5);
        }
        Account.instance.setM_save_f(true);
        ResetItemCount();
    }
    public void cancelBuyItem()
    {
        // Cancelling grants nothing, but it unpauses the game and releases the same guide steps as
        // a purchase, so play is not left stuck on a paused prompt.
        MissionManager.m_pause = false;
        if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0)
        {
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill02 = false;
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill03 = false;
            MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);
        }
    }

    static void Fee_UpdateGiveItemCount(int count)
    {
        // Grants both the regular item ids (1, 2, 3) and the boss item ids (5, 6). It neither
        // saves nor refreshes labels, so callers follow with setM_save_f and ResetItemCount.
        Account.instance.gavenItem(5, count);
        Account.instance.gavenItem(6, count);
        Account.instance.gavenItem(2, count);
        Account.instance.gavenItem(1, count);
        Account.instance.gavenItem(3, count);
    }


    IEnumerator IE_SkillCoolDown(UISprite spr, float duration, bool skillActive)
    {
        // Drains the fill from 1 to 0 over duration seconds of unpaused play. For a duration of 2,
        // each frame subtracts deltaTime/2, so the fill reaches zero after two unpaused seconds.
        float speed = 1F / duration;
        spr.fillAmount = 1F;
        // skillActive is the value passed at start; if it is false the loop never runs and the
        // fill drops to 0 at once, showing no cooldown. If HP falls to 0, the loop also ends and
        // the cooldown clears.
        while (skillActive && Account.instance.getCurrentPlayer().getHP() > 0)
        {
            // Frames while m_pause is set leave the fill unchanged, so the cooldown stops with the
            // game.
            if (!MissionManager.m_pause)
                spr.fillAmount -= speed * Time.deltaTime;
            if (spr.fillAmount <= 0F)
            {
                spr.fillAmount = 0F;
                break;
            }
            yield return null;
        }
        spr.fillAmount = 0F;
    }

    /// <summary>
    /// 使用磁铁
    /// </summary>
    /// <param name="eventObj"></param>
    protected void ButtonSkill01OnClick(UISceneWidget eventObj)
    {
        // During the first-play tutorial, a paused magnet step with slot 0 fully cooled is
        // released here, and the click then goes on to use the item. Because && binds tighter than
        // ||, the fill above 0.1 check on the next branch applies to every player.
        if (Account.instance.getIsFristPlay() && MissionManager.m_pause && MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useMagnet && spr_skillCD[0].fillAmount == 0)
        {
            MissionManager.m_pause = false;
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useMagnet = false;
            MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);
        }
        else if (Account.instance.getIsFristPlay() && !MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useMagnet || spr_skillCD[0].fillAmount > 0.1f)
        { return; }


        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // While still paused, for example under the purchase dialog or the pause menu, the click
        // only plays its sound.
        if (!MissionManager.m_pause)
        {
            if (Account.instance.getOwnerItemCount(1) > 0)
            {
                // Starts the magnet for item 1's configured duration, with a cooldown of 10 ×
                // (getAttr(3) + 1) seconds; for example, attribute 2 gives 30 s. IsAbsorbing is
                // read right after the start, and the cooldown only runs if it is true.
                MissionManager.instance.inGame.Player.LevelModel.StartAbsorbingWithCoinMagnet(ItemDefManager.instance.getDef(1).m_duration_time);
                StartCoroutine(IE_SkillCoolDown(spr_skillCD[0], 10f * (Account.instance.getAttr(3) + 1), MissionManager.instance.inGame.Player.LevelModel.IsAbsorbing));
                Account.instance.addOwnerItem(1, -1);
            }
            else
            {
                BuyByDayOrNight();
            }
            // Counters are refreshed in both branches, after a spend and after a direct purchase.
            ResetItemCount();
        }
    }
    /// <summary>
    /// 使用双倍金币道具
    /// </summary>
    /// <param name="eventObj"></param>
    protected void ButtonSkill02OnClick(UISceneWidget eventObj)
    {
        // Same tutorial release and gate as the magnet button, using useDoubleCoin and slot 1.
        if (Account.instance.getIsFristPlay() && MissionManager.m_pause && MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useDoubleCoin && spr_skillCD[1].fillAmount == 0)
        {
            MissionManager.m_pause = false;
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useDoubleCoin = false;
            MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);

        }
        else if (Account.instance.getIsFristPlay() && !MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useDoubleCoin || spr_skillCD[1].fillAmount > 0.1f)
        { return; }

        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        if (!MissionManager.m_pause)
        {
            if (Account.instance.getOwnerItemCount(3) > 0)
            {
                // Uses item 3, with a cooldown of 10 × (getAttr(5) + 1) seconds that only runs if
                // IsDoubleCoin is true.
                MissionManager.instance.inGame.Player.LevelModel.StartCoinMultiplier(ItemDefManager.instance.getDef(3).m_duration_time);
                StartCoroutine(IE_SkillCoolDown(spr_skillCD[1], 10f * (Account.instance.getAttr(5) + 1), MissionManager.instance.inGame.Player.LevelModel.IsDoubleCoin));
                Account.instance.addOwnerItem(3, -1);
            }
            else
            {
                BuyByDayOrNight();
            }
            ResetItemCount();
        }
    }

    /// <summary>
    /// 护盾
    /// </summary>
    /// <param name="eventObj"></param>
    protected void ButtonSkill03OnClick(UISceneWidget eventObj)
    {
        // Same tutorial release and gate again, using useShield and slot 2.
        if (Account.instance.getIsFristPlay() && MissionManager.m_pause && MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useShield && spr_skillCD[2].fillAmount == 0)
        {
            MissionManager.m_pause = false;
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useShield = false;
            MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);
        }
        else if (Account.instance.getIsFristPlay() && !MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useShield || spr_skillCD[2].fillAmount > 0.1f)
        { return; }


        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        if (!MissionManager.m_pause)
        {
            if (Account.instance.getOwnerItemCount(2) > 0)
            {
                // Uses item 2, with a cooldown of 10 × (getAttr(7) + 1) seconds that only runs if
                // IsWithSpecialProtection is true.
                MissionManager.instance.inGame.Player.LevelModel.StartSpecialProtection(ItemDefManager.instance.getDef(2).m_duration_time);
                StartCoroutine(IE_SkillCoolDown(spr_skillCD[2], 10f * (Account.instance.getAttr(7) + 1), MissionManager.instance.inGame.Player.LevelModel.IsWithSpecialProtection));
                Account.instance.addOwnerItem(2, -1);
            }
            else
            {
                BuyByDayOrNight();
            }
            ResetItemCount();
        }
    }

    /// <summary>
    /// 白天或者晚上
    /// </summary>
    void BuyByDayOrNight()
    {

        // When GetMode is false, the game pauses behind a confirmation dialog. When it is true,
        // the purchase starts at once with no dialog.
        if (!MonoSingleton<UmengAnalytics>.Instance.GetMode())
        {
            // 暂停游戏
            UI_MakeSure make = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
            make.SetVisible(true);
            make.Set("是否花费3元购买？\n吸铁石x5,护盾x5,炸弹x5\n双倍金币x5,摸金符x5道具", "购 买", "取 消", null);

            // With Pay.instance.sdk set, the purchase goes through PayItem under the item index
            // set here. Otherwise buyNormalItem grants the items directly.
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "道具大礼包";
                make.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                make.cacelCallBack = buyNormalItem;
            }
            // The purchase sits on cacelCallBack and cancelBuyItem is added to callback. Which
            // dialog button fires each one is decided inside UI_MakeSure.
            make.callback += cancelBuyItem;
            // The game is paused after the callbacks are wired. buyNormalItem and cancelBuyItem
            // both clear this pause.
            MissionManager.m_pause = true;

        }
        else
        {
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "道具大礼包";
                Pay.instance.PayItem();
            }
            else
            {
                buyNormalItem();
            }
        }
    }
    protected void ButtonTimeOutOnClick(UISceneWidget eventObj)
    {

        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Does nothing while the player is dead. Otherwise it cancels any running time-out
        // countdown or relive sequence before opening the pause panel.
        if (!MissionManager.instance.inGame.Player.StateMachine.IsInState<PlayerDeadState>())
        {
            if (MonoSingleton<UIManager>.Instance.isInTimeOutCoroutine)
            {

                // StopAllCoroutines stops every coroutine on the UIStarNum component, not only the
                // countdown.
                MonoSingleton<UIManager>.Instance.GetUI<UIStarNum>("UI_StarNum").StopAllCoroutines();
                MonoSingleton<UIManager>.Instance.isInTimeOutCoroutine = false;
            }
            if (MonoSingleton<UIManager>.Instance.isInReLifeCoroutine)
            {
                MissionManager.instance.inGame.Player.Views.GetView<PlayerAnim>().StopAllCoroutines();
                MonoSingleton<UIManager>.Instance.SetVisible("UI_StarNum", false);
                MonoSingleton<UIManager>.Instance.isInReLifeCoroutine = false;
                // A relive that was interrupted is marked with isToBeRelife, so other code can
                // tell it is still pending.
                MonoSingleton<UIManager>.Instance.isToBeRelife = true;
            }
            //吸血鬼技能结束
            Go.instance.gameObject.SetActive(false);

            // Pauses the game, shows UI_TimeOut, closes the music and refreshes that panel's
            // label, in that order.
            MissionManager.m_pause = true;
            MonoSingleton<UIManager>.Instance.SetVisible("UI_TimeOut", true);
            AudioManager.instance.CloseMusic(false);
            MonoSingleton<UIManager>.Instance.GetUI<UITimeOut>("UI_TimeOut").SetLabel();
        }
    }

    void OnApplicationPause()
    {
        // Runs the same sequence as the time-out button when the app is paused. It is skipped on
        // first play and when the game is already paused, so a second call does not reopen the
        // panel.
        if (!Account.instance.getIsFristPlay() && !MissionManager.m_pause)
        {
            // UI_StarNum is stopped and hidden first, even when the player is dead and the rest of
            // the sequence is skipped.
            MonoSingleton<UIManager>.Instance.GetUI<UIStarNum>("UI_StarNum").StopIE();
            MonoSingleton<UIManager>.Instance.GetUI<UIStarNum>("UI_StarNum").SetVisible(false);
            if (!MissionManager.instance.inGame.Player.StateMachine.IsInState<PlayerDeadState>())
            {
                if (MonoSingleton<UIManager>.Instance.isInTimeOutCoroutine)
                {

                    MonoSingleton<UIManager>.Instance.GetUI<UIStarNum>("UI_StarNum").StopAllCoroutines();
                    MonoSingleton<UIManager>.Instance.isInTimeOutCoroutine = false;
                }
                if (MonoSingleton<UIManager>.Instance.isInReLifeCoroutine)
                {
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerAnim>().StopAllCoroutines();
                    MonoSingleton<UIManager>.Instance.SetVisible("UI_StarNum", false);
                    MonoSingleton<UIManager>.Instance.isInReLifeCoroutine = false;
                    MonoSingleton<UIManager>.Instance.isToBeRelife = true;
                }
                //吸血鬼技能结束
                Go.instance.gameObject.SetActive(false);

                MissionManager.m_pause = true;
                MonoSingleton<UIManager>.Instance.SetVisible("UI_TimeOut", true);
                AudioManager.instance.CloseMusic(false);
                MonoSingleton<UIManager>.Instance.GetUI<UITimeOut>("UI_TimeOut").SetLabel();
            }
        }
    }

    protected override void Update()
    {

        // Shows "current/target", for example "2/5", only when the mission has a map-item target.
        if (m_mission.getTopTraditionValue(MissionControlType.MISSION_CONTROL_MAPITEM) != 0)
            Label_MapItem.text = m_mission.getCurrentValue(MissionControlType.MISSION_CONTROL_MAPITEM) + "/" + m_mission.getTopTraditionValue(MissionControlType.MISSION_CONTROL_MAPITEM);

        m_Label_Coin_Count.text = MissionManager.instance.inGame.Player.LevelModel.coinCount().ToString();
        m_Label_Score_Count.text = MissionManager.instance.inGame.Player.LevelModel.score().ToString();
        m_Label_Chest_Count.text = MissionManager.instance.inGame.Player.LevelModel.GetMushroomCount().ToString();
        // In boss missions the distance label is not updated. Instead the condition and map piece
        // widgets are hidden once, and the activeSelf check keeps this from repeating.
        if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
        {
            label_distance.text = MissionManager.instance.inGame.Player.LevelModel.IntDistance.ToString();
        }
        else
        {
            if (conditionGO.activeSelf)
            {
                conditionGO.SetActive(false);
                Label_MapItem.gameObject.SetActive(false);
                m_sprite_piece.gameObject.SetActive(false);
            }
        }



        if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            label_cardCount.text = MissionManager.instance.inGame.Player.LevelModel.RechargeableCard.ToString();
            // The slider shows cards as a fraction of 100; for example, 35 cards gives 0.35.
            cardSlider.value = MissionManager.instance.inGame.Player.LevelModel.RechargeableCard / 100f;

        }
        // In continue or card mode, once the distance passes the last milestone by more than 1000,
        // the milestone moves up by exactly 1000 and the banner shows for two seconds. For
        // example, with shownDistance 0 and distance 1001, it shows 1000 m. A jump past several
        // thousands is announced one thousand at a time.
        if (m_mission.getCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE) - shownDistance > 1000 && isShowDis == false)
        {
            if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CONTINUE || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
            {
                shownDistance += 1000;
                isShowDis = true;
                m_Label_Dis.gameObject.SetActive(true);
                m_Sprite_Dis.gameObject.SetActive(true);
                m_Label_Dis.text = "已经跑了" + shownDistance.ToString() + "米";
                StartCoroutine(ShowDis());
            }
        }
        else if (!isShowDis)
        {
            if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CONTINUE || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
            {
                if (!m_Label_Dis.gameObject.activeSelf)
                {
                    m_Label_Dis.gameObject.SetActive(true);
                    m_Sprite_Dis.gameObject.SetActive(true);
                }
                m_Label_Dis.text = "已经跑了" + MissionManager.instance.inGame.Player.LevelModel.IntDistance.ToString() + "米";
            }
        }

        // The pause button is hidden while paused, dead or on first play. It is only turned back
        // on when it is inactive, so SetActive is not called every frame.
        if (MissionManager.m_pause || Account.instance.getCurrentPlayer().getHP() <= 0 || Account.instance.getIsFristPlay())
        {
            m_Button_TimeOut.gameObject.SetActive(false);
        }
        else
        {
            if (!m_Button_TimeOut.gameObject.activeSelf)
            {
                m_Button_TimeOut.gameObject.SetActive(true);
            }
        }
    }

    IEnumerator ShowDis()
    {
        // After two seconds the banner is hidden and isShowDis is cleared, which lets Update
        // announce the next milestone.
        yield return new WaitForSeconds(2);
        m_Label_Dis.gameObject.SetActive(false);
        m_Sprite_Dis.gameObject.SetActive(false);
        isShowDis = false;
    }


    private void ProgressCtrl()
    {
        // Invoked by name from Start, so renaming this method stops the updates. It refreshes the
        // left condition text and value, and the bottom countdown.
        if (m_mission != null)
        {
            Label_Left_Text.text = m_mission.GetLeftUIText();

            //根据任务显示不同的图标和相对应的星数
            Label_Left_TextNum.text = m_mission.getLeftUIValue();
            // The text turns green once the left condition's current value reaches its target.
            // Nothing here turns it back.
            if (m_mission.getCurrentValue(m_mission.getLeftTraditionType()) >= m_mission.getLeftTraditionValue(m_mission.getLeftTraditionType()))
            {
                Label_Left_Text.color = new Color(0, 0.6f, 0);
                Label_Left_TextNum.color = new Color(0, 0.6f, 0);
            }
            //底部倒计时进度条
            if (m_mission.getBottomTraditionType() != MissionControlType.MISSION_CONTROL_NONE)
            {
                m_Progress_Bottom.value = m_mission.getBottomUIValue();
                MissionControlType bottomType = m_mission.getBottomTraditionType();
                // The remaining seconds are truncated and then increased by one, which rounds
                // partial seconds up. For example, 60 − 47.3 = 12.7 becomes 13. The value is
                // clamped to 0 once the current value passes the target by a full second.
                int seconds = (int)(m_mission.getBottomTraditionValue(bottomType) - m_mission.getCurrentValue(bottomType)) + 1;
                seconds = seconds < 0 ? 0 : seconds;
                m_Label_Progress_bar.text = "当前时间还剩" + seconds.ToString() + "秒";
            }
        }
    }

    /// <summary>
    /// 重置道具数目
    /// </summary>
    void ResetItemCount()
    {
        // The counters follow the button set chosen in Start. Boss missions show "Max" and the
        // owned counts of items 5 and 6; other missions show items 1, 3 and 2 for magnet, double
        // coin and shield.
        if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
        {
            m_Label_Magnet_Count.text = "Max";
            m_Label_DoubleCoin_Count.text = Account.instance.getOwnerItemCount(5).ToString();
            m_Label_Shield_Count.text = Account.instance.getOwnerItemCount(6).ToString();
        }
        else
        {
            m_Label_Magnet_Count.text = Account.instance.getOwnerItemCount(1).ToString();
            m_Label_DoubleCoin_Count.text = Account.instance.getOwnerItemCount(3).ToString();
            m_Label_Shield_Count.text = Account.instance.getOwnerItemCount(2).ToString();
        }
    }

    /// <summary>
    /// 重置血量
    /// </summary>
    public void ResetHearts()
    {
        // Hides all five hearts, then shows the first HP of them. For example, HP 2 shows hearts 1
        // and 2, which also removes hearts lost since the last call.
        for (int i = 1; i <= 5; ++i)
        {
            m_hearts[i - 1].SetActive(false);
        }
        for (int i = 0; i < Account.instance.getCurrentPlayer().getHP(); ++i)
        {
            m_hearts[i].SetActive(true);
        }
    }
    /// <summary>
    /// 设置指示区域是否开启的按钮的可视
    /// </summary>
    /// <param name="value"></param>
    public void SetButtonTimeOutVisible(bool value)
    {
        // Update sets this button's visibility every frame from pause, HP and first-play state, so
        // a value set here only lasts until the next Update.
        m_Button_TimeOut.gameObject.SetActive(value);
    }
}
