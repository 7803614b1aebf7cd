/// <summary>
/// 图鉴中实体的状态：未拥有（购买）、可升级、满级
/// </summary>
public static class ActorState
{
	/// <summary>
	/// ActorManager.MakeActor picks this when the account does not own the actor.
	/// </summary>
	public const int BUY = 0;
	public const int UPGREAD = 1;
	public const int MAX = 2;
}
