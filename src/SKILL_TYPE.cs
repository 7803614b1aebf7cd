/// <summary>
/// Values are set out of order: CLEAR_OBSTACLES follows ALCHEMY as 2302, and SPRINT follows
/// FLY_WITH_HORSE as 3103.
/// </summary>
public enum SKILL_TYPE
{
SKILL_UNKNOWN=0,

SKILL_ALCHEMY = 2301,			//一键炼金
SKILL_CLEAR_OBSTACLES,	//瞬间清除障碍
SKILL_RELIVE_SPRINT = 3101,		//复活冲刺

SKILL_PERIOD_SHIELD = 2303,		//冲刺循环护盾

SKILL_FLY_WITH_HORSE = 3102,		//骑马飞行
SKILL_SPRINT,			//队友虚空冲刺
}
