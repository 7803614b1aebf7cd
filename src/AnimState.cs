/// <summary>
/// States of an enemy that the player shoots at (ShotByPlayerEnemy); NONE until it starts moving.
/// </summary>
public enum AnimState
{
	NONE,
	Move,
	Up,
	Ready,
	Attack,
	BeShot,
	Down,
	Escape1,
	Escape2,
}
