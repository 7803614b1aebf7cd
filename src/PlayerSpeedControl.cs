/*
 * Sets the player's forward speed each frame unless a skill has taken control of it. While
 * speed_change_f is false, Update writes the current mission's speed, or lastSpeed when PlayerRun
 * reports speedUp. While it is true, whichever caller set it (Acceleration, the shooting state,
 * SkillControl) owns CurrentForwardSpeed until the flag is cleared. GetSpeed and BoostSpeed keep a
 * separate distance-based speed ladder from GameConfig for the infinite and card modes.
 */
using Fennerel;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerSpeedControl : ElementViewComponent<Player>
{
    /// <summary>
    /// Index into both DifficultySegments and Player_SpeedShifts, advanced only by BoostSpeed and
    /// set back to 0 by Reset.
    /// </summary>
    private int _currentSegmentIndex;
    private float _nextDistanceToBoostSpeed;
    private float _currentSpeed;
    private PlayerMoveModel _moveModel;
    private bool speed_change_f;
    //speed_change_f = false ;正常速度控制
    //speed_change_f = true  技能加速
    private float lastSpeed = 25;
    
    public void Reset()
    {
        _currentSegmentIndex = 0;
        // Starts at segment 0 and reads index 0 of both GameConfig lists, so neither may be empty.
        _currentSpeed = GameConfig.Player_SpeedShifts[0];
        _nextDistanceToBoostSpeed = GameConfig.DifficultySegments[0];
    }

    void Awake()
    {
        _moveModel = Context.MoveModel;
          speed_change_f = false;
        Reset();
    }

    void Update()
    {
        if (!speed_change_f)
        {
            if(!Context.Views.GetView<PlayerRun>().speedUp)
            {
                _moveModel.CurrentForwardSpeed = MissionManager.instance.getCurrentMissionInfo().m_Speed;
            }
            else
            {
                // lastSpeed starts at 25 and is changed through setLastSpeed.
                _moveModel.CurrentForwardSpeed = lastSpeed;
            }

        }

    }

    float GetSpeed(float distance)
    {
        if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_INFINITE || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            // Only one segment is advanced per call, so a distance that passes two thresholds at
            // once catches up over consecutive calls.
            if (distance > _nextDistanceToBoostSpeed)
            {
                BoostSpeed();
            }
       }
        return _currentSpeed;
    }

    public void Acceleration(float speed = 0) {
        // Setting the flag stops Update from overwriting the given speed for two seconds.
        speed_change_f = true;
        _moveModel.CurrentForwardSpeed = speed;
        StartCoroutine(PlayerAccelerationEnd());
    }

    IEnumerator PlayerAccelerationEnd() {
       // Clears the flag after two seconds even if another caller set it in the meantime.
       yield return new WaitForSeconds(2);
       speed_change_f = false;
    }

    public void setSpeedChange(bool value) {
        speed_change_f = value ;
    }
    public bool getSpeedChange() {
        return speed_change_f ;
    }

    void BoostSpeed()
    {
        _currentSegmentIndex++;

        if (_currentSegmentIndex < GameConfig.DifficultySegments.Count)
        {
            _nextDistanceToBoostSpeed = GameConfig.DifficultySegments[_currentSegmentIndex];
        }
        else
        {
            // We reach the last segment, so don't update until the player dies and this 
            // class is reset
            _nextDistanceToBoostSpeed = float.PositiveInfinity;
        }

        if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_INFINITE || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            // The new index can reach DifficultySegments.Count, so Player_SpeedShifts needs one
            // more entry than DifficultySegments. For example, with 3 segments the third boost
            // reads index 3.
            _currentSpeed = GameConfig.Player_SpeedShifts[_currentSegmentIndex];
        }else{
            _currentSpeed = MissionManager.instance.getCurrentMissionInfo().m_Speed;
        }

    }

    /// <summary>
    /// Used by Update while PlayerRun.speedUp is true.
    /// </summary>
    public void setLastSpeed(float speed) {
        lastSpeed = speed ;
    }
}
