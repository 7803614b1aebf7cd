/*
 * Calls TryKill on every player entering the trigger and ignores the result.
 */
using UnityEngine;

public class Spike : PlayerTriggerable {

    protected override void OnPlayerEnterTrigger (Player player) {
        player.TryKill();
    }
}
