/*
 * When struck, spawns _brokenBox with this box's position and rotation, then deactivates the
 * intact box.
 */
using UnityEngine;

public class SmashableBox : PlayerStrikable 
{
    [SerializeField]
    GameObject _brokenBox;

    protected override void DoStrikeByPlayer (Player player) {
        Instantiate(_brokenBox, transform.position, transform.rotation);
        gameObject.SetActive(false);
    }
}
