/*
 * Bridges in-app purchases to the Android activity and routes the results back into the game UI.
 * PayItem sends the position of itemIndex within index as a string, and the result callbacks parse
 * their code as an integer and treat it as that same position, so list order and switch cases must
 * stay aligned. PaySuccess grants the purchase through the matching panel or manager, often
 * choosing by scene name and by the startButtonClick and buyButtonClick flags. PayTimeout and
 * PayFailed clear those flags and undo pending UI state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DevelopEngine;


public class Pay : MonoBehaviour
{
    /// <summary>
    /// Order matters: a label's position is the code that PayItem sends and the callbacks match.
    /// For example, position 12 is the label mentioning 76, which leads to Buy76Diamoonds in the
    /// UIInGame scene.
    /// </summary>
    public List<string> index = new List<string>() { "一键满级", "全部领取", "VIP", "限时礼包", "新手礼包", "星级礼包双倍", "道具大礼包", "充值卡玩法转盘", "继续游戏", "签到礼包","碎片","购买角色/宠物/坐骑" , "购买76玉髓","购买148玉髓","购买516玉髓"};
    public bool sdk;
    private static Pay _instance;
    /// <summary>
    /// Label of the item to buy. It must be set before PayItem, which looks it up in index.
    /// </summary>
    public string itemIndex;

    private void Start()
    {
        // The first Pay to start is kept for all scenes, and any later one destroys its whole
        // GameObject. Until Start runs, instance returns null.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public static Pay instance{
        get{ 
            return _instance;
        }
    }

    public void PayItem()
    {
        // Reaches the current Android activity through UnityPlayer and calls its pay method. An
        // itemIndex that is missing from index is sent as "-1".
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("pay", index.IndexOf(itemIndex) + "");
    }

    public void ExitGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("exitGame");
    }

    public void MoreGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("moreGame");
    }
    //***********************************************************************************回调函数**********************************************************************//
    private void PaySuccess(string _str)
    {
        // The code is the position in index. A non-numeric string makes int.Parse throw before
        // anything is granted, and codes outside 0–14 fall to default and are ignored.
        switch (int.Parse(_str))
        {
            case 0:
                PageProcessor.Instance.OnbuttonLevelUpFull();
                break;
            case 1:
                UIManager.Instance.GetUI<UILucky>("UI_Lucky").catchAll();
                break;
            case 2:
                UIManager.Instance.GetUI<UI_VIP>("UI_VIP").SureBuy();
                break;
            case 3:
                GiftBagControl.instance.BuyGiftBag();
                break;
            case 4:
                UIManager.Instance.GetUI<UI_NewGift>("UI_Gift").pay();
                break;
            case 5:
                FindObjectOfType<UI_MissionGift>().DoubleSure();
                break;
            case 6:
                UIManager.Instance.GetUI<UIInGame>("UI_InGame").buyNormalItem();
                break;
            case 7:
                FindObjectOfType<UI_Turntable>().RotateTurnDay();
                break;
            case 8:
                UIManager.Instance.GetUI<UIAttribute>("UI_Attribute").UICheckBuyButton();
                break;
            case 9:
                UIManager.Instance.GetUI<Sign>("UI_SignIn").DoSign();
                break;
            case 10:
                // Code 10 continues the story text when that panel is open, and otherwise buys
                // chips from the index panel.
                if (UIManager.Instance.GetUI<UIXiaoshuoText>("UI_XiaoshuoText").gameObject.activeSelf)
                {
                    UIManager.Instance.GetUI<UIXiaoshuoText>("UI_XiaoshuoText").Next();
                }
                else
                {
                    UIManager.Instance.GetUI<UIXiaoshuoIndex>("UI_XiaoshuoIndex").buyChips();
                }
                break;
            case 11:
                // In the UIChoose scene, code 11 goes to BookEventManager when the start button
                // began the purchase, and otherwise to PageProcessor. In any other scene, the
                // attribute panel performs the buy.
                if(Application.loadedLevelName=="UIChoose")
                {
                    if (FindObjectOfType<UIChooseMain>().startButtonClick)
                    {
                        BookEventManager.Instance.OnBuyEnter();
                    }
                    else
                    {
                        PageProcessor.Instance.OnButtonBuyClick();
                    }
                }
                else
                {
                    UIManager.Instance.GetUI<UIAttribute>("UI_Attribute").Buy();
                }
                break;
            case 12:
                // UIChooseMain is looked up before the scene test but used only inside the
                // UIChoose branch, so it may be null in other scenes. In UIChoose,
                // startButtonClick alone leads to StartButtonBuyDiamonds, buyButtonClick alone
                // leads to BuyDiamoonds, and both or neither save the first store item. In
                // UIInGame the 76 gems are added directly, and other scenes do nothing.
                UIChooseMain temp = FindObjectOfType<UIChooseMain>();
                if (Application.loadedLevelName == "UIChoose")
                {
                    if (temp.startButtonClick && !BookEventManager.Instance.buyButtonClick)
                    {
                        BookEventManager.Instance.StartButtonBuyDiamonds();
                    }
                    else if (!temp.startButtonClick && BookEventManager.Instance.buyButtonClick)
                    {
                        BookEventManager.Instance.BuyDiamoonds();
                    }
                    else
                    {
                        FindObjectOfType<UIStore>().items[0].SaveItem();
                    }
                }
                else if (Application.loadedLevelName == "UIInGame")
                {
                    Buy76Diamoonds();
                }
                break;
            case 13:
                // Same selection as code 12, but using the second store item and 148 gems.
                UIChooseMain temp1 = FindObjectOfType<UIChooseMain>();
                if (Application.loadedLevelName == "UIChoose")
                {
                    if (temp1.startButtonClick && !BookEventManager.Instance.buyButtonClick)
                    {
                        BookEventManager.Instance.StartButtonBuyDiamonds();
                    }
                    else if (!temp1.startButtonClick && BookEventManager.Instance.buyButtonClick)
                    {
                        BookEventManager.Instance.BuyDiamoonds();
                    }
                    else
                    {
                        FindObjectOfType<UIStore>().items[1].SaveItem();
                    }
                }
                else if (Application.loadedLevelName == "UIInGame")
                {
                    Buy148Diamoonds();
                }
                break;
            case 14:
                // Same flag test as code 12 for the UIChoose scene, but using the third store
                // item.
                UIChooseMain temp2 = FindObjectOfType<UIChooseMain>();
                if (Application.loadedLevelName == "UIChoose")
                {
                    if (temp2.startButtonClick && !BookEventManager.Instance.buyButtonClick)
                    {
                        BookEventManager.Instance.StartButtonBuyDiamonds();
                    }
                    else if (!temp2.startButtonClick && BookEventManager.Instance.buyButtonClick)
                    {
                        BookEventManager.Instance.BuyDiamoonds();
                    }
                    else
                    {
                        FindObjectOfType<UIStore>().items[2].SaveItem();
                    }
                }
                FindObjectOfType<UIStore>().items[2].SaveItem();
                break;
            default:
                break;
        }
    }

    private void PayTimeout(string _str)
    {
        // The code indexes into index for this log, so a value outside 0–14 throws here before any
        // cleanup runs.
        Debug.Log("购买" + index[int.Parse(_str)] + "超时");
        UIChooseMain temp = FindObjectOfType<UIChooseMain>();
        // Clearing both flags lets PaySuccess route the next purchase from a fresh state. Each
        // flag is reset only when its object is present.
        if(temp!=null)
            temp.startButtonClick = false;
        if(FindObjectOfType<BookEventManager>()!=null)
           BookEventManager.Instance.buyButtonClick = false;

        // Code 11 in UIChoose and code 0 in any scene re-enable BookColliderEvent.
        if (Application.loadedLevelName == "UIChoose"&&int.Parse(_str)==11)
        {
            BookColliderEvent.Instance.setEnable(true);
        }
        if (Application.loadedLevelName == "UIInGame" && int.Parse(_str) == 1)
        {
            UIManager.Instance.GetUI<UILucky>("UI_Lucky").catchAllFail();
        }
        if (int.Parse(_str) == 3)
        {
            GiftBagControl.instance.buyFail();
        }
        if (int.Parse(_str) == 6)
        {
            UIManager.Instance.GetUI<UIInGame>("UI_InGame").cancelBuyItem();
        }
        if (int.Parse(_str) == 0)
        {
            BookColliderEvent.Instance.setEnable(true);
        }
        // For code 1 in UIInGame, catchAllFail runs above and cancelCatchAll also runs here; in
        // other scenes only cancelCatchAll runs.
        if(int.Parse(_str)==1)
        {
            UIManager.Instance.GetUI<UILucky>("UI_Lucky").cancelCatchAll();
        }
    }

    private void PayFailed(string _str)
    {
        // Same cleanup as PayTimeout; only the log text differs.
        Debug.Log("购买" + index[int.Parse(_str)] + "失败");
        UIChooseMain temp = FindObjectOfType<UIChooseMain>();
        if (temp != null)
            temp.startButtonClick = false;
        if (FindObjectOfType<BookEventManager>() != null)
            BookEventManager.Instance.buyButtonClick = false;

        if (Application.loadedLevelName == "UIChoose" && int.Parse(_str) == 11)
        {
            BookColliderEvent.Instance.setEnable(true);
        }
        if (Application.loadedLevelName == "UIInGame" && int.Parse(_str) == 1)
        {
            UIManager.Instance.GetUI<UILucky>("UI_Lucky").catchAllFail();
        }
        if (int.Parse(_str) == 3)
        {
            GiftBagControl.instance.buyFail();
        }
        if (int.Parse(_str) == 6)
        {
            UIManager.Instance.GetUI<UIInGame>("UI_InGame").cancelBuyItem();
        }
        if (int.Parse(_str) == 0)
        {
            BookColliderEvent.Instance.setEnable(true);
        }
        if (int.Parse(_str) == 1)
        {
            UIManager.Instance.GetUI<UILucky>("UI_Lucky").cancelCatchAll();
        }
    }

    

    public void Buy76Diamoonds()
    {
        // Adds the gems, plays the RELIVE click sound and passes true to setM_save_f.
        // Buy148Diamoonds does the same with 148.
        Account.instance.addGems(76);
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.RELIVE);
        Account.instance.setM_save_f(true);
    }

    public void Buy148Diamoonds()
    {
        Account.instance.addGems(148);
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.RELIVE);
        Account.instance.setM_save_f(true);
    }
}
