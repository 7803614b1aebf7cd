/*
 * A mission control whose per-frame GameControl does nothing; initial only sets instantiated when
 * the manager reports a current mission, and that field already starts true.
 */
using UnityEngine;

/// <summary>
/// 基于时间基准点
/// </summary>
public class MissionTimeControl : IMissionControl
{

    public float countdownTime;


    //进度条
    private GameObject inGameUISlider;

    public bool instantiated = true;

    public MissionTimeControl() { }

    /// <summary>
    /// 初始化
    /// </summary>
    public void initial()
    {
        Mission mission = MissionManager.instance.getCurrentMissionInfo();
        if (mission != null)
        {
            instantiated = true;
        }

    }

    public void GameControl() { }
}
