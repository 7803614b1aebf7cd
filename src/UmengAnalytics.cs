/*
 * Reads game settings from Umeng online parameters. Each getter first asks the service to refresh
 * its online config and then parses one key, falling back to 0 or null when the value is missing
 * or malformed in the cases it catches. Gift lists use '@' between a header and the data, '|'
 * between entries and ',' inside an entry. GetMode combines the Pay SDK flag, a channel id taken
 * from the current Android activity, a per-channel online switch and the local hour into the mode
 * flag that the gift screens use to choose their layouts.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// 友盟统计分析
/// </summary>
public class UmengAnalytics : MonoSingleton<UmengAnalytics>
{
    // 通关奖励
  ObscuredFloat jackpotMoney = 976500f;

    string NewGift = "";

	/// <summary>
	/// The ObscuredFloat converts back to a plain float on return.
	/// </summary>
	public float GetJackpotMoney()
	{
		return jackpotMoney;
	}


    /// <summary>
    /// 获取在线通关红利
    /// </summary>
    /// <returns></returns>
    public float GetOnlineJackpotMoney()
    {
        Umeng.Analytics.UpdateOnlineConfig();
        string Money = Umeng.Analytics.GetConfigParamForKey("Jackpot");
        if (Money != null)
        {
            try
            {
                // The value is parsed as an int, so a fractional value such as "1000.5" fails and
                // gives 0; a valid integer is widened to float.
                return int.Parse(Money);
            }
            catch
            {
                return 0;
            }
        }
        return 0;
    }
	
	/// <summary>
	/// 获得商城英雄数量匹配
	/// </summary>
	/// <returns></returns>
	public string GetOnlineStoreCount()
	{
	    Umeng.Analytics.UpdateOnlineConfig();
        string StoreCount = Umeng.Analytics.GetConfigParamForKey("StoreItemCount");

        try
        {
			// Expects "StoreItem@N" and returns N as text. A null value, or a StoreItem header
			// without '@', throws inside the try and gives null.
			string[] tmpOnlineKey = StoreCount.Split (new char[]{'@'});
			if(tmpOnlineKey[0] == "StoreItem"){
	            return  tmpOnlineKey[1];
			}
        }
        catch
        {
            return null;
        }
        return null;
	}
	
	
	public int GetOnlineTimeGiftTime()
	{
	    Umeng.Analytics.UpdateOnlineConfig();
        string installTime = Umeng.Analytics.GetConfigParamForKey("TimeGiftTime");

        try
        {
            // A missing key gives null, which int.Parse rejects, so the method returns 0.
            return int.Parse(installTime);
        }
        catch
        {
            return 0;
        }
		
	}
	
	public string[] GetOnlineGiftByUmeng(GiftBagID giftBagID,string OnlineKey)
	{
        Umeng.Analytics.UpdateOnlineConfig();
        string itemGiftInGame = Umeng.Analytics.GetConfigParamForKey(OnlineKey);

        // A missing key becomes an empty string, which splits into one element, so the method
        // returns null.
        if (itemGiftInGame == null)
            itemGiftInGame = "";

        string[] itemItemList = new string[] { "" };

        itemItemList = itemGiftInGame.Split(new char[] { '@' });
        

        string[] itemGiftin = null;
        if (itemItemList.Length > 1)
        {
            // For example, "7@301,5|302,2" with giftBagID cast to 7 returns {"301,5","302,2"}, and
            // any other id returns null. This parse is outside a try, so a non-numeric header
            // throws to the caller.
            if (int.Parse(itemItemList[0]) == (int)giftBagID)
            {
                itemGiftin = itemItemList[1].Split(new char[] { '|' });

            }
        }

        return itemGiftin;
   
	}


	/// <summary>
	/// 获得在线关卡开启的道具礼包数量
	/// </summary>
	/// <returns></returns>
	public int GetOnlineGiftByUmeng()
	{
		
		Umeng.Analytics.UpdateOnlineConfig();
        string itemGiftInGame = Umeng.Analytics.GetConfigParamForKey("ItemInGame");

        if (itemGiftInGame != null)
        {
            string[] itemItemList = itemGiftInGame.Split(new char[] { '@' });
            if (itemItemList != null)
            {
				if(itemItemList.Length >1)
				{
                    // Expects "ItemBagInGame@N". An empty or different header gives 0, while a
                    // non-numeric N throws because it is not caught.
                    if (itemItemList[0] == "")
                        return 0;

                    if (itemItemList[0] == "ItemBagInGame")
                    {
                        return int.Parse(itemItemList[1]);
                    }
                }
            }
        }
        return 0;
		
	}
	
	/// <summary>
	/// 获得在线关卡开启残页碎片
	/// </summary>
	/// <returns></returns>
	public int GetOnlineBookPieceCountByUmeng()
	{
		
		Umeng.Analytics.UpdateOnlineConfig();
        string Money = Umeng.Analytics.GetConfigParamForKey("BookPieceCount");
        if (Money != null)
        {
            try
            {
                return int.Parse(Money);
            }
            catch
            {
                return 0;
            }
        }
        return 0;
	}

	public void inital()
	{
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY","App Store");
		
	}

	/// <summary>
	/// 防止作弊不白天黑夜 true 表示 发布模式   false表示  开发模式
	/// </summary>
	/// <returns><c>true</c> if this instance get mode; otherwise, <c>false</c>.</returns>
	public bool GetMode()
	{
        Umeng.Analytics.UpdateOnlineConfig();


        // Without the Pay SDK the result is false and no Java call is made.
        if (Pay.instance != null && Pay.instance.sdk)
        {       
            
            AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity");

            // The channel id comes from a method on the current Android activity; channel 1000 and
            // any unlisted id give false.
            switch (jobj.Call<int>("getFennerelChannelId"))
            {
                
                case 1000:
                    return false;

                case 1001:  // 360渠道

                    string Is360Night = Umeng.Analytics.GetConfigParamForKey("Is360Night");

                    // Channels 1001 to 1004 each have their own online switch. When it is "1", the
                    // hours 0–7 and 21–23 give true; at 20:45 the Hour is 20, neither test passes,
                    // and the result is false.
                    if(Is360Night == "1")
                     {
                        if (System.DateTime.Now.Hour < 8) // 8.点以前
                        {
                            return true;
                        }

                        if (System.DateTime.Now.Hour > 20) // 20.点后
                        {
                            return true;
                        }
                    }
                    break;

                case 1002:  // 百度渠道

                    string IsBaiDuNight = Umeng.Analytics.GetConfigParamForKey("IsBaiDuNight");

                    if(IsBaiDuNight == "1")
                     {
                        if (System.DateTime.Now.Hour < 8) // 8.点以前
                        {
                            return true;
                        }

                        if (System.DateTime.Now.Hour > 20) // 20.点后
                        {
                            return true;
                        }
                     }
                    break;

                case 1003:  // 小米渠道

                    string IsXiaoMi = Umeng.Analytics.GetConfigParamForKey("IsXiaoMi");
                    
                    if(IsXiaoMi == "1")
                     {
                        if (System.DateTime.Now.Hour < 8) // 8.点以前
                        {
                            return true;
                        }
                        
                        if (System.DateTime.Now.Hour > 20) // 20.点后
                        {
                            return true;
                        }
                    }
                    break;
                case 1004:  // UC渠道

                    string IsUC = Umeng.Analytics.GetConfigParamForKey("IsUC");

                    if (IsUC == "1")
                    {
                        if (System.DateTime.Now.Hour < 8) // 8.点以前
                        {
                            return true;
                        }

                        if (System.DateTime.Now.Hour > 20) // 20.点后
                        {
                            return true;
                        }
                    }
                    break;
        
                
            }
            
            
        }
		return false;
	}
}
