/*
 * On entering the revive state, enables the camera tagged MCamera, shows the UI_Attribute panel
 * and calls Show on the scene's ArrPlayer to spawn its model.
 */
using UnityEngine;
using Prime31.StateKit;

/// <summary>
/// 游戏复活
/// </summary>
public class InGameSaveMeState : SKState<InGame> {

	public override void begin()
	{
        GameObject.FindGameObjectWithTag ("MCamera").GetComponent<Camera> ().enabled = true;
        MonoSingleton<UIManager>.Instance.SetVisible ("UI_Attribute", true);
        GameObject.FindObjectOfType<ArrPlayer>().Show();
        MonoSingleton<UIManager>.Instance.GetUI<UIAttribute> ("UI_Attribute").Show ();
    }
}
