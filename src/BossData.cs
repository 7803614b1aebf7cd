/// <summary>
/// One boss of the BossData table, read by BossMoveCtrl for the current mission.
/// </summary>
public class BossData
{
	public int ID;
	public int HP;
	public int Attack;
	public int AttackCounts;
	public int AttackTimers;
	public int HeavyAttack;
	public int ChildeSpeed;
}
