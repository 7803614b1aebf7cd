/*
 * When the attached scene widget is clicked, records the actor manager's playerId as the current
 * player in both the account and the UI manager, then loads the mission-choice scene
 * asynchronously.
 */
using UnityEngine;
using System.Collections;

public class ButtonStartPet : MonoBehaviour {

    AsyncOperation async;

	void Start () {
	    gameObject.GetComponent<UISceneWidget>().OnMouseClick = ButtonEnter;
	}

    void ButtonEnter(UISceneWidget eventObj)
    {
        Account.instance.setCurrentPlayer(MonoSingleton<ActorManager>.Instance.playerId);
        MonoSingleton<UIManager>.Instance.setCurrentActorId(MonoSingleton<ActorManager>.Instance.playerId);
        StartCoroutine(EnterMissionGame());
    }

    IEnumerator EnterMissionGame()
    {
        //Loading 界面
        async = Application.LoadLevelAdditiveAsync("TempLoading");

        // async is reassigned, so only the UIMissonChoose load is awaited; activation is held back
        // until progress reaches 0.9, the point at which Unity stops a load whose activation is
        // not allowed.
        async = Application.LoadLevelAsync("UIMissonChoose");

        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
    }

}
