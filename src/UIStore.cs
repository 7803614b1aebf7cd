/*
 * Store panel with five entries: three gem packs paid with money and two gold packs bought with
 * gems. Awake finds the buttons and the UIItemSingle children, hides the panel, and fills the
 * entries from an online config or from built-in defaults. A mode flag from the UmengAnalytics
 * singleton decides whether a gem pack is bought at once or after a confirm dialog.
 * Pay.instance.sdk chooses between the payment SDK and granting directly through SaveItem. Gold
 * packs take gems and grant gold, or offer the second gem pack when gems are short.
 */
using UnityEngine;

public class UIStore : MonoBehaviour {

    UISceneWidget btn_close;
    UISceneWidget btn_item01;
    UISceneWidget btn_item02;
    UISceneWidget btn_item03;
    UISceneWidget btn_item04;
    UISceneWidget btn_item05;
    /// <summary>
    /// GetComponentsInChildren fills this in hierarchy order. SetItems and the click handlers index
    /// it from 0 to 4, so the child entries must be in store order.
    /// </summary>
    public UIItemSingle[] items;

    /// <summary>
    /// Total amount per entry, base plus bonus, used in the confirm dialog text. It does not
    /// include the first-purchase doubling.
    /// </summary>
    private int[] itemCountInTipsInt;
    void Awake()
    {
        btn_close = Global.FindChild<UISceneWidget>(transform, "ButtonClose");
        btn_item01 = Global.FindChild<UISceneWidget>(transform, "Itme01");
        btn_item02 = Global.FindChild<UISceneWidget>(transform, "Itme02");
        btn_item03 = Global.FindChild<UISceneWidget>(transform, "Itme03");
        btn_item04 = Global.FindChild<UISceneWidget>(transform, "Itme04");
        btn_item05 = Global.FindChild<UISceneWidget>(transform, "Itme05");

        items = GetComponentsInChildren<UIItemSingle>();

        btn_item01.OnMouseClick = OnItem01Click;
        btn_item02.OnMouseClick = OnItem02Click;
        btn_item03.OnMouseClick = OnItem03Click;
        btn_item04.OnMouseClick = OnItem04Click;
        btn_item05.OnMouseClick = OnItem05Click;
        btn_close.OnMouseClick = OnCloseClick;

        // The panel starts hidden; UIMain.OpenStore shows it by moving it to the local origin.
        Global.HideOrAppear(transform, false);
        itemCountInTipsInt = new int[5];
        SetItems();
    }

    void OnCloseClick(UISceneWidget en)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Turns back on the book colliders that UIMain.OpenStore turned off.
        Global.HideOrAppear(transform, false);
        MonoSingleton<BookColliderEvent>.Instance.setEnable(true);

    }

    void OnItem01Click(UISceneWidget en)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // When this mode is on, the purchase starts at once. Otherwise the player is asked first
        // through the UIChooseMain confirm dialog.
        if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
        {
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买76玉髓";
                Pay.instance.PayItem();
            }
            else
            {
                items[0].SaveItem();
            }
        }
        else
        {
            UI_MakeSure ui = GetComponentInParent<UIChooseMain>().GetMakeSure();
            ui.Set("是否花费6元购买" + itemCountInTipsInt[0] + "玉髓？", "购 买", "取 消", null);
            ui.SetVisible(true);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买76玉髓";
                // The payment SDK is given the pack's item text before the dialog callback can
                // fire.
                ui.cacelCallBack = Pay.instance.PayItem;
             
            }
            else
            {
                ui.cacelCallBack = items[0].SaveItem;
            }
        }
    }

    void OnItem02Click(UISceneWidget en)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
        {
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买148玉髓";
                Pay.instance.PayItem();
            }
            else
            {
                items[1].SaveItem();
            }
        }
        else
        {
            UI_MakeSure ui = GetComponentInParent<UIChooseMain>().GetMakeSure();
            ui.Set("是否花费10元购买" + itemCountInTipsInt[1] + "玉髓？", "购 买", "取 消", null);
            ui.SetVisible(true);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买148玉髓";
                ui.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui.cacelCallBack = items[1].SaveItem;
            }
        }
    }

    void OnItem03Click(UISceneWidget en)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
        {
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买516玉髓";
                Pay.instance.PayItem();
            }
            else
            {
                items[2].SaveItem();
            }
        }
        else
        {
            UI_MakeSure ui = GetComponentInParent<UIChooseMain>().GetMakeSure();
            ui.Set("是否花费29元购买" + itemCountInTipsInt[2] + "玉髓？", "购 买", "取 消", null);
            ui.SetVisible(true);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买516玉髓";
                ui.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui.cacelCallBack = items[2].SaveItem;
            }
        }
    }

    void OnItem04Click(UISceneWidget en)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // With at least 80 gems, the gems are taken and entry 3 grants its gold. Otherwise the
        // dialog offers the second gem pack, using entry 1's price, total and callback.
        if (Account.instance.isGems(80))
        {
            Account.instance.addGems(-80);
            items[3].SaveItem();

            Umeng.GA.Use("玉髓", 1, 80);
            Umeng.GA.Buy("金币", 50000, 1);
        }
        else
        {
            UI_MakeSure ui = GetComponentInParent<UIChooseMain>().GetMakeSure();
            ui.Set("是否花费10元购买" + itemCountInTipsInt[1] + "玉髓？", "购 买", "取 消", null);
            ui.SetVisible(true);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买148玉髓";
                ui.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui.cacelCallBack = items[1].SaveItem;
            }
        }
    }

    void OnItem05Click(UISceneWidget en)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Same flow as OnItem04Click with a cost of 120 gems and entry 4. When gems are short it
        // also offers the second gem pack.
        if (Account.instance.isGems(120))
        {
            Account.instance.addGems(-120);
            items[4].SaveItem();

            Umeng.GA.Use("玉髓", 1, 120);
            Umeng.GA.Buy("金币", 100000, 1);
        }
        else
        {
            UI_MakeSure ui = GetComponentInParent<UIChooseMain>().GetMakeSure();
            ui.Set("是否花费10元购买" + itemCountInTipsInt[1] + "玉髓？", "购 买", "取 消", null);
            ui.SetVisible(true);
            if (Pay.instance.sdk)
            {
                Pay.instance.itemIndex = "购买148玉髓";
                ui.cacelCallBack = Pay.instance.PayItem;
            }
            else
            {
                ui.cacelCallBack = items[1].SaveItem;
            }
        }
    }

    private void SetItems()
    {
        // The online config holds '|'-separated entries in store order, each written as
        // 'base,bonus', for example '60,16|100,48|320,196|50000,0|100000,0'. int.Parse throws on
        // text that is not a number, and fewer than five entries throw on indexing.
        var onlineCounts = MonoSingleton<UmengAnalytics>.Instance.GetOnlineStoreCount();

        if (onlineCounts != null)
        {
            var counts = onlineCounts.Split('|');
            // Prices are fixed here and only the amounts come from the config. Entries 0 to 2 are
            // type 1, paid with money, and entries 3 and 4 are type 0, priced in gems.
            items[0].SetItem(6,  int.Parse(counts[0].Split(',')[0]), int.Parse(counts[0].Split(',')[1]),1);
            items[1].SetItem(10,  int.Parse(counts[1].Split(',')[0]), int.Parse(counts[1].Split(',')[1]), 1);
            items[2].SetItem(29,  int.Parse(counts[2].Split(',')[0]), int.Parse(counts[2].Split(',')[1]), 1);
            items[3].SetItem(80, int.Parse(counts[3].Split(',')[0]), int.Parse(counts[3].Split(',')[1]), 0);
            items[4].SetItem(120, int.Parse(counts[4].Split(',')[0]), int.Parse(counts[4].Split(',')[1]), 0);

            for (int i = 0; i < 5; i++)
            {
                // Each dialog total adds base and bonus. For example, '60,16' gives 76.
                itemCountInTipsInt[i] = int.Parse(counts[i].Split(',')[0]) + int.Parse(counts[i].Split(',')[1]);
            }
        }
        else
        {
            // Built-in defaults when there is no online config. The totals below match base plus
            // bonus, so 60+16=76, 100+48=148 and 320+196=516.
            items[0].SetItem(6, 60, 16, 1);
            items[1].SetItem(10, 100, 48, 1);
            items[2].SetItem(29, 320, 196, 1);
            items[3].SetItem(80 , 50000, 0, 0);
            items[4].SetItem(120 , 100000, 0, 0);

            itemCountInTipsInt[0] = 76;
            itemCountInTipsInt[1] = 148;
            itemCountInTipsInt[2] = 516;
            itemCountInTipsInt[3] = 50000;
            itemCountInTipsInt[4] = 100000;

        }
    }
}
