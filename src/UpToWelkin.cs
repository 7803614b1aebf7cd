/*
 * Puts the player into the flying state on entering the trigger.
 */
using UnityEngine;

public class UpToWelkin : PlayerTriggerable
{
    protected override void OnPlayerEnterTrigger(Player player)
    {

        player.StateMachine.changeState<PlayerFlyState>();
    }
}
