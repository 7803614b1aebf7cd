/*
 * On player contact, hides this trigger and credits one combo pickup to the player's level model.
 */
using UnityEngine;

public class ComboTrigger : PlayerTriggerable
{
	protected override void OnPlayerEnterTrigger(Player player)
	{
		gameObject.SetActive(false);
		player.LevelModel.PickupCombo();
	}
}
