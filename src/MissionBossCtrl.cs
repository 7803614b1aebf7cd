/*
 * Per-frame mission control for boss runs. While the player is alive it adds the frame time to
 * TIME and copies the level distance into DISTANCE. After a respawn it sets DISTANCE ahead of the
 * level distance by the respawn offset.
 */
using UnityEngine;

public class MissionBossCtrl : IMissionControl
{
    public bool instantiated = true;
    /// <summary>
    /// Sets the flag again only when a current mission exists; the field already starts true.
    /// </summary>
    public void initial()
    {
        Mission mission = MissionManager.instance.getCurrentMissionInfo();
        if (mission != null)
        {
            instantiated = true;
        }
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

            // Clears the respawn flag so the offset is applied once per respawn. The offset is
            // made positive and added to the level distance in the mission's DISTANCE value only;
            // the level model itself is left unchanged.
            if( MissionManager.instance.inGame.Player.respawn_yes_or_no_f )
            {
                MissionManager.instance.inGame.Player.respawn_yes_or_no_f = false;
                if( MissionManager.instance.inGame.Player.m_respawn_distance < 0.0f )
                {
                    MissionManager.instance.inGame.Player.m_respawn_distance *= -1.0f;
                }
                mission.setCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE, MissionManager.instance.inGame.Player.LevelModel.Distance + MissionManager.instance.inGame.Player.m_respawn_distance);
            }
        }
    }

}
