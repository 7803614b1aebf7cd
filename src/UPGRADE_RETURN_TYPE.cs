/// <summary>
/// Upgrade outcomes: negative values mean coins or gems are lacking, 0 means max level and 1 means
/// success.
/// </summary>
public enum UPGRADE_RETURN_TYPE
{
	UPGRADE_NEED_COINS		= -2,
	UPGRADE_NEED_GEMS		= -1,
	UPGRADE_MAX_LEVEL 		= 0,
	UPGRADE_SUCCESS			= 1,
}
