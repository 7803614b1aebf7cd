/// <summary>
/// 实体类型（与actor_info表的类型列一致：角色1xx，宠物2xx，坐骑3xx）
/// </summary>
public enum ACTOR_TYPE
{
	/// <summary>
	/// Zero is the enum's default value, so an unset field reads as unknown.
	/// </summary>
	ACTOR_UNKOWN = 0,
	ACTOR_PLAYER = 1,
	ACTOR_PET = 2,
	ACTOR_HORSE = 3
}
