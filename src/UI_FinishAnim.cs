/*
 * Finds the "UI_FinishAnim" widget once in Awake and exposes it for other code.
 */
using UnityEngine;

public class UI_FinishAnim : UIScene {
    [HideInInspector]
    public UISceneWidget btn_finishAnim;
    protected override void Awake()
    {
        base.Awake();
        btn_finishAnim = GetWidget("UI_FinishAnim");
    }
}
