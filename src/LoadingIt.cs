using UnityEngine;
using System.Collections;

public class LoadingIt : MonoBehaviour {
    AsyncOperation async1;
    AsyncOperation async2;

    int displayProgress = 0;
    int toProgress = 0;

    public GameObject Root;
    public UIProgressBar pro;

    void Start() {
        StartCoroutine(loadScene());
        StartCoroutine(loadUIScene());
        Object.FindObjectOfType<UIClody>().GetComponent<UIClody>().Open();
    }

    IEnumerator loadUIScene()
    {
        async2 = Application.LoadLevelAdditiveAsync("UIInGame");
        yield return async2;    
    }

    IEnumerator loadScene() {
        async1 = Application.LoadLevelAdditiveAsync("MissionGame");
        async1.allowSceneActivation = false;
        while (async1.progress < 0.9f)
        {
            toProgress = (int)(async1.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                pro.value = displayProgress / 100.0f;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }

        toProgress = 100;
        while (displayProgress < toProgress)
        {
            displayProgress += 2;

            pro.value = displayProgress / 100.0f;

            if (displayProgress >= 87 && !async1.allowSceneActivation)
            {
                async1.allowSceneActivation = true;
                Time.timeScale = 0;
            }
            if (displayProgress == 98 || displayProgress == 99)
            {
                MonoSingleton<UIManager>.Instance.GetUI<LoadingScenes>("UI_Loading").m_Button_Enter.gameObject.SetActive(true);
                MonoSingleton<UIManager>.Instance.GetUI<LoadingScenes>("UI_Loading").Label_PointAnyWhere.gameObject.SetActive(true);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    public void EnterGame()
    {
        if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MAINMODE ||              MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            MissionManager.instance.inGame.StartGame();
        }
        Time.timeScale = 1;
        Destroy(Root);
    }
}
