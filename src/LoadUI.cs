using UnityEngine;
using System.Collections;

public class LoadUI : MonoBehaviour {

    AsyncOperation async2;

    IEnumerator loadUIScene()
    {
        async2 = Application.LoadLevelAdditiveAsync("UIInGame");
        yield return async2;
    }

	// Use this for initialization
	void Awake () {
        StartCoroutine(loadUIScene());
	}
}
