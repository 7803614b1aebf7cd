/*
 * On contact, disables the player's run input and switches to the landscape state; the exit
 * trigger restores both.
 */
using UnityEngine;

public class LandscapeModeEnterTrigger : PlayerTriggerable
{
	protected override void OnPlayerEnterTrigger(Player player)
	{
		player.Views.GetView<PlayerRun>().InputEnabled = false;
		player.StateMachine.changeState<PlayerLandscapeState>();
	}
}
