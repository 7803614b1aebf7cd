/// <summary>
/// Actor kinds are fixed at 0 to 3, and there is no count entry.
/// </summary>
public enum NoviceActorType
{
	/// <summary>
	/// 未知对象
	/// </summary>
	Unknow=0,
	/// <summary>
	/// 玩家
	/// </summary>
	Player=1,
	/// <summary>
	/// 马
	/// </summary>
	horse=2,
	/// <summary>
	/// 宠物
	/// </summary>
	pet=3
}
