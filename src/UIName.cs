/*
 * Holds each panel's identifier as a compile-time string constant, so code that opens or finds a
 * panel shares one spelling. Field names and values are independent: renaming a field keeps its
 * string, while editing a string changes it for every user.
 */
using LitJson;           //使用Json必须引用；
using UnityEngine;      //引擎类；

/// <summary>
/// As consts, the values are copied into callers at compile time, so separately built callers keep
/// an old string until they are rebuilt.
/// </summary>
public class UIName {
    public const string UIMode = "UI_Mode";
    public const string UIOption = "UI_Option";
    public const string UIActivities = "UI_Activities";
    public const string UILogoLoding = "UI_LogoLoding";
    public const string UIMapItemIndex = "UI_MapItemIndex";
    public const string UIMapItemIn = "UI_MapItemIn";
    public const string UIXiaoshuoIndex = "UI_XiaoshuoIndex";
    public const string UIMissonButton = "UI_MissonButton";
    /// <summary>
    /// The value omits "Drop", so it cannot be inferred from the field name.
    /// </summary>
    public const string UIDragDropRoot = "UI_DragRoot";
    public const string UICheckBuy = "UI_CheckBuy";
    public const string UISettlementButton = "UI_Settlement_Button";

    public const string UIInGame = "UI_InGame";
    public const string UISuccess = "UI_Success";
    public const string UIFail = "UI_Fail";
    public const string UIAttribute = "UI_Attribute";
    public const string UITimeOut = "UI_TimeOut";
    public const string UILucky = "UI_Lucky";
    public const string UILevelUpInGame = "UI_LevelUpInGame";
    public const string UICoinFly = "UI_CoinFly";
    public const string UIStarNum = "UI_StarNum";
    public const string UICombo = "UI_Combo";
    public const string UIAccounts = "UI_Accounts";
    public const string UIOpenBox = "UI_OpenBox";
    public const string UIEatFiftyCoin = "UI_EatFiftyCoin";

    public const string UIXiaoshuoText = "UI_XiaoshuoText";
   
    
    public const string UIBreakGlass = "UI_BreakGlass";
    public const string UIFightStar = "UI_Fight_Star";

    /// <summary>
    /// This field alone lacks the UI prefix, though its value keeps it.
    /// </summary>
    public const string LoadingScenes = "UI_Loading";
    public const string UILoadingInfo = "UI_LoadingInfo";

    public const string UIEndless = "UI_Endless";
    public const string UIMakeSure = "UI_MakeSure";
    public const string UITips = "UI_Tips";

    public const string UIVIP = "UI_VIP";
    public const string UIGift = "UI_Gift";
    /// <summary>
    /// The value ends in "SignIn", not the field's "Sign".
    /// </summary>
    public const string UISign = "UI_SignIn";

}
