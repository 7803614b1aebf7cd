/*
 * After the base consumption, also records a red gem pickup on the player's level model.
 */
using UnityEngine;

public class RedGem : Gem {

    protected override void ConsumeGem(Player player, bool isAbsorbed) {
        base.ConsumeGem(player, isAbsorbed);
        player.LevelModel.PickupRedGem();
    }
}
