/*
 * Plays the space animation's move clip when the player enters.
 */
using UnityEngine;

public class Mod_SpaceAnim : PlayerTriggerable {

    [SerializeField]
    Animation space;

    protected override void OnPlayerEnterTrigger(Player player)
    {
        space.Play("move");
    }
}
