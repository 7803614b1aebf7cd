/*
 * Runs the base gem pickup, then records a blue gem in the player's level model.
 */
using UnityEngine;

/// <summary>
/// Represent a gem in the level.
/// </summary>
public class BlueGem : Gem
{
	protected override void ConsumeGem(Player player, bool isAbsorbed)
	{
		base.ConsumeGem(player, isAbsorbed); 
		player.LevelModel.PickupBlueGem();
	}
}
