/// <summary>
/// Mission goal kinds run from 0, unknown, to 12, card mode; MISSION_CONTROL_TYPE_SIZE is 13, and
/// the collect goals run from GOLD at 5 to MAPITEM at 10.
/// </summary>
public enum MissionControlType
{
    MISSION_CONTROL_UNKNOW = 0,
    MISSION_CONTROL_INFINITY,
    MISSION_CONTROL_BOSS,
    MISSION_CONTROL_DISTANCE,//移动距离
    MISSION_CONTROL_TIME,//游戏时间
    MISSION_CONTROL_GOLD, //收集指定数量的金币
    MISSION_CONTROL_BOX,//收集指定数量的宝箱
    MISSION_CONTROL_RED,//收集指定数量的红色宝石
    MISSION_CONTROL_GREEN,//收集指定数量的绿色宝石
    MISSION_CONTROL_BLUE,//收集指定数量的蓝色宝石
    MISSION_CONTROL_MAPITEM,//收集指定数量的地图碎片
    MISSION_CONTROL_KICKMOUSE,//善于灵敏的躲开老鼠
    MISSION_CONTROL_CARD,//卡片模式

    MISSION_CONTROL_TYPE_SIZE,
    MISSION_CONTROL_TIME_INFINITY,
    MISSION_CONTROL_NONE = MISSION_CONTROL_UNKNOW,
    MISSION_CONTROL_BOSS_TOUCH = MISSION_CONTROL_BOSS,
};
