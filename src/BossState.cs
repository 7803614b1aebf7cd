/// <summary>
/// States of the boss (BossMoveCtrl); NONE until the boss is shown.
/// </summary>
public enum BossState
{
	NONE,
	Show,
	Run,
	Attack,
	HeavyAttack,
	QTE,
	Death,
}
