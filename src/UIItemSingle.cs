/*
 * One store entry. SetItem fills its price, amount, bonus and currency labels, and SaveItem grants
 * the amount plus bonus when a purchase completes. SaveItem also logs analytics and payment events
 * chosen by the GameObject name, doubles the grant on the very first purchase, and shows a tip
 * popup. It then refreshes UIChooseMain. UIStore calls both methods.
 */
using UnityEngine;

public class UIItemSingle : MonoBehaviour {
    GameObject go_extend;
    UILabel label_extend;
    UILabel label_RMB;
    UILabel label_item;
    UILabel label_type;
    int type=1;
    int itemCount;
    int extendCount;
     UIChooseMain uichooseMain;
    void Awake()
    {
        uichooseMain = FindObjectOfType<UIChooseMain>();
        go_extend = Global.FindChild(transform, "extand");
        label_extend = Global.FindChild<UILabel>(transform, "Label_extend");
        label_RMB = Global.FindChild<UILabel>(transform, "Label_price01");
        label_item = Global.FindChild<UILabel>(transform, "Label_itemCount01");
        label_type = Global.FindChild<UILabel>(transform, "Label_itemtype");
    }

    public void SetItem(int rmb, int _itemCount, int _extendCount=0,int type=1)
    {
        itemCount = _itemCount;
        extendCount = _extendCount;
        // The bonus block shows only when the bonus is 1 or more.
        if (_extendCount < 1)
        {                
            go_extend.SetActive(false ); 
        }
        else
        {
            go_extend.SetActive(true);
        }
        label_RMB.text = rmb.ToString();
        // Amounts of 1000 or more are shown in whole thousands using integer division. For
        // example, 50000 becomes 50K and 1500 becomes 1K.
        if (_itemCount >= 1000)
        {
            label_item.text = (_itemCount / 1000).ToString()+"K";
        }
        else
        {
            label_item.text = _itemCount.ToString();
        }
        this.type = type;
        // Type 1 is the currency that SaveItem adds through addGems; any other value is added as
        // gold coins.
        if (type == 1)
        {
            label_type.text = "玉髓";
        }
        else
        {
            label_type.text = "金币";
        }

        label_extend.text = _extendCount.ToString();
    }

    public void SaveItem()
    {
        // The analytics and payment events are chosen by GameObject name, so only entries named
        // Itme01 to Itme03 log them.
        switch (name)
        {
            case "Itme01":
                Umeng.Analytics.Event("4015");
                Umeng.GA.Pay(6, Account.instance.UmengPaySource, "购买钻石1", 1, 6);
                break;
            case "Itme02":
                Umeng.Analytics.Event("4016");
                Umeng.GA.Pay(10, Account.instance.UmengPaySource, "购买钻石2", 1, 10);
                break;
            case "Itme03":
                Umeng.Analytics.Event("4017");
                Umeng.GA.Pay(29, Account.instance.UmengPaySource, "购买钻石3", 1, 29);
                break;
        }

        int num= itemCount + extendCount;

        UI_tips m_UI_Tip = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
        //判断主界面目录是否已经进去 如果走这里的话 取得是Start内层的UITips，但可能报一个null。
        if (m_UI_Tip == null && Application.loadedLevelName=="UIChoose")
        {
             m_UI_Tip = FindObjectOfType<UIChooseMain>().GetComponentInChildren<UI_tips>();
        }
        if (type == 1)
        {
            // One PlayerPrefs flag is shared by both currencies, so only the first purchase of
            // either kind doubles. For example, 60 plus 16 bonus grants 152.
            if (PlayerPrefs.GetInt("fristBuy",0)==0)
            {
                num *= 2;
                PlayerPrefs.SetInt("fristBuy",1);
            }
            Account.instance.addGems(num);
            m_UI_Tip.PopUpTips("玉髓", num);
        }
        else
        {
            if (PlayerPrefs.GetInt("fristBuy", 0) == 0)
            {
                num *= 2;
                PlayerPrefs.SetInt("fristBuy", 1);
            }
            m_UI_Tip.PopUpTips("金币", num);
            Account.instance.addGoldCoin(num);
        }
        // Sets the account's save flag, then refreshes the choose screen so the new balances show.
        Account.instance.setM_save_f(true);
        uichooseMain.Reflash();
    }
}
