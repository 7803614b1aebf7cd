/*
 * Per-frame control for the endless mode. Each live call adds frame time and copies the player's
 * distance into the mission, and a voice line plays every 30 seconds. Mission speed rises by 0.5
 * per 1000 distance up to 50, and a pending respawn distance is applied once.
 */
using UnityEngine;

public class InfinityControl : IMissionControl
{
    float lastSpeedUpDistance;
	private float _time;

	public void initial()
	{
        lastSpeedUpDistance = 0;
		// Starting at -25 makes the first voice line come after 5 seconds of play, then every 30
		// seconds after that.
		_time = -25f;
	}

	public void GameControl()
	{
        Mission mission = MissionManager.instance.getCurrentMissionInfo();

        if( mission != null )
        {
            if( MissionManager.instance.inGame.Player.StateMachine.IsInState<PlayerDeadState>() == false )
            {
                mission.setCurrentValue( MissionControlType.MISSION_CONTROL_TIME,
                    mission.getCurrentValue( MissionControlType.MISSION_CONTROL_TIME ) + Time.deltaTime );
				mission.setCurrentValue(MissionControlType.MISSION_CONTROL_DISTANCE, MissionManager.instance.inGame.Player.LevelModel.Distance);
				if (mission.getCurrentValue(MissionControlType.MISSION_CONTROL_TIME) - _time >= 30f)
				{
					_time += 30f;
					AudioManager.instance.InGamePlayerSay(Account.instance.getCurrentPlayerId());
				}
            }

            // For example, a distance of 2300 with lastSpeedUpDistance at 1000 gives 1300, so
            // speed rises by 0.5 and the mark moves to 2000. At most one step is taken per call.
            if( mission.getCurrentValue( MissionControlType.MISSION_CONTROL_DISTANCE ) - lastSpeedUpDistance >= 1000 && mission.m_Speed < 50f)
            {
                mission.m_Speed += 0.5f;
                lastSpeedUpDistance += 1000;
            }

			if (MissionManager.instance.inGame.Player.respawn_yes_or_no_f) {
				MissionManager.instance.inGame.Player.respawn_yes_or_no_f = false;
				// A negative respawn distance is made positive before it is added to the player's
				// distance.
				if(MissionManager.instance.inGame.Player.m_respawn_distance < 0)
				{
					MissionManager.instance.inGame.Player.m_respawn_distance = MissionManager.instance.inGame.Player.m_respawn_distance * -1;
				}
				mission.setCurrentValue (MissionControlType.MISSION_CONTROL_DISTANCE, MissionManager.instance.inGame.Player.LevelModel.Distance + MissionManager.instance.inGame.Player.m_respawn_distance);
			}

        }
	}

}
