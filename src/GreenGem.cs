/*
 * Credits a regular gem pickup and deactivates via base, then also credits a green-gem pickup.
 */
using UnityEngine;

public class GreenGem : Gem
{
	protected override void ConsumeGem(Player player, bool isAbsorbed)
	{
		base.ConsumeGem(player, isAbsorbed);
		player.LevelModel.PickupGreenGem();
	}
}
