/*
 * Moves and turns a follow camera behind the player once per physics step, whenever a player is
 * assigned. FixedUpdate first advances a look-at point and a view direction from the player's
 * transform. It then eases the camera toward the point that lies a set distance back along that
 * direction, and eases its rotation to face the look-at point. The public mode setters only change
 * target parameters such as distance, height, yaw, pitch and offsets. The matching current values
 * move toward those targets over time, so a mode switch eases in, while Reset snaps every current
 * value at once.
 */
using Prime31.ZestKit;
using UnityEngine;

public class CameraFollowPlayer : ElementViewComponent<PlayerCamera>
{
    /// <summary>
    /// Records which preset was last applied through setMode.
    /// </summary>
    protected CAMERA_MODE m_mode;

	/// <summary>
	/// Tweens a shake of the camera's rotation over 0.5 seconds, using _cameraShakeEulers as the
	/// shake amount.
	/// </summary>
	public void Shake()
	{
		Go.to(_transform, 0.5f, new GoTweenConfig().shake(_cameraShakeEulers, GoShakeType.Eulers));
	}

	/// <summary>
	/// Snaps instead of easing: the look-at values are computed without interpolation, then the
	/// camera is placed and turned directly. Mode parameters keep their current values; only m_mode
	/// changes, to NORMAL.
	/// </summary>
	public void Reset()
	{
		UpdateLookAtPositionAndDirection(false);
		_transform.position = GetTargetPosition();
		_transform.rotation = GetTargetRotation();

		this.setMode(CAMERA_MODE.NORMAL);
	}

	public void SetTarget(Transform target)
	{
		_playerTransform = target;
	}

	public void SetToNormalMode()
	{
		_distanceToTarget = 7;
		_normalWatchHeight = 4;
		_rightDistance = 0;
		_watchBackDistance = 0;
		_yawAngle = 0;
		// With yaw 0 and pitch 22.5 at distance 7, the camera sits about 7·sin 22.5° ≈ 2.68 above
		// and 7·cos 22.5° ≈ 6.47 behind the look-at point, which is itself 4 above the player.
		_pitchAngle = 22.5f;
        _bendCameraWhenSlide	 = false ;

        this.setMode(CAMERA_MODE.NORMAL);
	}

    public void SetTransitionMode()
    { 
		_distanceToTarget = 2.5f;
		_normalWatchHeight = 1.5f;
		_rightDistance = 0;
		_watchBackDistance = 0;
		_yawAngle = 0;
		_pitchAngle = 22.5f;
        _bendCameraWhenSlide	 = false ;

        this.setMode(CAMERA_MODE.TRANSITION);
    }

	public void SetOnTopPlatformMode()
	{
		_distanceToTarget = 7.5f;
		_normalWatchHeight = 5f;
		_rightDistance = 0f;
		_watchBackDistance = 0f;
		_yawAngle = 0f;
		_pitchAngle = 22.5f;
		_bendCameraWhenSlide = false;

		this.setMode(CAMERA_MODE.TOPPLATFORM);
	}
	/// <summary>
	/// Unlike the other presets, this one leaves _bendCameraWhenSlide unchanged.
	/// </summary>
	public void SetFlyWithIteamMode()
	{
		_distanceToTarget = 6f;
		_normalWatchHeight = 3.8f;
		_watchBackDistance = 0f;
		_rightDistance = 0f;
		_yawAngle = 0f;
		_pitchAngle = 25f;

		this.setMode(CAMERA_MODE.FLY_BY_ITEM);
	}
	public void SetSprintModle()
	{
		_distanceToTarget = 5f;
		_normalWatchHeight = 5f;
		_rightDistance = 0f;
		_watchBackDistance = 0f;
		_yawAngle = 0f;
		_pitchAngle = 30f;
		_bendCameraWhenSlide = false;

		this.setMode(CAMERA_MODE.SPRINT);
	}
	protected void setMode(CAMERA_MODE mode)
	{
		m_mode = mode;
	}

    [SerializeField]
    private Player _player;

    [Range(0, 30)]
    [SerializeField]
    private float _distanceToTarget = 5;

    /// <summary>
    /// How far the look-at point is kept behind the player along the player's forward axis; a
    /// negative value places it ahead.
    /// </summary>
    [SerializeField]
    private float _watchBackDistance;

    [Range(0, 5)]
    [SerializeField]
    private float _normalWatchHeight = 2.5f;

    [Range(-30, 90)]
    [SerializeField]
    private float _pitchAngle;

    [Range(-180, 180)]
    [SerializeField]
    private float _yawAngle;

    /// <summary>
    /// The damping factors are multiplied by fixedDeltaTime and used as Lerp fractions, which are
    /// clamped to 1. With a 0.02 s step, 50 × 0.02 = 1, so the camera reaches its target in a
    /// single step.
    /// </summary>
    [SerializeField]
    private float _followDampingForward = 50;

    [SerializeField]
    private float _followDampingRight = 25;

    [SerializeField]
    private float _followDampingVertical = 50;

    [SerializeField]
    private bool _bendCameraWhenSlide;

    /// <summary>
    /// Height used instead of _normalWatchHeight while the player slides, but only when
    /// _bendCameraWhenSlide is set.
    /// </summary>
    [SerializeField]
    private float _bendWatchHeight = 0.5f;

    [SerializeField]
    private Vector3 _cameraShakeEulers;

    protected float _rightDistance;

    private Transform _playerTransform;

    private Transform _transform;

    /// <summary>
    /// Each current value eases toward its matching target field on the lerp path and is copied
    /// from that field on a reset.
    /// </summary>
    private float _currentWatchHeight;

    protected float _currentRightDistance;

    private float _currentWatchBackDistance;

    private float _currentYawAngle;

    private float _currentPitchAngle;

    private float _currentDistanceToTarget;

    private Vector3 _currentLookAtDirection;

    private Vector3 _currentLookAtPosition;

    /// <summary>
    /// When set, adds 5 to the look-at height during jumps and slides.
    /// </summary>
    private bool onTopPlatform;

   
    protected override void OnInit()
    {
        _transform = transform;
        // The camera starts out following the assigned player's transform; SetTarget can later
        // point it at another transform.
        _playerTransform = _player.transform;
    }

	private void FixedUpdate()
	{
		if (_player)
		{
			// The order matters here, because position and rotation are both derived from the
			// look-at values updated just before them.
			UpdateLookAtPositionAndDirection(true);
			SmoothFollow();
            SmoothLookAt();
		}
	}

	/// <summary>
	/// With watch-back at -1, the look-at point sits 1 unit ahead of the player. The negative pitch
	/// lifts the view direction, so the camera ends up about 4·sin 12° ≈ 0.83 below the look-at
	/// point, swung 55° about the player's up axis.
	/// </summary>
	public void SetShotModle()
	{
		_distanceToTarget = 4;
		_normalWatchHeight = 3.1f;
		_rightDistance = 0;
		_watchBackDistance = -1f;
		_yawAngle = -55f;
		_pitchAngle = -12;
		_bendCameraWhenSlide = false;
		this.setMode(CAMERA_MODE.SHOT);
	}

    private void SmoothLookAt()
    {
        var targetRotation = GetTargetRotation();
        // Each step covers a fraction of 20 × fixedDeltaTime of the remaining turn; with a 0.02 s
        // step that is 0.4 of the remaining angle.
        _transform.rotation = Quaternion.Slerp(_transform.rotation, targetRotation, Time.fixedDeltaTime * 20f);
    }

    private void SmoothFollow()
    {
        var targetPosition = GetTargetPosition();
        var position = _transform.position;

        position = Vector3.Lerp(_transform.position, targetPosition, _followDampingForward * Time.fixedDeltaTime);
        // The y component is replaced by its own Lerp, so _followDampingVertical controls height
        // independently of the other axes.
        position.y = Mathf.Lerp(_transform.position.y, targetPosition.y, _followDampingVertical * Time.fixedDeltaTime);

        _transform.position = position;
    }

    private Quaternion GetTargetRotation()
    {
        // Builds a rotation that points the camera from its current position at the look-at point.
        return Quaternion.LookRotation(_currentLookAtPosition - transform.position);
    }

    private Vector3 GetTargetPosition()
    {
        // The goal position is the look-at point moved back along the view direction by the
        // current distance.
        return _currentLookAtPosition - _currentLookAtDirection * _currentDistanceToTarget;
    }

    private void UpdateLookAtPositionAndDirection(bool lerp = false)
    {
        // Compute next frame values
        // Compute each field independently for more flexibility over smoothing and easing.
        var frameWatchHeight = _bendCameraWhenSlide && _player.MoveModel.IsSliding ? _bendWatchHeight : _normalWatchHeight;

        if (lerp)
        {
            _currentWatchBackDistance = Mathf.Lerp(_currentWatchBackDistance, _watchBackDistance, Time.fixedDeltaTime * 10f);
            // Horizontal offset from the current look-at point to the player. Zeroing y means only
            // ground-plane movement is split into forward and right parts.
            var remainingDistance = _playerTransform.position - _currentLookAtPosition;
            remainingDistance.y = 0;
            // The look-at point moves the full forward component at once, stopping
            // _currentWatchBackDistance short of the player along its forward axis.
            var translation = _playerTransform.forward * (Vector3.Dot(remainingDistance, _playerTransform.forward) - _currentWatchBackDistance);
            var rightTrans = _playerTransform.right * Vector3.Dot(remainingDistance, _playerTransform.right);
            _currentLookAtPosition += translation;
            // The sideways part is eased at fixedDeltaTime × _followDampingRight × 10, which
            // reaches 1 for a value of 25 at a 0.02 s step.
            _currentLookAtPosition = Vector3.Lerp(_currentLookAtPosition, _currentLookAtPosition + rightTrans, Time.fixedDeltaTime * _followDampingRight * 10f);
            _currentWatchHeight = Mathf.Lerp(_currentWatchHeight, frameWatchHeight, Time.fixedDeltaTime * 5f);
            _currentRightDistance = Mathf.Lerp(_currentRightDistance, _rightDistance, Time.fixedDeltaTime * 5f);
            float lookAtHeight =  _currentWatchHeight ;
            // Outside jumps and slides, the height follows the player's y. In a jump or slide it
            // starts from the watch height alone, then shifts by fixed amounts per underground and
            // in-cave count from PlayerRun.
            if (_player.MoveModel.MoveState != PlayerMoveModel.State.Jump && _player.MoveModel.MoveState != PlayerMoveModel.State.Slide)
            {
                lookAtHeight = _playerTransform.position.y + _currentWatchHeight;                
            }
            else
            {
                lookAtHeight = lookAtHeight + (-154.86f * _player.Views.GetView<PlayerRun>().GetUndergroundCount()) + (-24.288f * _player.Views.GetView<PlayerRun>().GetInCaveCount());
                if (onTopPlatform)
                {
						lookAtHeight = lookAtHeight + 5f;
                }
            }
            // In these states, or when a current horse exists, the height is set directly; in all
            // other cases it eases at 5 × fixedDeltaTime.
            if (_player.MoveModel.MoveState == PlayerMoveModel.State.BigJump
                || _player.MoveModel.MoveState == PlayerMoveModel.State.FlyWithIteam
                || _player.MoveModel.MoveState == PlayerMoveModel.State.Glide
                || _player.MoveModel.MoveState == PlayerMoveModel.State.Landslide
                || _player.MoveModel.MoveState == PlayerMoveModel.State.SlopeLaneSlide
                || Account.instance.getCurentHorse() != null
                ) 
            {
                _currentLookAtPosition.y = lookAtHeight;
            }
            else
            { 
				_currentLookAtPosition.y = Mathf.Lerp(_currentLookAtPosition.y, lookAtHeight, Time.fixedDeltaTime * 5f);
            }
            // The x coordinate is set outright from the player's x plus the right offset,
            // replacing the eased value on that axis.
            _currentLookAtPosition.x = _playerTransform.position.x + _currentRightDistance;
            _currentYawAngle = Mathf.Lerp(_currentYawAngle, _yawAngle, Time.fixedDeltaTime * 5f);
            _currentPitchAngle = Mathf.Lerp(_currentPitchAngle, _pitchAngle, Time.fixedDeltaTime * 5f);
            _currentDistanceToTarget = Mathf.Lerp(_currentDistanceToTarget, _distanceToTarget, Time.fixedDeltaTime * 10f);
        }
        else
        {
            // On the snap path, every current value equals its target and the look-at point is
            // placed straight from the player's position.
            _currentWatchHeight = frameWatchHeight;
            _currentRightDistance = _rightDistance;
            _currentWatchBackDistance = _watchBackDistance;
            _currentLookAtPosition = new Vector3(_playerTransform.position.x + _currentRightDistance, _playerTransform.position.y + _currentWatchHeight, _playerTransform.position.z)
            - _playerTransform.forward * _currentWatchBackDistance;
            _currentYawAngle = _yawAngle;
            _currentPitchAngle = _pitchAngle;
            _currentDistanceToTarget = _distanceToTarget;
        }

        // The view direction is the player's forward, pitched about its right axis and then yawed
        // about its up axis. The camera sits opposite this direction from the look-at point.
        _currentLookAtDirection = Quaternion.AngleAxis(_currentYawAngle, _playerTransform.up)
            * Quaternion.AngleAxis(_currentPitchAngle, _playerTransform.right)
            * _playerTransform.forward;
    }

	public void SetOnTopPlatfrom(bool value) {
		onTopPlatform = value;
	}

	public bool GetOnTopPlatfrom() {
		return onTopPlatform;
	}
}
