/*
 * Base for objects that are told of a player bump and its hit normal; by default the bump is
 * ignored.
 */
using UnityEngine;

public class PlayerCollidable : MonoBehaviour
{
    public virtual void OnPlayerBump(Player player, Vector3 hitNormal)
    {
    }
}
