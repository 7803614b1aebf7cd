/// <summary>
/// Player stat identifiers numbered from 0; PLAYER_INFO_SIZE is 18, the count of the entries before
/// it.
/// </summary>
public enum CURRENT_PLAYER_INFO 
{
	COINS	=	0,
	GEMS,
	VIP_LEVEL,
	MAGNET_COUNT,
	DOUBLE_COIN_COUNT,
	SHIELD_COUNT,

	ACCOUNT_LEVEL,
	ID,
	HP,
	SCORE_SCALE,
	COIN_SCALE,

	MAGNET_TIME,
	SHIELD_TIME,
	DOUBLE_COIN_TIME,
	RELIVE_COUNT,
	INVINCIBLE_TIME,
	FLY_TIME,
	DASH_METER,

	PLAYER_INFO_SIZE,
}
