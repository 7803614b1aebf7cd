/*
 * Puts the player into the swimming state on entering the trigger.
 */
using UnityEngine;

public class Water : PlayerTriggerable
{
    protected override void OnPlayerEnterTrigger(Player player)
    {
        player.StateMachine.changeState<PlayerSwimState>();
    }

}
