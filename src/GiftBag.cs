/// <summary>
/// The time-limited gift bags. Their numbers are gift ids: 25 is GiftBagID.BAG_TIME, and 25 to 29
/// follow the order of GiftBagTimeIndex (role, pet, horse, patch, gems).
/// </summary>
public enum GiftBag
{
	BAG_25 = 25,
	BAG_26 = 26,
	BAG_27 = 27,
	BAG_28 = 28,
	BAG_29 = 29,
}
