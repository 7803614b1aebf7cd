/*
 * Player trigger whose enter handler takes no action.
 */
using UnityEngine;

public class WaterExitTrigger : PlayerTriggerable
{
    protected override void OnPlayerEnterTrigger(Player player)
    {
    }
}
