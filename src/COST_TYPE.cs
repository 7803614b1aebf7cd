/// <summary>
/// 消耗类型（与升级表的消耗类型一致：1金币，2玉髓）
/// </summary>
public static class COST_TYPE
{
	public const int COST_COIN = 1;
	public const int COST_GEMS = 2;
}
