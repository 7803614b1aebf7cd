/*
 * Freezes play for three seconds after the timeout screen closes: Wait hides UI_Timeout, stops the
 * player animator, then resumes the animator, reactivates Go, clears the pause and
 * timeout-coroutine flags, shows the timeout button again and restores music; StopIE cancels a
 * pending run.
 */
using UnityEngine;
using System.Collections;

public class UIStarNum : UIScene
{
    #region 初始化
    public UIStarNum()
        : base()
    {

    }
    protected override void Start()
    {
        base.Start();
    }
    #endregion

    private IEnumerator waitRoutine;

    public void Wait()
    {
        // Keeps the enumerator so StopIE can stop this exact run rather than a new one.
        waitRoutine = WaitThreeTime();
        StartCoroutine(waitRoutine);
    }

    private IEnumerator WaitThreeTime()
    {
        MonoSingleton<UIManager>.Instance.SetVisible("UI_TimeOut", false);
        MissionManager.instance.inGame.Player.Views.GetView<PlayerAnim>()._anim.enabled = false;
        yield return new WaitForSeconds(3.0f);
        MissionManager.instance.inGame.Player.Views.GetView<PlayerAnim>()._anim.enabled = true;
        Go.instance.gameObject.SetActive(true);
        MissionManager.m_pause = false;
        MonoSingleton<UIManager>.Instance.isInTimeOutCoroutine = false;
        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").SetButtonTimeOutVisible(true);
        // Passes the saved last music state to CloseMusic, and restarts in-game BGM only when that
        // state is true.
        AudioManager.instance.CloseMusic(AudioManager.instance.getLastMusicState());
        if (AudioManager.instance.getLastMusicState())
        {
            AudioManager.instance.PlayBGMIngame();
        }
    }

    public void StopIE()
    {
        if (waitRoutine != null)
        {
            StopCoroutine(waitRoutine);
        }
    }
}
