/*
 * Shows one selectable character, pet or mount on a preview page. Show loads the actor's 3D model
 * into the preview spot and fills its skill icons, texts, grade and health markers. It then turns
 * the buy, upgrade and adventure buttons on or off from the actor's state and from ActorManager's
 * current actor type. Awake must run first: it caches the widgets by child name and the button
 * colliders found under the BookColliderEvent object, and Show uses those references without null
 * checks. Show swaps the Player object on each call, and it ends by calling UIChooseMain.Reflash.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The public entry points are Show, ShowNull and Tips. None of them is called from inside this
/// class.
/// </summary>
public class BookPage : UIScene {

    /// <summary>
    /// Found once in Awake and used only at the end of Show to refresh the choose screen.
    /// </summary>
    UIChooseMain uichoosemain;
    /// <summary>
    /// Set in the inspector to the preview model. Show destroys it and points this field at the
    /// newly made model, so it always names the model on screen.
    /// </summary>
    public GameObject Player;
    /// <summary>
    /// Assigned in Awake from the child named "Ui_Dot". Any inspector value is overwritten, but
    /// only when the collider loop runs at least once.
    /// </summary>
    public UI_Dot dot;

    /// <summary>
    /// Button hit areas matched by GameObject name in Awake. Show enables the ones valid for the
    /// actor's state and disables the rest, so a hidden button cannot be clicked.
    /// </summary>
    Collider Button_Buy_Coin_Collider;
    Collider Button_Buy_Pet_Diamond_Collider;
    Collider Button_Buy_Pet_Coin_Collider;
    Collider Button_Buy_Diamond_Collider;
    Collider Button_LevelUp_Collider;
    Collider Button_Damaoxian_Collider;
    Collider Button_LevelUpFull_Collider;

    /// <summary>
    /// Widgets cached by child name in Awake. Show reads and writes most of them with no null
    /// checks, so a renamed child in the scene leads to a NullReferenceException in Show.
    /// </summary>
    UISprite m_Sprite_Null;
    UISprite Sprite_Buy_Coin_PetRide;
    UISprite Sprite_Buy_Diamond_PetRide;
    UILabel Sprite_Name;
    UISprite Sprite_Skill0;
    UISprite Sprite_Skill1;
    UISprite Sprite_Skill2;
    UISprite Sprite_Skill3;
    UISprite Sprite_Health1;
    UISprite Sprite_Health2;
    UISprite Sprite_Health3;
    UISprite Sprite_Health4;
    UISprite Sprite_Health5;
    UISprite Sprite_LevelUp;
    UISprite Sprite_LevelUpFull;
    UISprite Sprite_Buy_Diamond;
    UISprite Sprite_Buy_Coin;
    UISprite Sprite_Damaoxian;
    UISprite Sprite_LevelMax;

    UILabel Label_Skill0;
    UILabel Label_Skill1;
    UILabel Label_Skill2;
    UILabel Label_Skill3;
    UILabel Label_Cost;
    UILabel Label_Cost_PetRide;

    UILabel Label_Info;
    UILabel Label_Gread;
    UILabel lab_levelUpcost;
    UILabel label_cost_levelUpFull;

    /// <summary>
    /// Spawn points taken once in Awake from the starting Player. Pets are placed 0.6 units higher
    /// than players, e.g. a Player at y 1.0 gives a pet spawn at y 1.6.
    /// </summary>
    Vector3 petPosition;
    Vector3 playerPosition;

    /// <summary>
    /// Shows the companion's chip count from Account; a count of 0 or less is shown as "0".
    /// </summary>
    UILabel label_chipcount;

    //默认情况 对话框无tips
    public UISprite[] spr_tips = new UISprite[2];
    /// <summary>
    /// Both arrays are created with two null slots, and Tips writes to index 0 and 1 of each, so
    /// both elements must be assigned in the inspector first.
    /// </summary>
    public UILabel[] lab_tips = new UILabel[2];

    /// <summary>
    /// Markers for the companions the current player has. Show hides both and turns them back on
    /// only for player upgrade or max states when Account has a current pet or horse.
    /// </summary>
    GameObject go_personPetchoose;
    GameObject go_personHorse;

    /// <summary>
    /// Caches every reference that Show, ShowNull and Tips depend on. Player must already be set,
    /// since the spawn positions are read from it here.
    /// </summary>
    protected override void Awake()
    {
        uichoosemain = FindObjectOfType<UIChooseMain>();

        // The positions are captured once. Moving or replacing Player later does not change where
        // new models appear.
        playerPosition = Player.transform.position;
        petPosition = new Vector3(Player.transform.position.x, Player.transform.position.y + 0.6f, Player.transform.position.z);

        // Each child is looked up by its exact name under this transform, so the scene hierarchy
        // must keep these names.
        Label_Info = Global.FindChild<UILabel>(transform, "Label_Info");
        Label_Skill0 = Global.FindChild<UILabel>(transform, "Label_Skill0");
        Label_Skill1 = Global.FindChild<UILabel>(transform, "Label_Skill1");
        Label_Skill2 = Global.FindChild<UILabel>(transform, "Label_Skill2");
        Label_Skill3 = Global.FindChild<UILabel>(transform, "Label_Skill3");
        Label_Cost = Global.FindChild<UILabel>(transform, "Label_Cost");

        // Both cost labels start hidden. Show turns them on only in the buy state and only for
        // certain branches.
        if (Label_Cost != null)
            Label_Cost.gameObject.SetActive(false);

        Label_Cost_PetRide = Global.FindChild<UILabel>(transform, "Label_Cost_PetRide");
        if (Label_Cost_PetRide != null)
            Label_Cost_PetRide.gameObject.SetActive(false);
        Sprite_Skill0 = Global.FindChild<UISprite>(transform, "Sprite_Skill0");
        Sprite_Skill1 = Global.FindChild<UISprite>(transform, "Sprite_Skill1");
        Sprite_Skill2 = Global.FindChild<UISprite>(transform, "Sprite_Skill2");
        Sprite_Skill3 = Global.FindChild<UISprite>(transform, "Sprite_Skill3");
        Sprite_Health1 = Global.FindChild<UISprite>(transform, "Sprite_Health1");
        Sprite_Health2 = Global.FindChild<UISprite>(transform, "Sprite_Health2");
        Sprite_Health3 = Global.FindChild<UISprite>(transform, "Sprite_Health3");
        Sprite_Health4 = Global.FindChild<UISprite>(transform, "Sprite_Health4");
        Sprite_Health5 = Global.FindChild<UISprite>(transform, "Sprite_Health5");
        m_Sprite_Null = Global.FindChild<UISprite>(transform, "Sprite_Null");
        Sprite_Name = Global.FindChild<UILabel>(transform, "Sprite_Name");
        Sprite_LevelUp = Global.FindChild<UISprite>(transform, "Sprite_LevelUp");
        Sprite_LevelUpFull = Global.FindChild<UISprite>(transform, "Sprite_LevelUpFull");
        Sprite_Buy_Diamond = Global.FindChild<UISprite>(transform, "Sprite_Buy_Diamond");
        Sprite_Buy_Coin = Global.FindChild<UISprite>(transform, "Sprite_Buy_Coin");
        Sprite_Damaoxian = Global.FindChild<UISprite>(transform, "Sprite_Damaoxian");
        Sprite_LevelMax = Global.FindChild<UISprite>(transform, "Sprite_LevelMax");
        lab_levelUpcost = Global.FindChild<UILabel>(transform, "Label_LevelUp");
        Sprite_Buy_Coin_PetRide = Global.FindChild<UISprite>(transform, "Sprite_Buy_Coin_PetRide");
        Sprite_Buy_Diamond_PetRide = Global.FindChild<UISprite>(transform, "Sprite_Buy_Diamond_PetRide");
        Label_Gread = Global.FindChild<UILabel>(transform, "Label_Gread");
        label_chipcount = Global.FindChild<UILabel>(transform, "Label_chips");

        go_personPetchoose = Global.FindChild(transform, "Sprite_PersonPetChoose");
        go_personHorse = Global.FindChild(transform, "Sprite_PersonHorseChoose");

        // The empty-slot sprite starts hidden. ShowNull turns it on and Show turns it off again.
        m_Sprite_Null.gameObject.SetActive(false);

        // Colliders come from the first BookColliderEvent object in the scene, not from this page.
        // If that object is missing, the call on the null result throws.
        Collider[] colliders = FindObjectOfType<BookColliderEvent>().GetComponentsInChildren<Collider>();

        // Colliders are matched by exact GameObject name. Names that match nothing are ignored,
        // and if two colliders share a name the last one found wins.
        foreach (Collider collider in colliders)
        {
            if (collider.gameObject.name == "ButtonBuyCoin")
            {
                Button_Buy_Coin_Collider = collider;
            }
            else if (collider.gameObject.name == "ButtonBuyDiamond")
            {
                Button_Buy_Diamond_Collider = collider;
            }
            else if (collider.gameObject.name == "ButtonBuyPetCoin")
            {
                Button_Buy_Pet_Coin_Collider = collider;
            }
            else if (collider.gameObject.name == "ButtonBuyPetDiamond")
            {
                Button_Buy_Pet_Diamond_Collider = collider;
            }
            else if (collider.gameObject.name == "ButtonLevelUp")
            {
                Button_LevelUp_Collider = collider;
            }
            else if (collider.gameObject.name == "ButtonLevelUpFull")
            {
                Button_LevelUpFull_Collider = collider;
            }
            else if (collider.gameObject.name == "ButtonMaoxian")
            {
                Button_Damaoxian_Collider = collider;
            }

            // Runs on each pass of the loop with the same lookup, so only the last result is kept.
            dot = Global.FindChild<UI_Dot>(transform, "Ui_Dot");
        }
        // Hidden at start. Show turns it on only in the upgrade state when the actor is below max
        // level and GetMode is true.
        label_cost_levelUpFull = Global.FindChild<UILabel>(transform, "Label_Cost_LevelUpFull");
        if (label_cost_levelUpFull != null)
        {
            label_cost_levelUpFull.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second, then plays "anim1" followed by "idle" on whatever Player refers to at that
    /// moment. If Show runs again within the second, the newer model is the one animated.
    /// </summary>
    IEnumerator WaitForTime()
    {
        // The clip check skips models that have no legacy Animation component or no "anim1" clip.
        yield return new WaitForSeconds(1.0f);
        //show entergame  anim
        if (Player.animation != null && Player.animation.GetClip("anim1") != null)
        {
            Player.animation.Play("anim1");
            Player.animation.PlayQueued("idle");
        }
    }

    /// <summary>
    /// Rebuilds the page for one actor in order: find its data, swap the preview model, fill skills
    /// and grade, reset the markers, then set buttons by state. The actor's _name must parse as an
    /// int, or int.Parse throws.
    /// </summary>
    public void Show(Actor actor)
    {
        // Clears the empty-slot sprite that ShowNull may have turned on.
        m_Sprite_Null.gameObject.SetActive(false);
        // Display data comes from the numeric id in the actor's name. The upgrade row is looked up
        // with ActorManager's currentId at that info's level, so both must refer to the same
        // actor.
        ActorInfo actorInfo = ActorInfoManager.instance.getActorInfo(int.Parse(actor._name));
        ActorUpgradeInfo actorUpInfo = ActorExpDefManager.instance.getUpgradeInfo(MonoSingleton<ActorManager>.Instance.currentId, actorInfo.getLevel());
        Sprite_Name.text = actorInfo.getName();
        GameObject model;
        // Pets spawn at the raised pet point and every other type at the player point, both using
        // the old Player's rotation.
        if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PET)
        {
            model = Instantiate(actor.modle, petPosition, Player.transform.rotation);
        }
        else
        {
            model = Instantiate(actor.modle, playerPosition, Player.transform.rotation);
        }
        // Per-id scale and angle override the prefab's own. For example, id 303 gets scale 0.6 and
        // angles (5, 195, 0).
        model.transform.localScale = CheckModelScale(int.Parse(actor._name));
        model.transform.localEulerAngles = CheckModelAngle(int.Parse(actor._name));
        // The model and every child are moved to layer 8. ShowNull moves Player's children to
        // layer 7 instead.
        model.layer = 8;
        foreach (Transform child in model.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = 8;
        }
        // The old model is destroyed before the field is reassigned, so at most one preview model
        // made this way stays alive.
        Destroy(Player);
        Player = model;
        // Skill icons come from the actor, while skill texts come from the upgrade row for its
        // current level.
        Sprite_Skill0.spriteName = actor.skillicon1;
        Sprite_Skill1.spriteName = actor.skillicon2;
        Sprite_Skill2.spriteName = actor.skillicon3;
        Sprite_Skill3.spriteName = actor.skillicon4;
        Label_Skill0.text = actorUpInfo.skill1;
        Label_Skill1.text = actorUpInfo.skill2;
        Label_Skill2.text = actorUpInfo.skill3;
        Label_Skill3.text = actorUpInfo.skill4;

        // Every level marker and companion marker is hidden first. The branches below then turn on
        // at most one health sprite per path.
        Sprite_Health1.gameObject.SetActive(false);
        Sprite_Health2.gameObject.SetActive(false);
        Sprite_Health3.gameObject.SetActive(false);
        Sprite_Health4.gameObject.SetActive(false);
  
        Sprite_Health5.gameObject.SetActive(false);

        go_personPetchoose.SetActive(false);
        go_personHorse.SetActive(false);



        // Level 1 or lower, including 0 or negative, gets the first grade text through the else
        // branch. Levels 2 to 5 get their own text, and any level above 5 keeps the text from the
        // previous Show.
        if (actor.level > 1)
        {
            switch (actor.level)
            {
            case 1:
                Label_Gread.text = "勇士";
                break;
            case 2:
                Label_Gread.text = "强者";
                break;
            case 3:
                Label_Gread.text = "王者";
                break;
            case 4:
                Label_Gread.text = "传奇";
                break;
            case 5:
                Label_Gread.text = "史诗";
                break;
            }
        }
        else
        {
            Label_Gread.text = "勇士";
        }

        // 直接显示文本
        Label_Info.text = actor.nowAttr;

        // Only player characters get the delayed entry animation.
        if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PLAYER)
        {
            StartCoroutine(WaitForTime());
        }
      
        // The state selects a button set. BUY shows purchase options, UPGREAD shows level-up
        // options, MAX shows only the max marker, and any other state leaves the buttons as the
        // last call set them.
        switch (actor.actorstate)
        {
            // Level-up controls are off in this state. Each actor type below then picks between
            // the player purchase buttons and the pet or mount purchase buttons.
            case ActorState.BUY:
                Sprite_LevelUp.gameObject.SetActive(false);
                Sprite_LevelUpFull.gameObject.SetActive(false);
                Sprite_LevelMax.gameObject.SetActive(false);
                Button_LevelUp_Collider.enabled = false;
                Button_LevelUpFull_Collider.enabled = false;
                label_cost_levelUpFull.gameObject.SetActive(false);
                // Players use the coin or gem purchase buttons. Pets and horses use the separate
                // PetRide buttons plus the adventure button.
                switch (MonoSingleton<ActorManager>.Instance.currentType)
                {
                    case ACTOR_TYPE.ACTOR_PLAYER:
                        Button_Buy_Pet_Coin_Collider.enabled = false;
                        Button_Buy_Pet_Diamond_Collider.enabled = false;
                        Button_Damaoxian_Collider.enabled = false;
                        Sprite_Buy_Coin_PetRide.gameObject.SetActive(false);
                        Sprite_Buy_Diamond_PetRide.gameObject.SetActive(false);
                        Label_Cost_PetRide.gameObject.SetActive(false);
                        Sprite_Damaoxian.gameObject.SetActive(false);
                        // Shows the health sprite for level 1 to 5. Any other level shows none.
                        switch (actor.level)
                        {
                            case 1:
                                Sprite_Health1.gameObject.SetActive(true);
                                break;
                            case 2:
                                Sprite_Health2.gameObject.SetActive(true);
                                break;
                            case 3:
                                Sprite_Health3.gameObject.SetActive(true);
                                break;
                            case 4:
                                Sprite_Health4.gameObject.SetActive(true);
                                break;
                            case 5:
                                Sprite_Health5.gameObject.SetActive(true);
                                break;
                        }
                        // Cost type decides which buy sprite and collider are live. A cost type
                        // other than coin or gems leaves the buy buttons as they were before.
                        switch (actor.costtype)
                        {
                            case COST_TYPE.COST_COIN:
                                //只有审核模式能看到Cost显示，不发布情况下是不需要显示
                                Button_Buy_Coin_Collider.enabled = true;
                                Sprite_Buy_Coin.gameObject.SetActive(true);
                                Sprite_Buy_Diamond.gameObject.SetActive(false);
                                Button_Buy_Diamond_Collider.enabled = false;
                                // Actor id 121 always shows its cost label at y -350, built from
                                // the coin cost in the upgrade row. For example, a cost of 500 is
                                // inserted between the two fixed texts.
                                if (actorInfo.Id() == 121)
                                {
                                    Label_Cost.gameObject.SetActive(true);
                                    Vector3 v = Label_Cost.transform.localPosition;
                                    v.y = -350f;
                                    Label_Cost.transform.localPosition = v;
                                    Label_Cost.text = "拥有此角色仅需" + actorUpInfo.m_coin_cost.ToString() + "金币";
                                }
                                else
                                    if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
                                    {
                                        // With GetMode true, the label shows a fixed text and
                                        // keeps whatever position an earlier call gave it.
                                        Label_Cost.gameObject.SetActive(true);
                                        Label_Cost.text = "拥有此角色仅需拾元";
                                    }
                                    else
                                    {
                                        // Hidden, and parked at y 475.
                                        Label_Cost.gameObject.SetActive(false);
                                        Vector3 v = Label_Cost.transform.localPosition;
                                        v.y = 475f;
                                        Label_Cost.transform.localPosition = v;

                                    }

                                break;
                            case COST_TYPE.COST_GEMS:
                                Button_Buy_Coin_Collider.enabled = false;
                                Button_Buy_Diamond_Collider.enabled = true;
                                Sprite_Buy_Coin.gameObject.SetActive(false);
                                Sprite_Buy_Diamond.gameObject.SetActive(true);
                                if (actorInfo.Id() == 121)
                                {
                                    Label_Cost.gameObject.SetActive(true);
                                    Vector3 v2 = Label_Cost.transform.localPosition;
                                    v2.y = -350f;
                                    Label_Cost.transform.localPosition = v2;
                                    Label_Cost.text = "拥有此角色仅需" + actorUpInfo.m_gems_cost.ToString() + "玉髓";
                                }
                                else if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
                                {
                                    Label_Cost.gameObject.SetActive(true);
                                    Label_Cost.text = "拥有此角色仅需拾元";
                                }

                                else
                                {
                                    Label_Cost.gameObject.SetActive(false);
                                    Vector3 v = Label_Cost.transform.localPosition;
                                    v.y = 475f;
                                    Label_Cost.transform.localPosition = v;
                                }
                                break;
                        }
                        break;
                    // Pets and horses share this path. The chip count is shown, the player buy
                    // buttons are off and the adventure button is on.
                    case ACTOR_TYPE.ACTOR_PET:
                    case ACTOR_TYPE.ACTOR_HORSE:
                        // pcA and pcB are turned off here and back on in the upgrade and max
                        // states for non-players.
                        MonoSingleton<PageProcessor>.Instance.pcA.gameObject.SetActive(false);
                        MonoSingleton<PageProcessor>.Instance.pcB.gameObject.SetActive(false);
                        // Account is queried using ActorManager's currentId, not the id parsed
                        // from the actor's name.
                        if (Account.instance.GetPetsChips(MonoSingleton<ActorManager>.Instance.currentId) > 0)
                        {
                            label_chipcount.text = Account.instance.GetPetsChips(MonoSingleton<ActorManager>.Instance.currentId).ToString();
                        }
                        else
                            label_chipcount.text = "0";
                        Button_Buy_Coin_Collider.enabled = false;
                        Button_Buy_Diamond_Collider.enabled = false;
                        Button_Damaoxian_Collider.enabled = true;

                        Label_Cost.gameObject.SetActive(false);
                        Sprite_Buy_Coin.gameObject.SetActive(false);
                        Sprite_Buy_Diamond.gameObject.SetActive(false);
                        Sprite_Damaoxian.gameObject.SetActive(true);
                        // Cost type only switches which PetRide buy sprite and collider are
                        // active. The PetRide price label is turned on only when GetMode is true,
                        // and its text depends on whether the type is pet or horse.
                        switch (actor.costtype)
                        {
                            case COST_TYPE.COST_COIN:
                                //只有审核模式能看到Cost显示，不发布情况下是不需要显示
                                Sprite_Buy_Coin_PetRide.gameObject.SetActive(true);
                                Sprite_Buy_Diamond_PetRide.gameObject.SetActive(false);
                                // When GetMode is false this branch leaves Label_Cost_PetRide
                                // untouched; it stays hidden from Awake or from an earlier non-buy
                                // call.
                                if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
                                {
                                    Label_Cost_PetRide.gameObject.SetActive(true);
                                    string mes = string.Empty;
                                    if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PET)
                                        mes = "拥有此宠物仅需10元";
                                    else if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_HORSE)
                                        mes = "拥有此坐骑仅需10元";
                                    Label_Cost_PetRide.text = mes;
                                }
                                Button_Buy_Pet_Coin_Collider.enabled = true;
                                Button_Buy_Pet_Diamond_Collider.enabled = false;
                                break;
                            case COST_TYPE.COST_GEMS:
                                Sprite_Buy_Coin_PetRide.gameObject.SetActive(false);
                                Sprite_Buy_Diamond_PetRide.gameObject.SetActive(true);
                                if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
                                {
                                    Label_Cost_PetRide.gameObject.SetActive(true);
                                    string mes = string.Empty;
                                    if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PET)
                                        mes = "拥有此宠物仅需10元";
                                    else if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_HORSE)
                                        mes = "拥有此坐骑仅需10元";
                                    Label_Cost_PetRide.text = mes;
                                }
                                Button_Buy_Pet_Coin_Collider.enabled = false;
                                Button_Buy_Pet_Diamond_Collider.enabled = true;
                                break;
                        }
                        break;
                }
                break;
            // Every purchase and adventure control is turned off and the single level-up button is
            // turned on. The level-up cost and the full-level offer depend on the next level's
            // upgrade row.
            case ActorState.UPGREAD:
                Sprite_Buy_Coin.gameObject.SetActive(false);
                Sprite_Buy_Coin_PetRide.gameObject.SetActive(false);
                Sprite_Buy_Diamond.gameObject.SetActive(false);
                Sprite_Buy_Diamond_PetRide.gameObject.SetActive(false);
                Sprite_LevelMax.gameObject.SetActive(false);
                Label_Cost.gameObject.SetActive(false);
                Label_Cost_PetRide.gameObject.SetActive(false);
                Sprite_Damaoxian.gameObject.SetActive(false);
                Button_Buy_Coin_Collider.enabled = false;
                Button_Buy_Diamond_Collider.enabled = false;
                Button_Buy_Pet_Coin_Collider.enabled = false;
                Button_Buy_Pet_Diamond_Collider.enabled = false;
                Button_Damaoxian_Collider.enabled = false;
                Sprite_LevelUp.gameObject.SetActive(true);
                Button_LevelUp_Collider.enabled = true;
                // The next level's row is fetched before the max check, but it is only read inside
                // that check.
                ActorUpgradeInfo nextUpgradeInfo = actorInfo.getUpgradeInfo(actorInfo.getLevel()+1);
                if (!actorInfo.isMaxLevel())
                {
                    // Cost type 2 writes the gem cost and cost type 1 the coin cost. Any other
                    // value leaves lab_levelUpcost with its previous text.
                    switch (nextUpgradeInfo.m_cost_type)
                    {
                        case 2:
                            lab_levelUpcost.text = "花费" + nextUpgradeInfo.m_gems_cost.ToString() + "玉髓";                            
                            break;
                        case 1:
                            lab_levelUpcost.text = "花费" + nextUpgradeInfo.m_coin_cost.ToString() + "金币";                            
                            break;
                    }
                    // The full-level price label appears only when GetMode is true, and otherwise
                    // it is hidden.
                    if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
                    {
                        label_cost_levelUpFull.text = "一键满级仅需拾贰元";
                        label_cost_levelUpFull.gameObject.SetActive(true);
                    }
                    else
                        label_cost_levelUpFull.gameObject.SetActive(false);
                }
                else
                {
                    label_cost_levelUpFull.gameObject.SetActive(false);
                    lab_levelUpcost.text = string.Empty;
                }
                // Players also get a health marker, the full-level button and the companion
                // markers. Pets and horses get pcA and pcB plus the full-level button.
                switch (MonoSingleton<ActorManager>.Instance.currentType)
                {
                    case ACTOR_TYPE.ACTOR_PLAYER:
                        switch (actor.level)
                        {
                            case 1:                                
                                Sprite_Health1.gameObject.SetActive(true);
                                break;
                            case 2:                                
                                Sprite_Health2.gameObject.SetActive(true);
                                break;
                            case 3:                                
                                Sprite_Health3.gameObject.SetActive(true);
                                break;
                            case 4:                                
                                Sprite_Health4.gameObject.SetActive(true);
                                break;
                            case 5:                                
                                Sprite_Health5.gameObject.SetActive(true);
                                break;
                        }
                        Sprite_LevelUpFull.gameObject.SetActive(true);
                        Button_LevelUpFull_Collider.enabled = true;



                        // Each companion marker turns on when Account reports a current horse or
                        // pet.
                        if (Account.instance.getCurentHorse() != null)
                        {
                            go_personHorse.SetActive(true);
                        }
                    

                        if (Account.instance.getCurrentPet() != null)
                        {
                            go_personPetchoose.SetActive(true);
                        }

                        break;
                    case ACTOR_TYPE.ACTOR_PET:
                    case ACTOR_TYPE.ACTOR_HORSE:
                        MonoSingleton<PageProcessor>.Instance.pcA.gameObject.SetActive(true);
                        MonoSingleton<PageProcessor>.Instance.pcB.gameObject.SetActive(true);
                        Sprite_LevelUpFull.gameObject.SetActive(true);
                        Button_LevelUpFull_Collider.enabled = true;
                        break;
                }
                break;
            // Turns on the max marker, turns off all seven button colliders, and hides all
            // purchase, level-up and cost widgets. Players also get the level 5 health marker,
            // while pets and horses get pcA and pcB.
            case ActorState.MAX:
                Sprite_LevelMax.gameObject.SetActive(true);
                if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PLAYER)
                {
                    Sprite_Health5.gameObject.SetActive(true);
                }
                else
                {
                    MonoSingleton<PageProcessor>.Instance.pcA.gameObject.SetActive(true);
                    MonoSingleton<PageProcessor>.Instance.pcB.gameObject.SetActive(true);
                }

                Button_Buy_Coin_Collider.enabled = false;
                Button_Buy_Diamond_Collider.enabled = false;
                Button_Damaoxian_Collider.enabled = false;
                Button_Buy_Pet_Coin_Collider.enabled = false;
                Button_Buy_Pet_Diamond_Collider.enabled = false;
                Button_LevelUp_Collider.enabled = false;
                Button_LevelUpFull_Collider.enabled = false;

                Sprite_Buy_Coin.gameObject.SetActive(false);
                Sprite_Buy_Diamond.gameObject.SetActive(false);
                Sprite_Buy_Coin.gameObject.SetActive(false);
                Sprite_Buy_Diamond.gameObject.SetActive(false);
                Sprite_Buy_Diamond_PetRide.gameObject.SetActive(false);
                Sprite_Buy_Coin_PetRide.gameObject.SetActive(false);
                Sprite_Damaoxian.gameObject.SetActive(false);
                Sprite_LevelUpFull.gameObject.SetActive(false);
                Sprite_LevelUp.gameObject.SetActive(false);
                Label_Cost.gameObject.SetActive(false);
                Label_Cost_PetRide.gameObject.SetActive(false);
                label_cost_levelUpFull.gameObject.SetActive(false);

                // The companion markers are checked here for every actor type, not only players.
                if (Account.instance.getCurentHorse() != null)
                {
                    go_personHorse.SetActive(true);
                }
            

                if (Account.instance.getCurrentPet() != null)
                {
                    go_personPetchoose.SetActive(true);
                }


                break;
            default:
                break;
        }
		// Runs after every state branch, including the default, so the choose screen refreshes on
		// each Show.
		uichoosemain.Reflash ();
    }

    /// <summary>
    /// Returns a uniform scale for the given id. For example, 301 gives (0.35, 0.35, 0.35), 302
    /// gives 0.3, 303 gives 0.6, and any other id keeps Vector3.one.
    /// </summary>
    private Vector3 CheckModelScale(int id)
    {
        float scale = 1f;
        switch (id)
        {
            case 301:
                scale = 0.35f;
                break;
            case 302: 
                scale = 0.3f;
                break;
            case 303: 
                scale = 0.6f;
                break;
            default:
                break;
        }
        return Vector3.one * scale;
    }

    /// <summary>
    /// Ids 301 to 303 get local angles (5, 195, 0). Every other id gets (0, 180, 0) from Vector3.up
    /// times 180.
    /// </summary>
    private Vector3 CheckModelAngle(int id)
    {
        switch (id)
        {
            case 301:
                return new Vector3(5f, 195f, 0f);
            case 302:
                return new Vector3(5f, 195f, 0f);
            case 303:
                return new Vector3(5f, 195f, 0f);
            default:
                return Vector3.up * 180f;
        }
    }
    /// <summary>
    /// Marks the slot as empty by showing the null sprite and moving the current model's hierarchy
    /// to layer 7. The model is not destroyed, and the next Show moves its replacement to layer 8.
    /// </summary>
    public void ShowNull()
    {
        m_Sprite_Null.gameObject.SetActive(true);
        foreach (Transform child in Player.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = 7;
        }
    }

    /// <summary>
    /// Fills the two tip slots with the other two actor types for the current type. Each slot gets
    /// a sprite name and a status text.
    /// </summary>
    public void Tips(string randomPests, string randomHorse, string randomPlayer)
    {
        // Slot 0 and slot 1 hold sprite names. A player shows pet then horse, a pet shows player
        // then horse, and a horse shows player then pet.
        string[] matchups = new string[2];

        // 宠物 坐骑
        string str1 = string.Empty, str2 = string.Empty;
        // Sprite names are a fixed prefix plus the id string. For example, a randomHorse of "205"
        // gives "Ui_FacePlate_Use205".
        matchups[0] = matchups[1] = "Ui_FacePlate_Use";
        // The pet and horse ids are parsed with int.Parse where ownership is checked, so they must
        // be numeric. In the default branch the prefix stays alone and both texts stay empty.
        switch (MonoSingleton<ActorManager>.Instance.currentType)
        {
            case ACTOR_TYPE.ACTOR_PLAYER:
                matchups[0] += randomPests;
                matchups[1] += randomHorse;
                // 当前角色拥有 复选角色
                if (!Account.instance.getOwnerPets(int.Parse(randomPests)))
                {
                    // The pet text depends only on whether Account owns that pet id.
                    str1 = "未拥有";
                }
                else
                    str1 = "已拥有";
                // 坐骑召唤情况 坐骑召唤满 显示已召唤
                if (Account.instance.getOwnerHorses(int.Parse(randomHorse)))
                {
                    str2 = "未拥有";
                    // The horse text switches to the summoned text only when Account owns that
                    // horse id and owns exactly 3 horses. Every other case gives the not-owned
                    // text.
                    if (Account.instance.GetOwnerHouseCount() == 3)
                    {
                        str2 = "已召唤";
                    }
                }
                else
                    str2 = "未拥有";
                break;
            // For a pet, the player status is checked with ActorManager's playerId, not
            // randomPlayer, which only sets the sprite name.
            case ACTOR_TYPE.ACTOR_PET:
                matchups[0] += randomPlayer;
                matchups[1] += randomHorse;
                // 角色召唤情况 当前宠物 召唤角色
                if (Account.instance.getOwnerPlayers(MonoSingleton<ActorManager>.Instance.playerId))
                {
                    str1 = "未拥有";
                    // The summoned text needs both ownership of that player and an owned player
                    // count of exactly 6.
                    if (Account.instance.GetOwnerPlayersCount() == 6)
                    {
                        str1 = "已召唤";
                    }
                }
                else
                    str1 = "未拥有";
                // 坐骑召唤情况
                if (Account.instance.getOwnerHorses(int.Parse(randomHorse)))
                {
                    str2 = "未拥有";
                    if (Account.instance.GetOwnerHouseCount() == 3)
                    {
                        str2 = "已召唤";
                    }
                }
                else
                    str2 = "未拥有";
                break;
            // For a horse, the player slot follows the same rule as for a pet, and the second slot
            // checks the pet id.
            case ACTOR_TYPE.ACTOR_HORSE:
                matchups[0] += randomPlayer;
                matchups[1] += randomPests;
                // 角色召唤情况 当前坐骑 召唤角色
                if (Account.instance.getOwnerPlayers(MonoSingleton<ActorManager>.Instance.playerId))
                {
                    // 当前是 是为了显示此人未召唤
                    str1 = "未拥有";
                    if (Account.instance.GetOwnerPlayersCount() == 6)
                    {
                        str1 = "已召唤";
                    }
                }
                else
                    str1 = "未拥有";
                // 宠物
                if (Account.instance.getOwnerPets(int.Parse(randomPests)))
                {
                    str2 = "未拥有";
                    // The pet slot shows the summoned text only when that pet is owned and exactly
                    // 4 pets are owned.
                    if (Account.instance.GetOwnerPetsCount() == 4)
                    {
                        str2 = "已召唤";
                    }
                }
                else
                    str2 = "未拥有";
                break;
            default:
                break;
        }
        // 赋值 精灵 和 文字"已拥有"
        spr_tips[0].spriteName = matchups[0];
        spr_tips[1].spriteName = matchups[1];

        lab_tips[0].text = str1;
        lab_tips[1].text = str2;
    }
}
