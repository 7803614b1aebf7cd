/*
 * A scene script that adds nothing to UIScene; Start only runs the base setup.
 */
using UnityEngine;

public class UILogoLoding : UIScene
{

    protected override void Start()
    {
        base.Start();
    }
}
