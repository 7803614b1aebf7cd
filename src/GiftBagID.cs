/// <summary>
/// Gift bag identifiers start at 1, so GIFT_BAG_SIZE is 26 while only 25 bags come before it; NEW
/// and each star tier are followed by a DOUB_ twin.
/// </summary>
public enum GiftBagID
{
	BAG_1DAY = 1,
	BAG_2DAY,
	BAG_3DAY,
	BAG_4DAY,
	BAG_5DAY,
	BAG_6DAY,
	BAG_7DAY,
	
	BAG_VIP1,
	BAG_VIP2,
	BAG_VIP3,
	
	BAG_NEW,
	BAG_DOUB_NEW,
	
	BAG_3STAR,
	BAG_DOUB_3STAR,
	
	BAG_9STAR,
	BAG_DOUB_9STAR,
	
	BAG_18STAR,
	BAG_DOUB_18STAR,
	
	BAG_30STAR,
	BAG_DOUB_30STAR,
	
	BAG_45STAR,
	BAG_DOUB_45STAR,
	
	BAG_60STAR,
	BAG_DOUB_60STAR,
	
	BAG_TIME,
	
	GIFT_BAG_SIZE,
}
