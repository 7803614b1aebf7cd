/*
 * Drives the two facing pages of the character book (pageA and pageB) for the actor that
 * ActorManager currently selects, along with their PetChoose widgets and page dots. Start caches
 * scene objects and then calls ChangeType. ChangeType redraws both pages, works out which player,
 * pet and horse ids to suggest, and sets widget visibility. The level-up, buy and full-level
 * actions change the current actor through ActorInfoManager and Account, call setM_save_f(true),
 * and then redraw the pages or refresh UIChooseMain. The book collider is switched off while a
 * level-up runs and back on from OnButtonCloseIn or the purchase callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageProcessor : MonoSingleton<PageProcessor>
{
    public BookPage pageA;
    public BookPage pageB;
    public PetChoose pcA;
    public PetChoose pcB;
    /// <summary>
    /// OnButtonLevelUpClick disables this, and it is re-enabled once the level-up tips close. It
    /// stays null if the scene has none, and the level-up paths check for that.
    /// </summary>
    private BookColliderEvent m_book_collider_event;
    private UIChooseMain choosemain;
    public GameObject go_ui_advanture;
    private UISceneWidget ue;
    private UI_MakeSure ui_maskSure;
    public UI_tips uiTips;
    /// <summary>
    /// Actor and upgrade data shared between the method that picks an upgrade level and LevleUp,
    /// which reads both. Both must be set before LevleUp runs.
    /// </summary>
    private ActorInfo m_actor_info;
    private ActorUpgradeInfo m_actor_up_info;
    /// <summary>
    /// A reused buffer of skill texts passed to the tips popup. It is cleared on every level-up.
    /// </summary>
    private List<string> skillDef = new List<string>();

    public void Start()
    {
        choosemain = FindObjectOfType<UIChooseMain>();
        if (choosemain != null)
        {
            // The confirmation dialog is a child of UIChooseMain. When no UIChooseMain exists,
            // ui_maskSure stays null and the purchase prompts are skipped.
            ui_maskSure = choosemain.transform.FindChild("UI_MakeSure").GetComponent<UI_MakeSure>();
        }
        // This overwrites pcA and pcB with the PetChoose found under each page, whatever was
        // assigned in the inspector.
        pcA = pageA.GetComponentInChildren<PetChoose>();
        pcB = pageB.GetComponentInChildren<PetChoose>();
        m_book_collider_event = FindObjectOfType<BookColliderEvent>();
        ChangeType(ACTOR_TYPE.ACTOR_PLAYER);
    }

    /// <summary>
    /// With right true, pageB shows the actor from GetLastActor and pageA shows the current one.
    /// Otherwise only pageB is redrawn, with the current actor. Both dots then move to the current
    /// index in the list.
    /// </summary>
    public void Turn(bool right = true)
    {
        if (right)
        {
            pageB.Show(MonoSingleton<ActorManager>.Instance.GetLastActor());
            pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        }
        else
        {
            pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        }
        // pcB takes pcA's sprite name so that both page widgets show the same sprite before they
        // are redrawn.
        pcB.m_Sprite.spriteName = pcA.m_Sprite.spriteName;
        pcA.Show();
        pcB.Show();
        pageA.dot.Turn(MonoSingleton<ActorManager>.Instance.GetCurrentIdInList());
        pageB.dot.Turn(MonoSingleton<ActorManager>.Instance.GetCurrentIdInList());
    }

    public void ChangePageA()
    {
        pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
    }

    /// <summary>
    /// Redraws both pages for the current actor, then picks hint ids. Each category shows the
    /// current item when the player owns the whole set, otherwise the first item not yet owned,
    /// falling back to a default id.
    /// </summary>
    public void ChangeType(ACTOR_TYPE type)
    {
        pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());

        // 角色提示
        string playerId = "101";
        // A full set is 6 players. In that case the hint is the current player; otherwise it is
        // the first player-type actor missing from the owned list.
        if (Account.instance.getCurrentPlayer() != null && Account.instance.GetOwnerPlayersCount() == 6)
        {
            playerId = Account.instance.getCurrentPlayerId().ToString();
        }
        else
        {
            foreach (int actorId in ActorInfoManager.instance.getActorListByType((int)ACTOR_TYPE.ACTOR_PLAYER))
            {
                if (!Account.instance.getOwnerPlayers().Contains(actorId))
                {
                    playerId = actorId.ToString();
                    break;
                }
            }
        }

        // 宠物提示
        string petId = "201";
        if (Account.instance.getCurrentPet() != null && Account.instance.GetOwnerPetsCount() == 4)
        {
            petId = Account.instance.getCurrentPetId().ToString();
        }
        else
        {
            // Pet ids run from 201 to 204. For example, owning 201 and 202 gives petId "203". If
            // all four are owned but getCurrentPet returns null, the default "201" stays.
            for (int i = 0; i < 4; i++)
            {
                if (!Account.instance.getOwnerPets(200 + i + 1))
                {
                    petId = "20" + (i + 1).ToString();
                    break;
                }
            }
        }

        // 坐骑提示
        string horseId = "301";
        if (Account.instance.getCurentHorse() != null && Account.instance.GetOwnerHouseCount() == 3)
        {
            horseId = Account.instance.getCurrentHorseId().ToString();
        }
        else
        {
            // Horse ids run from 301 to 303 and are checked in order, as the pets are.
            for (int i = 0; i < 3; i++)
            {
                if (!Account.instance.getOwnerHorses(300 + i + 1))
                {
                    horseId = "30" + (i + 1).ToString();
                    break;
                }
            }
        }

        pageA.Tips(petId, horseId, playerId);
        pageB.Tips(petId, horseId, playerId);

        // PetChoose widgets appear only for a non-player type whose current id is an owned horse
        // or pet. Players and unowned items hide them.
        if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PLAYER)
        {
            pcA.gameObject.SetActive(false);
            pcB.gameObject.SetActive(false);
        }
        else if (Account.instance.getOwnerHorses().Contains(MonoSingleton<ActorManager>.Instance.currentId) || Account.instance.getOwnerPets().Contains(MonoSingleton<ActorManager>.Instance.currentId))
        {
            pcB.gameObject.SetActive(true);
            pcA.gameObject.SetActive(true);
            pcA.Show();
            pcB.Show();
        }
        else
        {
            pcA.gameObject.SetActive(false);
            pcB.gameObject.SetActive(false);
        }

        // The dot count is GetTypesCount() - 1, so 5 actors of the type give 4 dots. Both pages
        // then highlight the current index.
        pageB.ShowNull();
        pageA.dot.SetDot(MonoSingleton<ActorManager>.Instance.GetTypesCount() - 1);
        pageA.dot.Turn(MonoSingleton<ActorManager>.Instance.GetCurrentIdInList());
        pageB.dot.SetDot(MonoSingleton<ActorManager>.Instance.GetTypesCount() - 1);
        pageB.dot.Turn(MonoSingleton<ActorManager>.Instance.GetCurrentIdInList());

        // Start may have run before UIChooseMain existed, so it is looked up again before SetTrans
        // needs it.
        if (choosemain == null)
        {
            choosemain = FindObjectOfType<UIChooseMain>();
        }
        choosemain.SetTrans(pageA.Player.transform, pageB.Player.transform);
    }

    /// <summary>
    /// Freezes the book collider so the pages cannot be turned while the upgrade and its popup are
    /// handled.
    /// </summary>
    public void OnButtonLevelUpClick()
    {
        if (m_book_collider_event != null)
        {
            m_book_collider_event.setEnable(false);
        }
        OnButtonLevelUpClickIn();
    }

    /// <summary>
    /// Reads the upgrade data for the next level (current level + 1) and charges by m_cost_type: 1
    /// spends coins, 2 spends gems, and any other type does nothing. Without enough currency a
    /// purchase prompt opens, and after buying, the level-up runs only when the button is pressed
    /// again.
    /// </summary>
    public void OnButtonLevelUpClickIn()
    {
        m_actor_info = ActorInfoManager.instance.getActorInfo(MonoSingleton<ActorManager>.Instance.currentId);
        m_actor_up_info = m_actor_info.getUpgradeInfo(m_actor_info.getLevel() + 1);
        switch (m_actor_up_info.m_cost_type)
        {
            case 1://金币升级
                if (Account.instance.isGoldCoin(m_actor_up_info.m_coin_cost))
                {
                    Account.instance.addGoldCoin(-m_actor_up_info.m_coin_cost);
                    LevleUp(1);
                    choosemain.Reflash();
                }
                else if (ui_maskSure != null)
                {
                    AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
                    ui_maskSure.SetVisible(true);
                    // Offers to convert 80 gems into 50000 coins. BuyCoins is added to the
                    // dialog's cacelCallBack.
                    ui_maskSure.Set("是否花费80玉髓购买50k金币！", "确 定", "取 消", null);
                    ui_maskSure.cacelCallBack += BuyCoins;
                }
                break;
            case 2://玉髓升级
                if (Account.instance.isGems(m_actor_up_info.m_gems_cost))
                {
                    Account.instance.addGems(-m_actor_up_info.m_gems_cost);
                    LevleUp(1);
                    choosemain.Reflash();
                }
                else if (ui_maskSure != null)
                {
                    AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
                    ui_maskSure.SetVisible(true);
                    ui_maskSure.Set("是否花费29元购买516玉髓！", "购 买", "取 消", null);
                    // With the payment SDK enabled, the dialog routes to Pay.PayItem with the item
                    // key. Otherwise BuyDiamoonds grants the 516 gems directly.
                    if (Pay.instance.sdk)
                    {
                        Pay.instance.itemIndex = "购买516玉髓";
                        ui_maskSure.cacelCallBack = Pay.instance.PayItem;
                    }
                    else
                    {
                        ui_maskSure.cacelCallBack = BuyDiamoonds;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Spends 80 gems for 50000 coins when affordable and re-enables the book. With fewer than 80
    /// gems, it reopens the dialog as the gem purchase offer, so a coin shortfall can lead on to
    /// buying gems.
    /// </summary>
    private void BuyCoins()
    {
        if (Account.instance.isGems(80))
        {
            Account.instance.addGems(-80);
            Account.instance.addGoldCoin(50000);
            Account.instance.setM_save_f(true);
            MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
            choosemain.Reflash();
        }
        else if (ui_maskSure != null)
        {
            ui_maskSure.SetVisible(true);
            ui_maskSure.Set("是否花费29元购买516玉髓！", "购 买", "取 消", null);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买516玉髓";
                ui_maskSure.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui_maskSure.cacelCallBack = BuyDiamoonds;
            }
        }
    }

    private void BuyDiamoonds()
    {
        Account.instance.addGems(516);
        Account.instance.setM_save_f(true);
        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        choosemain.Reflash();
    }

    /// <summary>
    /// Applies level upgrades to m_actor_info, so OnButtonLevelUpClickIn or DoLevelUpFull must set
    /// m_actor_info and m_actor_up_info first.
    /// </summary>
    private void LevleUp(int level = 1)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.UPGRADEANDBUY);
        m_actor_info.upgrade(level, false);
        Account.instance.setM_save_f(true);

        if (uiTips == null)
        {
            uiTips = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
        }
        uiTips.SetVisible(true);

        // 技能提示
        skillDef.Clear();
        if (!m_actor_info.skill1.Equals(string.Empty))
        {
            skillDef.Add(m_actor_up_info.skill1);
        }
        if (!m_actor_info.skill2.Equals(string.Empty))
        {
            skillDef.Add(m_actor_up_info.skill2);
        }
        if (!m_actor_info.skill3.Equals(string.Empty))
        {
            skillDef.Add(m_actor_up_info.skill3);
        }
        if (!m_actor_info.skill4.Equals(string.Empty))
        {
            skillDef.Add(m_actor_up_info.skill4);
        }
        // Closing the tips runs OnButtonCloseIn, which re-enables the book and redraws the pages
        // at the new level.
        uiTips.callback = OnButtonCloseIn;
        uiTips.PopUpTips(skillDef, null, true);

        // An analytics purchase event is sent only when the new level is 3, 4 or 5, with values
        // 40, 60 and 80. Other levels send none.
        switch (ActorInfoManager.instance.getActorInfo(MonoSingleton<ActorManager>.Instance.currentId).getLevel())
        {
            case 3:
                Umeng.GA.Buy("升级角色" + MonoSingleton<ActorManager>.Instance.currentId.ToString(), 1, 40.0);
                break;
            case 4:
                Umeng.GA.Buy("升级角色" + MonoSingleton<ActorManager>.Instance.currentId.ToString(), 1, 60.0);
                break;
            case 5:
                Umeng.GA.Buy("升级角色" + MonoSingleton<ActorManager>.Instance.currentId.ToString(), 1, 80.0);
                break;
        }
    }

    public void OnButtonCloseIn()
    {
        if (m_book_collider_event != null)
        {
            m_book_collider_event.setEnable(true);
        }
        pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());
    }

    /// <summary>
    /// Reports analytics, clears BookEventManager's buyButtonClick flag, re-enables the book, adds
    /// the current actor to the owned list and redraws both pages.
    /// </summary>
    public void OnButtonBuyClick()
    {
        Umeng.Analytics.Event("4014");
        Umeng.GA.Pay(10.0, Account.instance.UmengPaySource, "人物、宠物、坐骑购买", 1, 10.0);
        MonoSingleton<BookEventManager>.Instance.buyButtonClick = false;
        m_book_collider_event.setEnable(true);
        m_actor_info = ActorInfoManager.instance.getActorInfo(MonoSingleton<ActorManager>.Instance.currentId);
        Account.instance.addOwnerActor(MonoSingleton<ActorManager>.Instance.currentId);
        Account.instance.setM_save_f(true);
        pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        // Player actors never get PetChoose widgets, so only pets and horses switch them on.
        if (MonoSingleton<ActorManager>.Instance.currentType != ACTOR_TYPE.ACTOR_PLAYER)
        {
            pcA.gameObject.SetActive(true);
            pcB.gameObject.SetActive(true);
        }
        MonoSingleton<PageProcessor>.Instance.pcA.Show();
        MonoSingleton<PageProcessor>.Instance.pcB.Show();
        choosemain.Reflash();
    }

    public void OnbuttonLevelUpFull()
    {
        DoLevelUpFull();
        Umeng.GA.Pay(12.0, Account.instance.UmengPaySource, "一键满级", 1, 12.0);
    }

    /// <summary>
    /// Uses the upgrade data of the maximum level, so the tips show that level's skills, and raises
    /// the actor by the remaining gap. For example, level 2 with a maximum of 5 calls LevleUp(3).
    /// No currency is taken in this method.
    /// </summary>
    public void DoLevelUpFull()
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.UPGRADEANDBUY);
        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        m_actor_info = ActorInfoManager.instance.getActorInfo(MonoSingleton<ActorManager>.Instance.currentId);
        m_actor_up_info = m_actor_info.getUpgradeInfo(m_actor_info.getMaxLevel());
        LevleUp(m_actor_info.getMaxLevel() - m_actor_info.getLevel());
        Account.instance.setM_save_f(true);
        pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());
    }

    public void OnAdvantureClick()
    {
        go_ui_advanture.SetActive(true);
    }
}
