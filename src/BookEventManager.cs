/*
 * Drives a character-selection book screen. Each frame it highlights one of three display objects
 * according to ActorManager's current type, and its button handlers turn pages, play the book's
 * "back" or "next" clip, and start coroutines that wait for that clip before releasing input and
 * playing a voice line. Purchase handlers either spend coins or gems held by Account, hand off to
 * Pay, or open a UI_MakeSure dialog whose two callbacks point back at methods here. Paths that end
 * in play call EnterMissionGame, which loads a scene chosen by UIManager's game mode. The isInTurn
 * flag serialises page turns, and book must be found in Start before any handler runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BookEventManager : MonoSingleton<BookEventManager>
{
    /// <summary>
    /// Juese, Chongwu and Zuoqi are the three objects Update repositions and tints, so each needs a
    /// renderer.
    /// </summary>
    public GameObject Juese;
    public GameObject Chongwu;
    public GameObject Zuoqi;
    private GameObject book;
    /// <summary>
    /// Built in Start. Only its x (0.44) is read, and the selected object is drawn 0.02 to the left
    /// of it.
    /// </summary>
    private Vector3 normalPosition;
    public GameObject shadow2;
    public NoviceActorType _type;
    /// <summary>
    /// Set while a page-turn clip runs so repeat clicks are ignored. IEBookAnimReset and OnEnable
    /// clear it.
    /// </summary>
    private bool isInTurn = false;
    /// <summary>
    /// Re-fetched from UIChooseMain by each method that opens the dialog.
    /// </summary>
    private UI_MakeSure ui_makesure;
    /// <summary>
    /// Set by OnButtonBuyClick and cleared by ReturnToFirst and EnterMissionGame.
    /// </summary>
    public bool buyButtonClick = false;
    /// <summary>
    /// Holds the latest scene-load operation. EnterMissionGame and EnterGame assign it twice, so
    /// the second load is the one polled.
    /// </summary>
    AsyncOperation async;

    /// <summary>
    /// Runs every frame, so the highlight follows any change to ActorManager.currentType without a
    /// separate call. For ACTOR_PET, Chongwu moves to x = 0.44 - 0.02 = 0.42 and turns white, while
    /// the other two sit at 0.44 and turn gray. y and z are kept. Any other type value leaves all
    /// three untouched.
    /// </summary>
    void Update()
    {
        switch (MonoSingleton<ActorManager>.Instance.currentType)
        {
            case ACTOR_TYPE.ACTOR_PLAYER:
                Juese.transform.position = new Vector3(normalPosition.x - 0.02f, Juese.transform.position.y, Juese.transform.position.z);
                Zuoqi.transform.position = new Vector3(normalPosition.x, Zuoqi.transform.position.y, Zuoqi.transform.position.z);
                Chongwu.transform.position = new Vector3(normalPosition.x, Chongwu.transform.position.y, Chongwu.transform.position.z);                

                Juese.renderer.material.color = Color.white;
                Chongwu.renderer.material.color = Color.gray;
                Zuoqi.renderer.material.color = Color.gray;
                break;
            case ACTOR_TYPE.ACTOR_PET:                
                Chongwu.transform.position = new Vector3(normalPosition.x - 0.02f, Chongwu.transform.position.y, Chongwu.transform.position.z);
                Zuoqi.transform.position = new Vector3(normalPosition.x, Zuoqi.transform.position.y, Zuoqi.transform.position.z);                
                Juese.transform.position = new Vector3(normalPosition.x, Juese.transform.position.y, Juese.transform.position.z);

                Juese.renderer.material.color = Color.gray;
                Chongwu.renderer.material.color = Color.white;
                Zuoqi.renderer.material.color = Color.gray;
                break;
            case ACTOR_TYPE.ACTOR_HORSE:
                Zuoqi.transform.position = new Vector3(normalPosition.x - 0.02f, Zuoqi.transform.position.y, Zuoqi.transform.position.z);
                Chongwu.transform.position = new Vector3(normalPosition.x, Chongwu.transform.position.y, Chongwu.transform.position.z);                
                Juese.transform.position = new Vector3(normalPosition.x, Juese.transform.position.y, Juese.transform.position.z);

                Juese.renderer.material.color = Color.gray;
                Chongwu.renderer.material.color = Color.gray;
                Zuoqi.renderer.material.color = Color.white;
                break;
        }
    }

    /// <summary>
    /// Caches the object tagged "Chase" as book. Every animation call in this class goes through
    /// it, so without that tag book stays null. normalPosition copies Juese's starting position,
    /// then x is fixed to 0.44.
    /// </summary>
    void Start()
    {
        book = GameObject.FindGameObjectWithTag("Chase");
        normalPosition = Juese.transform.position;
        normalPosition.x = 0.44f;        
    }

    /// <summary>
    /// Clears isInTurn on every enable. Unity stops a deactivated object's coroutines, so without
    /// this a turn interrupted that way would leave the buttons locked.
    /// </summary>
    void OnEnable()
    {
        isInTurn = false;
    }

    /// <summary>
    /// Ignored while a turn is in progress. Shows shadow2, which ChangeType hides, steps
    /// ActorManager and PageProcessor back, and plays "back". IEBookAnimReset(true) waits for the
    /// clip to end before calling ChangePageA and releasing isInTurn. IEPlayerSay waits on the same
    /// clip before the voice line.
    /// </summary>
    public void OnButtonLeft()
    {
        if (isInTurn)
            return;
        if (shadow2.activeSelf == false)
            shadow2.SetActive(true);
        isInTurn = true;
              
        MonoSingleton<ActorManager>.Instance.TurnLeft(); 
        MonoSingleton<PageProcessor>.Instance.Turn(false);

        // Stop first so a still-running clip is ended before the new one starts.
        book.animation.Stop();
        book.animation.Play("back");
        // Doubles the clip's playback rate, which also halves the time both coroutines wait.
        book.animation["back"].speed = 2f;
        StartCoroutine(IEBookAnimReset(true));
        StartCoroutine(IEPlayerSay());
    }

    /// <summary>
    /// Polls once per frame until the book stops animating. It then plays the voice line for
    /// whichever playerId is current at that moment, not at the click.
    /// </summary>
    IEnumerator IEPlayerSay()
    {
        while (book.animation.isPlaying)
            yield return null;
        AudioManager.instance.InUIChoosePlayerSay(MonoSingleton<ActorManager>.Instance.playerId);
    }

    /// <summary>
    /// Waits for the same clip as IEPlayerSay. Only left turns call ChangePageA. Clearing isInTurn
    /// last keeps the buttons locked until the page swap is done.
    /// </summary>
    IEnumerator IEBookAnimReset(bool left = false)
    {
        while(book.animation.isPlaying == true)
            yield return null;
        if(left == true)
            MonoSingleton<PageProcessor>.Instance.ChangePageA();
        isInTurn = false;
    }

    /// <summary>
    /// Mirrors OnButtonLeft with TurnRight, Turn(true) and the "next" clip. It leaves shadow2 as it
    /// is and skips ChangePageA.
    /// </summary>
    public void OnButtonRight()
    {
        if (isInTurn)
            return;
        isInTurn = true;

        MonoSingleton<ActorManager>.Instance.TurnRight();
        MonoSingleton<PageProcessor>.Instance.Turn(true);

        book.animation.Stop();
        book.animation.Play("next");
        book.animation["next"].speed = 2f;
        StartCoroutine(IEBookAnimReset(false));
        StartCoroutine(IEPlayerSay());
    }

    /// <summary>
    /// Set as a dialog callback after purchase prompts, and re-enables the book collider. It picks
    /// a random owned actor of type 1, preferring those not at max level. With owned ids {a, b, c}
    /// where only b is maxed, Random.Range(0, 2) picks a or c. It then switches to ACTOR_PLAYER and
    /// plays "next" without locking isInTurn.
    /// </summary>
    public void ReturnToFirst()
    {     
        GameObject.FindObjectOfType<UIChooseMain>().startButtonClick = false;

        buyButtonClick = false;
        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        // Keeps the order of getActorListByType(1), filtered to ids the account owns.
        List<int> owner = new List<int>();
        foreach (int id in ActorInfoManager.instance.getActorListByType(1))
        {
            if (Account.instance.getOwnerPlayers().Contains(id) == true)
                owner.Add(id);
        }
        List<int> ownedNotMax = new List<int>();
        foreach (int actor in owner)
        {
            ActorInfo info = ActorInfoManager.instance.getActorInfo(actor);
            if (!info.isMaxLevel())
                ownedNotMax.Add(actor);
        }
        if (ownedNotMax.Count > 0) {
            // Int Random.Range excludes the upper bound, so index is always a valid position in
            // ownedNotMax.
            int index = Random.Range(0, ownedNotMax.Count);
            MonoSingleton<ActorManager>.Instance.playerId = ownedNotMax[index];
        } else {
            // When owner is empty, Range(0, 0) returns 0 and owner[0] throws. At least one owned
            // actor of type 1 is therefore required.
            int index = Random.Range(0, owner.Count);
            MonoSingleton<ActorManager>.Instance.playerId = owner[index];
        }
        MonoSingleton<ActorManager>.Instance.ChangeType(ACTOR_TYPE.ACTOR_PLAYER);
        MonoSingleton<PageProcessor>.Instance.Turn(true);

        book.animation.Stop();
        book.animation.Play("next");
        StartCoroutine(IEPlayerSay());
    }

    /// <summary>
    /// Has three outcomes. An owned playerId becomes the current player and the game starts. An
    /// unowned one on the player page goes to purchase: id 121 goes to StartButtonBuyShirley;
    /// otherwise it goes straight to Pay or OnBuyEnter when GetMode() is true, or else through a
    /// confirmation dialog. On any other page a random owned player is chosen and the game starts.
    /// </summary>
    public void ButtonEnter()
    {
        if (Account.instance.getOwnerPlayers().Contains(MonoSingleton<ActorManager>.Instance.playerId))
        {
            Account.instance.setCurrentPlayer(MonoSingleton<ActorManager>.Instance.playerId);
            MonoSingleton<UIManager>.Instance.setCurrentActorId(MonoSingleton<ActorManager>.Instance.playerId);
            StartCoroutine(EnterMissionGame());
        }
        else if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PLAYER)
        {
            // Fetched before branching, though only the dialog branch uses it. The collider lock
            // is lifted later by OnBuyEnter, ReturnToFirst or a completed purchase path.
            UI_MakeSure makesure = GameObject.FindObjectOfType<UIChooseMain>().GetMakeSure();
            MonoSingleton<BookColliderEvent>.Instance.setEnable(false);

            if (MonoSingleton<ActorManager>.Instance.playerId == 121) //雪莉自己的购买逻辑
            {
                StartButtonBuyShirley();
            }
            else if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
            {
                // With Pay.instance.sdk set, the item label is stored on Pay before PayItem is
                // called. Otherwise OnBuyEnter grants the actor directly.
                if (Pay.instance.sdk)
                {
                        Pay.instance.itemIndex = "购买角色/宠物/坐骑";                        
                        Pay.instance.PayItem();
                }
                else            
                {
                        OnBuyEnter();
                }
            }
            else if (makesure != null)
            {
                // cacelCallBack receives the purchase action and callback receives ReturnToFirst.
                // UI_MakeSure decides which button fires which.
                makesure.gameObject.SetActive(true);
                makesure.Set("是否花费10元购买此角色？", "购 买", "取 消", null);
                if (Pay.instance.sdk) {
                        Pay.instance.itemIndex = "购买角色/宠物/坐骑";
                        makesure.cacelCallBack = new UI_MakeSure.CallBack(Pay.instance.PayItem);
                 }
                else
                {
                        makesure.cacelCallBack = new UI_MakeSure.CallBack(OnBuyEnter);
                }
                makesure.callback = new UI_MakeSure.CallBack(ReturnToFirst);
            }
        }
        else
        {
            // Range excludes the upper bound, so randomId indexes the owned list. The same index
            // feeds both setCurrentPlayer and setCurrentActorId.
            int randomId = Random.Range(0, Account.instance.getOwnerPlayers().Count);
            Account.instance.setCurrentPlayer(Account.instance.getOwnerPlayers()[randomId]);
            MonoSingleton<UIManager>.Instance.setCurrentActorId(Account.instance.getOwnerPlayers()[randomId]);
            StartCoroutine(EnterMissionGame());
        }
    }

    /// <summary>
    /// Reached from BuyShirley's dialog. With 80 gems available it spends them, credits 50000
    /// coins, grants actor 121 and deducts its level-1 coin cost. The net coin change is 50000
    /// minus that cost, so a cost of 30000 leaves 20000 added. It then refreshes both pages without
    /// entering the game. Short of gems, it opens a dialog routed to BuyDiamoonds.
    /// </summary>
    public void BuyCoins()
    {
        if (Account.instance.isGems(80))
        {
            Account.instance.addGems(-80);
            Account.instance.addGoldCoin(50000);
            Account.instance.addOwnerActor(121);
            Account.instance.addGoldCoin(-ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_coin_cost);
            GameObject.FindObjectOfType<UIChooseMain>().Reflash();
            MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
            Account.instance.setM_save_f(true);
            MonoSingleton<PageProcessor>.Instance.pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
            MonoSingleton<PageProcessor>.Instance.pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());
            // On pet and mount pages pcA and pcB are switched on before Show. On the player page
            // their active state is left as it is.
            if (MonoSingleton<ActorManager>.Instance.currentType != ACTOR_TYPE.ACTOR_PLAYER)
            {
                MonoSingleton<PageProcessor>.Instance.pcA.gameObject.SetActive(true);
                MonoSingleton<PageProcessor>.Instance.pcB.gameObject.SetActive(true);
            }
            MonoSingleton<PageProcessor>.Instance.pcA.Show();
            MonoSingleton<PageProcessor>.Instance.pcB.Show();
        }
        else
        {
            UI_MakeSure makesure = GameObject.FindObjectOfType<UIChooseMain>().GetMakeSure();
            if (makesure != null)
            {
                makesure.SetVisible(true);
                makesure.Set("是否花费10元购买148玉髓！", "购 买", "取 消", null);
                makesure.cacelCallBack = new UI_MakeSure.CallBack(BuyDiamoonds);
            }
        }
    }

    /// <summary>
    /// Same exchange as BuyCoins, but it also makes 121 the current player and starts the game
    /// instead of refreshing pages. StartButtonBuyShirley routes here.
    /// </summary>
    public void StartButtonBuyCoins()
    {
        if (Account.instance.isGems(80))
        {
            Account.instance.addGems(-80);
            Account.instance.addGoldCoin(50000);
            Account.instance.setCurrentPlayer(121);
            MonoSingleton<UIManager>.Instance.setCurrentActorId(121);
            Account.instance.addOwnerActor(121);
            Account.instance.addGoldCoin(-ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_coin_cost);
            GameObject.FindObjectOfType<UIChooseMain>().Reflash();
            MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
            Account.instance.setM_save_f(true);
            StartCoroutine(EnterMissionGame());
        }
        else
        {
            UI_MakeSure makesure = GameObject.FindObjectOfType<UIChooseMain>().GetMakeSure();
            if (makesure != null)
            {
                makesure.SetVisible(true);
                makesure.Set("是否花费10元购买148玉髓！", "购 买", "取 消", null);
                makesure.cacelCallBack = new UI_MakeSure.CallBack(BuyDiamoonds);
            }
        }
    }

    /// <summary>
    /// The 148 gems are added before actor 121's level-1 gem cost is subtracted, so the balance
    /// moves by 148 minus the cost, for example +48 for a cost of 100. It then selects 121 and
    /// enters the game.
    /// </summary>
    public void StartButtonBuyDiamonds()
    {
        Account.instance.addGems(148);
        Account.instance.addOwnerActor(121);
        Account.instance.setCurrentPlayer(121);
        MonoSingleton<UIManager>.Instance.setCurrentActorId(121);
        Account.instance.addGems(-ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_gems_cost);
        Account.instance.setM_save_f(true);
        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        GameObject.FindObjectOfType<UIChooseMain>().Reflash();
        StartCoroutine(EnterMissionGame());
    }

    /// <summary>
    /// Same gem exchange as StartButtonBuyDiamonds, but it stays on the book and refreshes both
    /// pages and the UIChooseMain view instead of entering the game. Reached from the dialogs
    /// opened by BuyCoins and BuyShirley.
    /// </summary>
    public void BuyDiamoonds()
    {
        Account.instance.addGems(148);
        Account.instance.addOwnerActor(121);
        Account.instance.addGems(-ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_gems_cost);
        Account.instance.setM_save_f(true);
        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        MonoSingleton<PageProcessor>.Instance.pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        MonoSingleton<PageProcessor>.Instance.pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());
        if (MonoSingleton<ActorManager>.Instance.currentType != ACTOR_TYPE.ACTOR_PLAYER)
        {
            MonoSingleton<PageProcessor>.Instance.pcA.gameObject.SetActive(true);
            MonoSingleton<PageProcessor>.Instance.pcB.gameObject.SetActive(true);
        }
        MonoSingleton<PageProcessor>.Instance.pcA.Show();
        MonoSingleton<PageProcessor>.Instance.pcB.Show();
        GameObject.FindObjectOfType<UIChooseMain>().Reflash();
    }

    /// <summary>
    /// Buys actor 121 from ButtonEnter using its level-1 upgrade info: m_cost_type 1 means coins,
    /// any other value gems. If the balance covers the cost, the actor is granted, made current and
    /// the game starts. If not, a dialog offers StartButtonBuyCoins or StartButtonBuyDiamonds, with
    /// ReturnToFirst as the other callback. With no dialog found, nothing happens.
    /// </summary>
    void StartButtonBuyShirley()
    {
        ui_makesure = GameObject.FindObjectOfType<UIChooseMain>().GetMakeSure();
        if (ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_cost_type == 1)
        {
            if (Account.instance.isGoldCoin(ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_coin_cost))
            {
                Account.instance.setCurrentPlayer(121);
                MonoSingleton<UIManager>.Instance.setCurrentActorId(121);
                Account.instance.addOwnerActor(121);
                Account.instance.addGoldCoin(-ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_coin_cost);
                Account.instance.setM_save_f(true);
                MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
                StartCoroutine(EnterMissionGame());
            }
            else if (ui_makesure != null)
            {
                MonoSingleton<BookColliderEvent>.Instance.setEnable(false);
                ui_makesure.gameObject.SetActive(true);
                ui_makesure.Set("是否花费80玉髓购买50000金币", "购 买", "取 消", null);
                ui_makesure.cacelCallBack = new UI_MakeSure.CallBack(StartButtonBuyCoins);
                ui_makesure.callback = new UI_MakeSure.CallBack(ReturnToFirst);
            }
        }
        else
        {
            if (Account.instance.isGems(ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_gems_cost))
            {
                Account.instance.setCurrentPlayer(121);
                MonoSingleton<UIManager>.Instance.setCurrentActorId(121);
                Account.instance.addOwnerActor(121);
                Account.instance.addGems(-ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_gems_cost);
                Account.instance.setM_save_f(true);
                MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
                StartCoroutine(EnterMissionGame());
            }
            else if (ui_makesure != null)
            {
                MonoSingleton<BookColliderEvent>.Instance.setEnable(false);
                ui_makesure.gameObject.SetActive(true);
                ui_makesure.Set("是否花费10元购买148玉髓？", "购 买", "取 消", null);
                ui_makesure.cacelCallBack = new UI_MakeSure.CallBack(StartButtonBuyDiamonds);
                ui_makesure.callback = new UI_MakeSure.CallBack(ReturnToFirst);
            }
        }   
    }

    /// <summary>
    /// Counterpart of StartButtonBuyShirley for the buy button, with the same cost-type and balance
    /// checks. Success refreshes the pages instead of starting the game, and the shortfall dialogs
    /// route to BuyCoins or BuyDiamoonds.
    /// </summary>
    void BuyShirley()
    {
        ui_makesure = GameObject.FindObjectOfType<UIChooseMain>().GetMakeSure();
        if (ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_cost_type == 1)
        {
            if (Account.instance.isGoldCoin(ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_coin_cost))
            {
                Account.instance.addOwnerActor(121);
                Account.instance.addGoldCoin(-ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_coin_cost);
                Account.instance.setM_save_f(true);
                MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
                MonoSingleton<PageProcessor>.Instance.pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
                MonoSingleton<PageProcessor>.Instance.pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());
                if (MonoSingleton<ActorManager>.Instance.currentType != ACTOR_TYPE.ACTOR_PLAYER)
                {
                    MonoSingleton<PageProcessor>.Instance.pcA.gameObject.SetActive(true);
                    MonoSingleton<PageProcessor>.Instance.pcB.gameObject.SetActive(true);
                }
                MonoSingleton<PageProcessor>.Instance.pcA.Show();
                MonoSingleton<PageProcessor>.Instance.pcB.Show();
                GameObject.FindObjectOfType<UIChooseMain>().Reflash();
            }
            else if (ui_makesure != null)
            {
                MonoSingleton<BookColliderEvent>.Instance.setEnable(false);
                ui_makesure.gameObject.SetActive(true);
                ui_makesure.Set("是否花费80玉髓购买50000金币", "购 买", "取 消", null);
                ui_makesure.cacelCallBack = new UI_MakeSure.CallBack(BuyCoins);
                ui_makesure.callback = new UI_MakeSure.CallBack(ReturnToFirst);
            }
        }
        else
        {
            if (Account.instance.isGems(ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_gems_cost))
            {
                Account.instance.addOwnerActor(121);
                Account.instance.addGems(-ActorInfoManager.instance.getActorInfo(121).getUpgradeInfo(1).m_gems_cost);
                Account.instance.setM_save_f(true);
                MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
                MonoSingleton<PageProcessor>.Instance.pageA.Show(MonoSingleton<ActorManager>.Instance.GetActor());
                MonoSingleton<PageProcessor>.Instance.pageB.Show(MonoSingleton<ActorManager>.Instance.GetActor());
                if (MonoSingleton<ActorManager>.Instance.currentType != ACTOR_TYPE.ACTOR_PLAYER)
                {
                    MonoSingleton<PageProcessor>.Instance.pcA.gameObject.SetActive(true);
                    MonoSingleton<PageProcessor>.Instance.pcB.gameObject.SetActive(true);
                }
                MonoSingleton<PageProcessor>.Instance.pcA.Show();
                MonoSingleton<PageProcessor>.Instance.pcB.Show();
                GameObject.FindObjectOfType<UIChooseMain>().Reflash();
            }
            else if (ui_makesure != null)
            {
                MonoSingleton<BookColliderEvent>.Instance.setEnable(false);
                ui_makesure.gameObject.SetActive(true);
                ui_makesure.Set("是否花费10元购买148玉髓？", "购 买", "取 消", null);
                ui_makesure.cacelCallBack = new UI_MakeSure.CallBack(BuyDiamoonds);
                ui_makesure.callback = new UI_MakeSure.CallBack(ReturnToFirst);
            }
        }
    }

    /// <summary>
    /// Grants the displayed playerId, flags a save, makes it current and starts the game. The
    /// collider is re-enabled first because ButtonEnter disabled it.
    /// </summary>
    public void OnBuyEnter()
    {
        ActorInfo info = ActorInfoManager.instance.getActorInfo(MonoSingleton<ActorManager>.Instance.playerId);

        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
        ActorUpgradeInfo upgradeInfo = ActorExpDefManager.instance.getUpgradeInfo(MonoSingleton<ActorManager>.Instance.playerId, info.getLevel());
        Account.instance.addOwnerActor(MonoSingleton<ActorManager>.Instance.playerId);
        Account.instance.setM_save_f(true);

        Account.instance.setCurrentPlayer(MonoSingleton<ActorManager>.Instance.playerId);
         
        MonoSingleton<UIManager>.Instance.setCurrentActorId(MonoSingleton<ActorManager>.Instance.playerId);
        StartCoroutine(EnterMissionGame());
    }

   /// <summary>
   /// Clears both click flags, then branches on UIManager.m_Game_Type. Mission mode loads
   /// "TempLoading" additively and "UIMissonChoose" in the background, then activates the latter
   /// once loaded. Other modes prepare mission 99 for infinite play, spend one card time in card
   /// mode, and load "UILoading" synchronously.
   /// </summary>
   IEnumerator EnterMissionGame()
   {
       buyButtonClick = false; 
       GameObject.FindObjectOfType<UIChooseMain>().startButtonClick = false;
       if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MISSION)
       {
           async = Application.LoadLevelAdditiveAsync("TempLoading");
           async = Application.LoadLevelAsync("UIMissonChoose");
           async.allowSceneActivation = false;
           // Unity holds progress at 0.9 while allowSceneActivation is false, so this loop ends as
           // soon as loading finishes.
           while (async.progress < 0.9f)
               yield return null;
           async.allowSceneActivation = true;
       }
       else
       {
           //大冒险初始化数据
        MissionManager.instance.getCurrentMissionInfo().initial();        
        // initial() runs on the mission info current before setCurrentMission(99). The control
        // type is then set on whatever info is current after that call.
        MissionManager.instance.setCurrentMission(99, false);
        MissionManager.instance.getCurrentMissionInfo().setMasterTraditionType(MissionControlType.MISSION_CONTROL_INFINITY);
        if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            // Card mode spends one card time per entry.
            Account.instance.AddCardTime(-1);
        }
        Application.LoadLevel("UILoading");

       }

   }

    /// <summary>
    /// Switches both ActorManager and PageProcessor to the new type, hides shadow2 and replays
    /// "next". It does not check or set isInTurn, so it can run during a turn.
    /// </summary>
    public void ChangeType(ACTOR_TYPE type)
    {
        MonoSingleton<ActorManager>.Instance.ChangeType(type);
        MonoSingleton<PageProcessor>.Instance.ChangeType(type);

        book.animation.Stop();
        shadow2.SetActive(false);
        book.animation.Play("next");


    }

    /// <summary>
    /// Uses the same routes as the buy flow. With GetMode() true it pays through Pay or calls
    /// PageProcessor.OnbuttonLevelUpFull directly. Otherwise it opens a dialog whose callback,
    /// SetButtonColliderEnable, only turns the collider back on.
    /// </summary>
    public void OnbuttonLevelUpFull()
    {
        if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
        {
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "一键满级";
                Pay.instance.PayItem();
            }
            else
                MonoSingleton<PageProcessor>.Instance.OnbuttonLevelUpFull();
        }
        else
        {
            ui_makesure = GameObject.FindObjectOfType<UIChooseMain>().GetMakeSure();
            // The collider is disabled before the null check, so if no dialog is found it stays
            // off.
            MonoSingleton<BookColliderEvent>.Instance.setEnable(false);
            if (ui_makesure != null)
            {
                ui_makesure.SetVisible(true);
                ui_makesure.Set("是否花费12元购买一键满级？", "购 买", "取 消", null);
                ui_makesure.callback = new UI_MakeSure.CallBack(SetButtonColliderEnable);
                if (Pay.instance.sdk) {
                    Pay.instance.itemIndex = "一键满级";
                    ui_makesure.cacelCallBack = new UI_MakeSure.CallBack(Pay.instance.PayItem);
                }
                else
                {
                    ui_makesure.cacelCallBack = new UI_MakeSure.CallBack(MonoSingleton<PageProcessor>.Instance.OnbuttonLevelUpFull);
                    
                }
            }
        }
    }

    /// <summary>
    /// Dialog callback that lifts the collider lock without changing actor state, unlike
    /// ReturnToFirst.
    /// </summary>
    void SetButtonColliderEnable()
    {
        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
    }



    /// <summary>
    /// Sets buyButtonClick, then sends actor 121 on the player page to BuyShirley. Otherwise it
    /// follows the GetMode()/Pay.sdk routes, falling back to PageProcessor.OnButtonBuyClick, or
    /// opens a dialog whose prompt is chosen by currentType.
    /// </summary>
    public void OnButtonBuyClick()
    {
        buyButtonClick = true;
        if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PLAYER && MonoSingleton<ActorManager>.Instance.playerId == 121) //雪莉自己的购买逻辑
        {
            BuyShirley();
        }
        else if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
        {
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买角色/宠物/坐骑";
                Pay.instance.PayItem();
            }
            else
            {
                MonoSingleton<PageProcessor>.Instance.OnButtonBuyClick();
            }
            
        }
        else
        {
            ui_makesure = GameObject.FindObjectOfType<UIChooseMain>().GetMakeSure();
            MonoSingleton<BookColliderEvent>.Instance.setEnable(false);
            if (ui_makesure != null)
            {
                ui_makesure.SetVisible(true);
                // str stays empty if currentType matches none of the three types.
                string str = string.Empty;
                if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PLAYER)
                    str = "是否花费10元购买此角色？";
                else if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PET)
                    str = "是否花费10元购买此宠物？";
                else if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_HORSE)
                    str = "是否花费10元购买此坐骑？";
               
                ui_makesure.Set(str, "购 买", "取 消", null);                
                if(Pay.instance.sdk) {
                        Pay.instance.itemIndex = "购买角色/宠物/坐骑";
                        ui_makesure.cacelCallBack = new UI_MakeSure.CallBack(Pay.instance.PayItem);
                }
                else
                {
                        ui_makesure.cacelCallBack = new UI_MakeSure.CallBack(MonoSingleton<PageProcessor>.Instance.OnButtonBuyClick);
                   
                }
                ui_makesure.callback = new UI_MakeSure.CallBack(ReturnToFirst);
            }
        }
    }

    /// <summary>
    /// This and the next two handlers forward straight to PageProcessor with no state change here.
    /// </summary>
    public void OnButtonLevelUpClick()
    {
        MonoSingleton<PageProcessor>.Instance.OnButtonLevelUpClick();
    }

    public void OnButtonLevelUpIn()
    {
        MonoSingleton<PageProcessor>.Instance.OnButtonLevelUpClickIn();
    }

    public void OnButtonCloseIn()
    {
        MonoSingleton<PageProcessor>.Instance.OnButtonCloseIn();
    }


    /// <summary>
    /// Leaves the book for the "UIGameEnter" scene.
    /// </summary>
    public void OnButtonCloseClick()
    {
        StartCoroutine(EnterGame());
    }

    /// <summary>
    /// Uses the same held-activation load as the mission branch of EnterMissionGame. The music
    /// calls run in this coroutine after activation is allowed.
    /// </summary>
    IEnumerator EnterGame()
    {
        async = Application.LoadLevelAdditiveAsync("TempLoading");
        async = Application.LoadLevelAsync("UIGameEnter");
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
            yield return null;
        async.allowSceneActivation = true;
        AudioManager.instance.CloseMusic(AudioManager.instance.getLastMusicState());
        AudioManager.instance.PlayBGMLogin();
    }

    public void OnButtonLevelUpFullIn()
    {

    }
   

    /// <summary>
    /// Forwards to PageProcessor, then disables the book collider. Nothing in this method
    /// re-enables it.
    /// </summary>
    public void OnAdvantureClick()
    {
        MonoSingleton<PageProcessor>.Instance.OnAdvantureClick();
        MonoSingleton<BookColliderEvent>.Instance.setEnable(false);

    }
}
