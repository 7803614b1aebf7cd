/// <summary>
/// Movement state of a chaser (ChaseAI).
/// </summary>
public enum CHASE_ITEM_MOVE_STATE
{
	RUN,
}
