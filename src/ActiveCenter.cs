/*
 * Toggles panels: SelfHidden deactivates this object, while OpenIntegration and ShowLuky activate
 * the assigned integration and lukyAdventure objects.
 */
using UnityEngine;

public class ActiveCenter : MonoBehaviour {

	public GameObject integration;
	
	public GameObject lukyAdventure;

	public void SelfHidden() {
		gameObject.SetActive(false);
	}

	public void OpenIntegration () {
		integration.SetActive(true);
	}

	public void ShowLuky()
	{
		lukyAdventure.SetActive(true);
	}

	public void NoneOpen () {
	}

}
