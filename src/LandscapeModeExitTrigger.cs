/*
 * On contact, restores run input and the run state, but only if the player is in the landscape
 * state, so other contacts do nothing.
 */
using UnityEngine;

public class LandscapeModeExitTrigger : PlayerTriggerable
{
	protected override void OnPlayerEnterTrigger(Player player)
	{
		if (player.StateMachine.IsInState<PlayerLandscapeState>())
		{
			player.Views.GetView<PlayerRun>().InputEnabled = true;
			player.StateMachine.changeState<PlayerRunState>();
		}
	}
}
