/*
 * Turns the player right or left, per _turnRight, each time they enter the trigger.
 */
using UnityEngine;

public class TurnTrigger : PlayerTriggerable {

    [SerializeField]
    bool _turnRight;

    protected override void OnPlayerEnterTrigger (Player player) {
        player.MoveModel.Turn(_turnRight);
    }
}
