/*
 * Pickup that switches a living player into weapon mode, then hides itself.
 */
using UnityEngine;

public class Weapon : PlayerTriggerable {

	protected override void OnPlayerEnterTrigger(Player player)
	{
        if (!player.IsDead)
        {
            player.LevelModel.StartWeaponMode();
            gameObject.SetActive(false);
        }
		
	}
}
