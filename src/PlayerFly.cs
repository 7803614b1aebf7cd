/*
 * Drives the player while flying. Holding the screen raises vertical speed. Each physics step
 * turns the player toward the platform direction, steers it back to the centre lane, moves it
 * forward and keeps its height within a band above the take-off point. OnEnable records the
 * take-off height from the current lower platform and subscribes to the hold-screen events that
 * set _tapAndHoldScreen. OnDisable unsubscribes and hides _upToWelkin.
 */
using Fennerel;
using Fennerel.InfiniteRunner;
using UnityEngine;

/// <summary>
/// 玩家飞行
/// </summary>
public class PlayerFly : ElementViewComponent<Player>
{
    [SerializeField] private float _minFlyHeight;
    [SerializeField] private float _speedIncreaseOnTap = 10f;
    [SerializeField] private float _maxVerticalSpeed = 10f;
    [SerializeField] private float _maxFlyHeight = 20f;
    [SerializeField] private GameObject _upToWelkin;

    private Transform _transform;
    private CharacterController _characterController;
    private PlayerMoveModel _moveModel;
    private PlayerLevelModel _levelModel;
    private PlayerInput _playerInput;
    private bool _tapAndHoldScreen;
    private float _takeOffHeight;

    private void Awake()
    {
        // The collider is disabled and the rigidbody made kinematic, so physics does not push the
        // body; all movement goes through CharacterController.Move.
        if (collider)
        {
            collider.enabled = false;
        }

        if (rigidbody)
        {
            rigidbody.isKinematic = true;
        }

        _transform = transform;
        _characterController = GetComponent<CharacterController>();
        _characterController.enabled = true;
        _moveModel = Context.MoveModel;
        _levelModel = Context.LevelModel;
        _playerInput = GetView<PlayerInput>();
    }

    private void OnEnable()
    {
        _tapAndHoldScreen = false;
        _upToWelkin.SetActive(true);
        _takeOffHeight = _moveModel.CurrentLowerPlatform.OuterPoint.position.y;
        _playerInput.OnTapAndHoldScreen += OnTapAndHoldScreen;
        _playerInput.OnTapAndHoldScreenCompleted += OnTapAndHoldScreenCompleted;
    }

    private void OnDisable()
    {
        _upToWelkin.SetActive(false);
        _playerInput.OnTapAndHoldScreen -= OnTapAndHoldScreen;
        _playerInput.OnTapAndHoldScreenCompleted -= OnTapAndHoldScreenCompleted;
    }

    private void OnTapAndHoldScreen()
    {
        _tapAndHoldScreen = true;
    }

    private void OnTapAndHoldScreenCompleted()
    {
        _tapAndHoldScreen = false;
    }

    private void FixedUpdate()
    {
        if (!MissionManager.m_pause)//全局暂停
        {
            if (_tapAndHoldScreen)
            {
                // With the default 10 and a fixed step of 0.02 s, each step adds 0.2, so vertical
                // speed climbs from 0 to the cap of 10 in 50 steps. The clamp also keeps it from
                // going below 0.
                _moveModel.Velocity.y += _speedIncreaseOnTap * Time.fixedDeltaTime;
                _moveModel.Velocity.y = Mathf.Clamp(_moveModel.Velocity.y, 0, _maxVerticalSpeed);
            }
            // The Slerp factor is fixedDeltaTime × 50, e.g. 1 at a 0.02 s step, which turns fully
            // to the platform direction in a single step.
            _transform.rotation = Quaternion.Slerp(_transform.rotation, Quaternion.LookRotation(_moveModel.CurrentLowerPlatform.CurrentDirection), Time.fixedDeltaTime * 50);
            Vector3 forwardVelocity = _transform.forward * _moveModel.CurrentForwardSpeed;
            _moveModel.SetToCenterLane();
            Vector3 positionOffset = _moveModel.GetCurrentLaneOffset(_transform.position);
            // Adds a 6 units/s pull toward the centre lane only when the player is more than 0.1
            // units off it (squared length 0.01).
            if (positionOffset.sqrMagnitude > 0.01f)
            {
                forwardVelocity += positionOffset.normalized * 6;
            }
            _moveModel.Velocity = new Vector3(forwardVelocity.x, _moveModel.Velocity.y, forwardVelocity.z);
            _moveModel.CollisionFlags = _characterController.Move(forwardVelocity * Time.fixedDeltaTime);
            // Height is clamped between take-off + _minFlyHeight and take-off + _maxFlyHeight. For
            // example, a platform at y 5 with min 0 and the default max 20 gives 5 to 25.
            _transform.SetPositionY(Mathf.Clamp(_transform.position.y, _takeOffHeight + _minFlyHeight, _takeOffHeight + _maxFlyHeight));
            _levelModel.Distance += _moveModel.CurrentForwardSpeed * Time.fixedDeltaTime;
            _moveModel.CurrentLowerPlatform.OnPlayerMoveForward(_transform.position);
        }
    }
}
