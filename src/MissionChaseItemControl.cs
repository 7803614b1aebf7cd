/*
 * Mission control for a chase run. initial() switches on the player's chase component and its two
 * linked objects and switches off the skill component. GameControl then tracks time and distance
 * each frame and places the finish mark once the target distance is near.
 */
using UnityEngine;

public class MissionChaseItemControl : IMissionControl
{
    /// <summary>
    /// Starts false, so the finish mark cannot be placed until initial() has run.
    /// </summary>
    bool instantiated = false;
    public void initial()
    {
        MissionManager.instance.inGame.Player.GetComponent<PlayerChaseControl>().enabled = true;
        MissionManager.instance.inGame.Player.GetComponent<PlayerChaseControl>().computer1.SetActive(true);
        MissionManager.instance.inGame.Player.GetComponent<PlayerChaseControl>().computer2.SetActive(true);

        MissionManager.instance.inGame.Player.GetComponent<SkillControl>().enabled = false;

        instantiated = true;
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
            }

            // Fires once when 200 units or fewer remain: a target of 1000 with 820 covered leaves
            // 180, so the mark is placed 180 ahead of the player and the flag is cleared.
            if (mission.getMasterTraditionValue(MissionControlType.MISSION_CONTROL_DISTANCE) - mission.getCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE) <= 200.0f && instantiated )
            {
                instantiated = false;
                MissionManager.instance.showFinishMark(mission.getMasterTraditionValue(MissionControlType.MISSION_CONTROL_DISTANCE) - mission.getCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE));
            }
        }
    }
}
