/*
 * Shows lottery results and credits them to the account. SetNormalAward fills one slot and
 * SetSuperAward fills eight. Each maps item ids to sprite names and passes every item to
 * SaveAward. The again button hides the panel and raises AgainEvent, which UIAdevanture points at
 * the draw to repeat.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAward : UIScene
{
    public delegate void AgainHandle();
    public event AgainHandle AgainEvent;

    private Transform _trans;
    private Transform go_normal;
    private Transform go_super;

    /*普通抽奖*/
    public UISprite spr_nor_award;
    public UILabel lab_norCount;

    /*超级抽奖*/
    public UISprite[] sprs_sup_awards;
    public UILabel[] labs_supCount;

    private UISceneWidget btn_again;
    private UISceneWidget btn_blackMask;

    /*商品图集*/
    private Dictionary<int, string> dic_idToSpriteName;
    private UIChooseMain uichooseMain;
    public UIAward()
    {
        Dictionary<int, string> tempdic = new Dictionary<int, string>();
        tempdic.Add(88, "Ui_Shop_Gold_More");
        tempdic.Add(99, "Ui_Shop_Gem_More");
        tempdic.Add(1, "Ui_Fight_Btn_Magnet");
        tempdic.Add(2, "Ui_Fight_Btn_Shield");
        tempdic.Add(3, "Ui_Fight_Btn_Goldx2");
        tempdic.Add(5, "Ui_Fight_Btn_Rice");
        tempdic.Add(6, "Ui_Fight_Btn_TNT");
        tempdic.Add(201, "UI_Pet_Chip_Bird");
        tempdic.Add(202, "UI_Pet_Chip_Corpse");
        tempdic.Add(203, "UI_Pet_Chip_Fairy");
        tempdic.Add(301, "UI_Pet_Chip_Jeep");
 
        dic_idToSpriteName = tempdic;
    }
    protected override void Awake()
    {
        _trans = transform;
        uichooseMain = FindObjectOfType<UIChooseMain>();
        go_normal = Global.FindChild(_trans, "Normal").transform;
        go_super = Global.FindChild(_trans, "Super").transform;

        btn_again = Global.FindChild<UISceneWidget>(_trans, "Button_again");
        if (btn_again != null)
        {
            btn_again.OnMouseClick = OnAgainClick;
        }
        btn_blackMask = Global.FindChild<UISceneWidget>(_trans, "Sprite_BlackMask");
        if (btn_blackMask != null)
        {
            btn_blackMask.OnMouseClick = onSure;
        }
    }

    private void onSure(UISceneWidget sceneEvent)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        Global.HideOrAppear(_trans, false);
    }

    private void OnAgainClick(UISceneWidget sceneEvent)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // The panel hides and AgainEvent fires only when a handler is subscribed. Otherwise the
        // click only plays the sound.
        if (AgainEvent != null)
        {
            Global.HideOrAppear(_trans, false);
            AgainEvent();
        }
    }
    protected override void Start()
    {
        Global.HideOrAppear(_trans, false);
    }
    public void SetNormalAward(int id, int count)
    {
        NormalOrSuper(false);
        spr_nor_award.spriteName = dic_idToSpriteName[id];
        lab_norCount.text = count.ToString();
        SaveAward(id, count);
    }
    public void SetSuperAward(int[] ids, int[] counts)
    {
        NormalOrSuper(true);
        // ids, counts and both UI arrays each need at least eight entries.
        for (int i=0;i< 8; i++)
        {
            sprs_sup_awards[i].spriteName = dic_idToSpriteName[ids[i]];
            labs_supCount[i].text = counts[i].ToString();
            SaveAward(ids[i],counts[i]);
        }
    }
    /// <summary>
    /// Coins (88) and gems (99) go to their balances, ids 200 to 299 to pet chips and ids 300 to
    /// 399 to horse chips. Every id, including those, is also passed to addOwnerItem, and
    /// setM_save_f(true) is called for each item.
    /// </summary>
    private void SaveAward(int id,int count)
    {
      
      if (id == 88)//金币
        {
            Account.instance.addGoldCoin(count);        
        }else if (id == 99)//玉髓
        {
            Account.instance.addGems(count);
        }
        else if(id>199&& id < 300)//宠碎片
        {
            Account.instance.SavePetsChips(id, count);        
        }else if (id > 299 && id < 400)//骑碎片
        {
            Account.instance.SaveHorsesChips(id, count);
        }
        uichooseMain.Reflash();
        Account.instance.addOwnerItem(id, count);
        Account.instance.setM_save_f(true);
    }
    /// <summary>
    /// Places the chosen panel at the origin and moves the other one to Global.HidePos.
    /// </summary>
    private void NormalOrSuper(bool isSuper = false)
    {
        go_super.localPosition = isSuper ? Vector3.zero : Global.HidePos;
        go_normal.localPosition = isSuper ? Global.HidePos : Vector3.zero;
    }
}
