/*
 * Default mission control for distance runs. Each frame while the player is alive, it adds the
 * frame time to TIME, copies the level distance into DISTANCE and plays a voice line every 30
 * seconds. It adds respawn offsets to the level distance and places the finish mark once within
 * 100 units of the target. Within 50 units it stops the flying skill for one particular mount.
 */
using UnityEngine;

public class MissionDistanceControl : IMissionControl
{
    public bool instantiated = true;
    /// <summary>
    /// Ensures the end-of-run skill stop happens at most once per run.
    /// </summary>
    bool isTrigger = false;
    float _time = 0.0f;
    public void initial()
    {
        Mission mission = MissionManager.instance.getCurrentMissionInfo();
        if (mission != null)
        {
            instantiated = true;
            isTrigger = false;
        }
        // Starting at -25 makes the first voice line play at 5 seconds of TIME (5 - (-25) = 30),
        // then at 35, 65 and so on, because each play moves this mark forward by 30.
        _time = -25.0f;
    }

    public void GameControl()
    {
        Mission mission = MissionManager.instance.getCurrentMissionInfo();

        if (mission != null)
        {
            if (!MissionManager.instance.inGame.Player.StateMachine.IsInState<PlayerDeadState>())
            {
                mission.setCurrentValue(MissionControlType.MISSION_CONTROL_TIME, mission.getCurrentValue(MissionControlType.MISSION_CONTROL_TIME) + Time.deltaTime);

                float currentDistance = MissionManager.instance.inGame.Player.LevelModel.Distance;
                mission.setCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE, currentDistance);
                if(mission.getCurrentValue(MissionControlType.MISSION_CONTROL_TIME) - _time >= 30.0f)
                {
                    _time = _time + 30.0f;
                    AudioManager.instance.InGamePlayerSay(Account.instance.getCurrentPlayerId());
                }
            }

            if( MissionManager.instance.inGame.Player.respawn_yes_or_no_f )
            {
                MissionManager.instance.inGame.Player.respawn_yes_or_no_f = false;
                if( MissionManager.instance.inGame.Player.m_respawn_distance < 0.0f )
                {
                    MissionManager.instance.inGame.Player.m_respawn_distance *= -1.0f;
                }
                // Unlike the boss control, this adds the offset to the level model's distance, so
                // the next alive frame copies the new value into DISTANCE.
                MissionManager.instance.inGame.Player.LevelModel.Distance += MissionManager.instance.inGame.Player.m_respawn_distance;
            }
            if (mission.getMasterTraditionValue(MissionControlType.MISSION_CONTROL_DISTANCE) - mission.getCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE) <= 100.0f && instantiated)
            {
                instantiated = false;
                MissionManager.instance.showFinishMark(mission.getMasterTraditionValue(MissionControlType.MISSION_CONTROL_DISTANCE) - mission.getCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE));
            }

            // Compares the current mount's name with a fixed string. For that mount, the fly
            // button is hidden and the running skill is stopped once.
            if (mission.getMasterTraditionValue(MissionControlType.MISSION_CONTROL_DISTANCE) - mission.getCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE) <= 50.0f && !isTrigger
                && Account.instance.getCurentHorse() != null && Account.instance.getCurentHorse().getName() == "飞行器")
            {
                UIManager.Instance.GetUI<UIInGame>("UI_InGame").skillFlyButton.gameObject.SetActive(false);
				MissionManager.instance.inGame.Player.GetComponent<SkillControl>().StopSkill();
                isTrigger = true;
            }
        }
    }
}
