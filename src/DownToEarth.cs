/*
 * On contact, switches a flying player back to the run state; other states are left alone.
 */
using UnityEngine;

public class DownToEarth : PlayerTriggerable
{
	protected override void OnPlayerEnterTrigger(Player player)
	{
		if (player.StateMachine.IsInState<PlayerFlyState>())
		{
			player.StateMachine.changeState<PlayerRunState>();
		}
	}
}
