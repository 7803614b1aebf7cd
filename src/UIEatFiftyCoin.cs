/*
 * A UIScene subclass that adds nothing to the base Start behaviour.
 */
using UnityEngine;

public class UIEatFiftyCoin : UIScene {

    protected override void Start()
    {
        base.Start();
    }
}
