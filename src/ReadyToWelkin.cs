/*
 * Every time the player enters this trigger, the player's state machine switches to
 * PlayerReadyToWelkinState.
 */
using UnityEngine;

public class ReadyToWelkin : PlayerTriggerable {
 

    protected override void OnPlayerEnterTrigger(Player player) {
        player.StateMachine.changeState<PlayerReadyToWelkinState>(); 
    }
}
