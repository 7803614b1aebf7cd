/// <summary>
/// 按钮点击音效
/// </summary>
public enum BUTTON_CLICK_SOUND
{
	NORMAL,
	UPGRADEANDBUY,
	RELIVE,
	CHANGE_PAGE,
	MISSION_CHOOSE,
	LUCKY
}
