/*
 * Runs the lottery panel: a normal draw costs 999 gold coins and yields one item, and a super draw
 * costs 499 gems and yields eight. Draws pick ids from a weighted table read from the
 * "lotteryluck" resource, then UIAward displays and credits them. When currency is short,
 * UI_MakeSure offers coins for gems or a gem purchase. UIAward's AgainEvent is pointed at
 * whichever draw was pressed last, so its again button repeats that kind of draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAdevanture : UIScene
{
    private int roll;
    /// <summary>
    /// Id and count of the last normal draw. RandomID fills the count through its ref parameter.
    /// </summary>
    private int normalId;//保存一般抽奖ID
    private int NormalCount;//保存一般抽奖数目

    private UILabel label_diamondPrice;
    private UILabel label_coinPrice;
    private UISceneWidget btn_normal;
    private UISceneWidget btn_super;
    private UISceneWidget btn_close;

    /*获奖相关*/
    private GameObject award;
    private UIAward scr_uiaward;
    private UI_MakeSure ui_makeSure;

    private UIChooseMain chooseMain;

    /*抽奖消费*/
    private int normal = 999;//普通抽奖花费
    private int super = 499;//超级抽奖花费

    /*保存抽奖Xmlデータ*/
    public Dictionary<int, AwardData> dic_awardsData = new Dictionary<int, AwardData>();
    //保存超级抽奖Id及数目
    private int[] superIds = new int[8];
    /// <summary>
    /// One id and one count per super-draw slot, eight in all to match UIAward's eight slots.
    /// </summary>
    private int[] superCounts = new int[8];

    protected override void Awake()
    {
        base.Start();
        SetVisible(false);
        label_coinPrice = Global.FindChild(transform, "Label_CoinPrice").GetComponent<UILabel>();
        label_diamondPrice = Global.FindChild(transform, "Label_diamondPrice").GetComponent<UILabel>();
        btn_normal = Global.FindChild(transform, "Normal").GetComponent<UISceneWidget>();
        btn_super = Global.FindChild(transform, "Super").GetComponent<UISceneWidget>();
        btn_close = Global.FindChild(transform, "Button_Close").GetComponent<UISceneWidget>();
        btn_close.OnMouseClick = OnCloseClick;
        btn_normal.OnMouseClick = OnNormalAdvantureClick;
        btn_super.OnMouseClick = OnSuperAdvantureClick;

        chooseMain = FindObjectOfType<UIChooseMain>();
        if (chooseMain!=null)
        {
            ui_makeSure = chooseMain.transform.FindChild("UI_MakeSure").GetComponent<UI_MakeSure>();        
        }

        label_diamondPrice.text = super.ToString();
        label_coinPrice.text = normal.ToString();

        award = FindObjectOfType<UIAward>().gameObject;
        scr_uiaward = award.GetComponent<UIAward>();

        // The table is read only while it is still empty.
        if (dic_awardsData.Count < 1) LoadAdvantureXML();
    }

    private void OnNormalAdvantureClick(UISceneWidget eventobj)
    {       
       
        // Removing a handler that is not subscribed does nothing. Removing both and then adding
        // one leaves exactly one NormalAdvanture subscription, however often the button is
        // pressed.
        scr_uiaward.AgainEvent -= SuperAdvanture;
        scr_uiaward.AgainEvent -= NormalAdvanture;
        scr_uiaward.AgainEvent += NormalAdvanture;

        NormalAdvanture();

    }
    private void OnSuperAdvantureClick(UISceneWidget eventobj)
    {
        // Same pattern as the normal button, leaving SuperAdvanture as the only again handler.
        scr_uiaward.AgainEvent -= NormalAdvanture;
        scr_uiaward.AgainEvent -= SuperAdvanture;
        scr_uiaward.AgainEvent += SuperAdvanture;

        SuperAdvanture();
    }
    private void NormalAdvanture()
    {
        if (Account.instance.isGoldCoin(normal))
        {
            Account.instance.addGoldCoin(-normal);
            Noraml();
        }
        else
        {
            // With no UIChooseMain, ui_makeSure is null and a coin shortfall does nothing.
            if (ui_makeSure!=null)
            {
                ui_makeSure.SetVisible(true);
                ui_makeSure.Set("是否花费80玉髓购买50k金币？", "确 定", "取消", null);
                ui_makeSure.cacelCallBack += BuyCoins;
            }      
        }
    }
    private void SuperAdvanture()
    {
        if (Account.instance.isGems(super))
        {
            Account.instance.addGems(-super);
            Super();
        }
        else
        {
            if (ui_makeSure != null)
            {
                ui_makeSure.SetVisible(true);
                ui_makeSure.Set("是否花费29元购买516玉髓？", "购 买", "取 消", null);
                if (Pay.instance.sdk)
                {
                    Pay.instance.itemIndex = "购买516玉髓";
                    ui_makeSure.cacelCallBack = Pay.instance.PayItem;
                }
                else
                {
                    ui_makeSure.cacelCallBack += BuyDiamoonds;
                }  
            }    
        }        
    }

    private void Noraml()
    {
		// chest打开
		MonoSingleton<UIChestOpen>.Instance.ChestOpenAnimation();

        normalId = RandomID(ref NormalCount);//获取ID,数目
        scr_uiaward.SetNormalAward(normalId, NormalCount);       
    }

    private void BuyDiamoonds()
    {
        Account.instance.addGems(516);
        Account.instance.setM_save_f(true); 
        if (chooseMain!=null)
        {
            chooseMain.Reflash();
        }
    }
    /// <summary>
    /// If the gems cover the 80 cost, converts them into 50000 coins. Otherwise it turns the dialog
    /// into the 516-gem offer.
    /// </summary>
    private void BuyCoins()
    {
        if (Account.instance.isGems(80))
        {
            Account.instance.addGems(-80);
            Account.instance.addGoldCoin(50000);
            Account.instance.setM_save_f(true);
            if (chooseMain!=null)
            {
                chooseMain.Reflash();
            }
        }
        else
        {
            ui_makeSure.SetVisible(true);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买516玉髓";
                ui_makeSure.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui_makeSure.cacelCallBack = BuyDiamoonds;
            }
            ui_makeSure.Set("是否花费29元购买516玉髓？", "购 买", "取 消", null);
        }
    }

    private void Super()
    {
		// chest打开
		MonoSingleton<UIChestOpen>.Instance.ChestOpenAnimation();
		
        // Each of the eight slots is drawn independently, so the same id can come up more than
        // once.
        for (int i = 0; i < 8; i++)//获得随机物品
        {
            superIds[i] = RandomID(ref superCounts[i]);
        }

        scr_uiaward.SetSuperAward(superIds, superCounts);       
        
    }

    private void OnCloseClick(UISceneWidget eventobj)
    {
        gameObject.SetActive(false);
        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
    }
 
    /// <summary>
    /// Walks the table, subtracting each probability from a roll in 0 to 9999. With probabilities
    /// 5000, 3000 and 2000, a roll of 6500 is not below 5000 and drops to 1500, which is below
    /// 3000, so entry 1 is chosen. If the roll outlasts every entry, id 1 is returned and count
    /// keeps its previous value.
    /// </summary>
    private int RandomID(ref int count)//传参代表购买数量发生改变
    {
        roll = Random.Range(0, 10000);
        for (int i = 0; i < dic_awardsData.Count; i++)
        {
            if (roll < dic_awardsData[i].proba)
            {
                count = RandomCount(i);
                return dic_awardsData[i].id;
            }
            roll -= dic_awardsData[i].proba;
        }
        return 1;
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its maximum, so counts run from countMin to countMax -
    /// 1.
    /// </summary>
    private int RandomCount(int i)
    {
      return Random.Range(dic_awardsData[i].countMin, dic_awardsData[i].countMax);
    }

    private void LoadAdvantureXML()
    {
        AwardData advantureData = new AwardData();             // 奖励情報

        string xml = Resources.Load("lotteryluck").ToString();
        XMLParser parser = new XMLParser();
        XMLNode root = parser.Parse(xml);

        XMLNodeList lotteries = root.GetNodeList("lotteryroot>0>lottery");

        for (int idx = 0; idx < lotteries.Count; idx++)
        {
            XMLNode node = (XMLNode)lotteries[idx];
            if (node != null)
            {
                advantureData.id = int.Parse(node.GetValue("@id"));        // 奖励ID
                advantureData.countMin = int.Parse(node.GetValue("@min"));        // Min数量
                advantureData.countMax = int.Parse(node.GetValue("@max"));        // Max数量
                advantureData.proba = int.Parse(node.GetValue("@probability"));        //概率

                dic_awardsData.Add(idx, advantureData);     // データセット
            }
        }
    }
}
