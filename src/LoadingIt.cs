/*
 * Runs the loading screen. Start loads the MissionGame and UIInGame scenes additively and opens a
 * UIClody panel. loadScene moves a progress bar toward the real load progress one percent per
 * frame, then runs it to 100. Near the end it lets the mission scene activate, freezes time, and
 * shows the enter button on LoadingScenes. EnterGame, called from that button, starts the game in
 * two modes, restores time and destroys the loading root.
 */
using UnityEngine;
using System.Collections;

public class LoadingIt : MonoBehaviour {
    AsyncOperation missionSceneLoad;
    AsyncOperation uiSceneLoad;

    int displayProgress = 0;
    int toProgress = 0;

    public GameObject Root;
    public UIProgressBar pro;

    void Start() {
        StartCoroutine(loadScene());
        StartCoroutine(loadUIScene());
        Object.FindObjectOfType<UIClody>().Open();
    }

    IEnumerator loadUIScene()
    {
        uiSceneLoad = Application.LoadLevelAdditiveAsync("UIInGame");
        yield return uiSceneLoad;    
    }

    IEnumerator loadScene() {
        missionSceneLoad = Application.LoadLevelAdditiveAsync("MissionGame");
        // While activation is held back, the reported progress stops at 0.9, so the first loop
        // ends at that point.
        missionSceneLoad.allowSceneActivation = false;
        while (missionSceneLoad.progress < 0.9f)
        {
            toProgress = (int)(missionSceneLoad.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                pro.value = displayProgress / 100.0f;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }

        // displayProgress starts here at the last target reached, which is at most 89, and then
        // climbs in steps of 2.
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            displayProgress += 2;

            pro.value = displayProgress / 100.0f;

            // Past 87 the mission scene may activate. Time is frozen so play waits until EnterGame
            // sets the time scale back to 1.
            if (displayProgress >= 87 && !missionSceneLoad.allowSceneActivation)
            {
                missionSceneLoad.allowSceneActivation = true;
                Time.timeScale = 0;
            }
            // With steps of 2, the count reaches only one of 98 or 99, depending on the parity
            // where the first loop stopped. For example, 88 leads to 98 and 89 leads to 99, so
            // both values are tested.
            if (displayProgress == 98 || displayProgress == 99)
            {
                UIManager.Instance.GetUI<LoadingScenes>("UI_Loading").m_Button_Enter.gameObject.SetActive(true);
                UIManager.Instance.GetUI<LoadingScenes>("UI_Loading").Label_PointAnyWhere.gameObject.SetActive(true);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    public void EnterGame()
    {
        if (UIManager.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MAINMODE ||              UIManager.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            MissionManager.instance.inGame.StartGame();
        }
        Time.timeScale = 1;
        Destroy(Root);
    }
}
