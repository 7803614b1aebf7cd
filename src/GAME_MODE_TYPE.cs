/// <summary>
/// Modes are fixed as infinite 0, mission 1, card 2.
/// </summary>
public enum GAME_MODE_TYPE  //游戏模式
{
	GAME_MODE_INFINITE = 0,
	GAME_MODE_MISSION = 1,
	GAME_MODE_CARDMODE = 2,
}
