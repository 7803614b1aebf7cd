/*
 * Starts an additive, asynchronous load of the UIInGame scene as soon as this component wakes.
 */
using UnityEngine;
using System.Collections;

public class LoadUI : MonoBehaviour {

    AsyncOperation uiSceneLoad;

    IEnumerator loadUIScene()
    {
        uiSceneLoad = Application.LoadLevelAdditiveAsync("UIInGame");
        yield return uiSceneLoad;
    }

	// Use this for initialization
	void Awake () {
        StartCoroutine(loadUIScene());
	}
}
