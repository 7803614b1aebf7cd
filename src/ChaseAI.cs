/*
 * Moves a chasing object forward with a CharacterController and steers it between lanes at x -4, 0
 * and 4. While the game runs and the player is alive, Update does the distance-based speed check,
 * forward move, lane pick and sideways move, in that order. SetPause, SetAccelertion and
 * SetForwardSpeed let other code hold or override it.
 */
using UnityEngine;

/// <summary>
/// 追逐者AI
/// </summary>
public class ChaseAI : MonoBehaviour
{
	private Player _player;
	private Transform _transform;
    /// <summary>
    /// Seconds until the next lane change; Start copies its starting value as the interval.
    /// </summary>
    [SerializeField]
	private float timer = 10f;
    /// <summary>
    /// Distance still to run before the next speed check; its starting value is reused as the
    /// interval.
    /// </summary>
    [SerializeField]
	private float _speedChangeDistance = 100f;
	
	private float _forwardSpeed;
	private bool _pause;
	private CharacterController _characterController;
	private float laneChangeInterval;
	private float speedChangeInterval;
	private bool isAcceleration = false;
	private bool changeLane = false;
	private float targetX;
    public CHASE_ITEM_MOVE_STATE MoveState;

    void Start ()
	{
		_player = MissionManager.instance.inGame.Player;
		_transform = transform;
		_characterController = GetComponent<CharacterController>();
		laneChangeInterval = timer;
		_forwardSpeed = MissionManager.instance.getCurrentMissionInfo().m_Speed;
		speedChangeInterval = _speedChangeDistance;
		MoveState = CHASE_ITEM_MOVE_STATE.RUN;
    }

	void Update ()
	{
        if (MissionManager.instance.inGame.gameStart && !MissionManager.m_pause&&!_player.StateMachine.IsInState<PlayerDeadState>())
        {
            //每跑过一段距离调整一次速度
            _speedChangeDistance -= _forwardSpeed * Time.deltaTime;
            // Counts down by distance run, not by time: at speed 30 the default 100 units take
            // about 3.3 s.
            if (_speedChangeDistance <= 0)
            {
                ForwardSpeedChange();
                _speedChangeDistance = speedChangeInterval;
            }
            //方法用于控制小怪物往前移动
            MoveForward();

            //方法为判断是否需要变道
            LaneChange();
            MoveLane();
        }
    }
	
	private void MoveLane()
	{
		if(changeLane){
			if(Mathf.Abs(_transform.position.x - targetX) < 0.0075f){
				changeLane = false;
			}else{
				Vector3 dir = new Vector3(targetX - _transform.position.x , 0,0);
				// The step is proportional to the remaining gap, so the object eases into the lane
				// and stops within 0.0075.
				_characterController.Move(dir * Time.deltaTime);
			}
		}
	}
	
	private void MoveForward()
	{
		if(_pause) { return; }
		var forward = _transform.forward;
		_characterController.Move(forward*_forwardSpeed*Time.deltaTime);
	}

	/**
	*计算距离玩家的距离
	*/	
	public float Distance(){
		// Signed gap along the player's forward axis; a negative value means behind the player.
		return Vector3.Dot(_transform.position - _player.transform.position,_player.transform.forward);
	}
	
	/**
	*速度变更
	*/
	private void ForwardSpeedChange(){
		// Farther behind means faster: 130 behind gives 50, 50 behind gives 40, within 25 either
		// way gives 30, and more than 25 ahead gives 25. It is skipped while accelerating, so an
		// override speed stays.
		if(isAcceleration){
			return;
		}
		if(Distance () < -125f){
			_forwardSpeed = 50f;
		}else if(Distance () < -75f){
			_forwardSpeed = 45f;
		}else if(Distance () < -25f){
			_forwardSpeed = 40f;
		}else if(Distance () <= 25f){
			_forwardSpeed = 30f;
		}else{
			_forwardSpeed = 25f;
		}
	}

	public void SetForwardSpeed(float value)
	{
		_forwardSpeed = value;
    }
	
	public float GetForwardSpeed()
	{
		return _forwardSpeed;
	}
	/**
	*计算路线
	*/
	private void LaneChange()
	{
		timer -= Time.deltaTime;
		if(timer <= 0 && !changeLane){
			changeLane = true;
			// About a third each: toggle between left and centre, toggle between right and centre,
			// or go from centre to a random side and from a side back to centre.
			var rand = Random.Range(0,100);
			if(rand < 33){
				if(targetX == -4f){
					targetX = 0f;
				}else{
					targetX = -4f;
				}
			}else if(rand < 66){
				if(targetX == 4f){
					targetX = 0f;
				}else{
					targetX = 4f;
				}
			}else{
				if(targetX == 0f){
					if(Random.Range(0,100) > 50){
						targetX = -4f;
					}else{
						targetX = 4f;
					}
				}else{
					targetX = 0f;
				}
			}
			timer = laneChangeInterval;
		}
    }
    #region 对外接口

    /**
    *暂停
    */
    public void SetPause(bool value)
    {
        _pause = value;
    }

    /**
     *加速
     */
    public void SetAccelertion(bool value)
    {
        isAcceleration = value;
    }

    #endregion
}
