/*
 * Applies gravity to the player and tracks whether it is grounded and which platform lies below.
 * Each unpaused physics step casts down from every floor checker and raises OnLandGround or
 * OnLeaveGround on the move model when the grounded state flips. While airborne it accumulates
 * vertical velocity, and it moves the CharacterController by that velocity. A second downward ray
 * updates CurrentLowerPlatform, and OnLowerPlatformChange tells the new platform the player
 * entered and turns the player at turn platforms.
 */
using Fennerel;
using Fennerel.InfiniteRunner;
using UnityEngine;


/// <summary>
/// 玩家重力
/// </summary>
public class PlayerGravity : ElementViewComponent<Player>
{
    [SerializeField] private float _gravity = 30f;
    [SerializeField] private Transform _floorCheckerContainer;

    private Transform[] _floorCheckers;
    private PlayerMoveModel _model;
    private Transform _transform;
    private CharacterController _controller;

    public float CalculateJumpVerticalSpeed(float height)
    {
        // From v² = 2gh: reaching 2 units with the default gravity 30 needs √120 ≈ 10.95 units/s.
        return Mathf.Sqrt(2 * height * _gravity);
    }

    private void Awake()
    {
        _model = Context.MoveModel;
        _transform = transform;
        _controller = GetComponent<CharacterController>();
        CreateSingleFloorCheckerIfNotAssigned();
        // Each child of the container is one floor checker; the container's own local height later
        // sets the ray length.
        _floorCheckers = new Transform[_floorCheckerContainer.childCount];
        for (int i = 0; i < _floorCheckers.Length; i++)
        {
            _floorCheckers[i] = _floorCheckerContainer.GetChild(i);
        }
    }

    private void OnEnable()
    {
        _model.OnLowerPlatformChange += OnLowerPlatformChange;
    }

    private void OnDisable()
    {
        _model.OnLowerPlatformChange -= OnLowerPlatformChange;
    }

    private void FixedUpdate()
    {
        if (!MissionManager.m_pause)
        {
            RaycastHit hit;
            bool grounded = IsGrounded(out hit);
            if (grounded != _model.Grounded)
            {
                _model.Grounded = grounded;
                if (_model.Grounded)
                {
                    // The landing speed is passed before it is zeroed, so listeners receive the
                    // impact velocity.
                    _model.OnLandGround(_model.Velocity.y);
                    _model.Velocity.y = 0;
                }
                else
                {
                    _model.OnLeaveGround(_model.Velocity.y);
                }
            }
            if (_model.Grounded)
            {
                // hit is valid here because IsGrounded returned true with it filled.
                _model.LastGroundHeight = hit.point.y;
            }
            // Adds the step time while grounded and resets to 0 as soon as the player is airborne.
            _model.GroundedDuration = _model.Grounded ? _model.GroundedDuration += Time.fixedDeltaTime : 0;

            Platform lowerPlatform;
            if (Physics.Raycast(_transform.position + Vector3.up * 0.5f, Vector3.down, out hit, 50))
            {
                // Searches parents for a Platform only when the hit object has a parent. Misses
                // and non-platform hits keep the previous platform and distance.
                lowerPlatform = hit.transform.parent != null ? hit.transform.GetComponentInParent<Platform>() : null;
                if (lowerPlatform != null)
                {
                    _model.CurrentLowerPlatform = lowerPlatform;
                    _model.DistanceToLowerPlatform = transform.position.y - lowerPlatform.transform.position.y;
                }
            }
            if (!_model.Grounded)
            {
                _model.Velocity.y -= _gravity * Time.fixedDeltaTime;
            }
            // Skips the Move for near-zero vertical speed or gravity, so a grounded player whose
            // speed was zeroed is not moved vertically.
            if (Mathf.Abs(_model.Velocity.y) >= 0.00075f && Mathf.Abs(_gravity) > 0.00075f)
            {
                _controller.Move(Vector3.up * _model.Velocity.y * Time.fixedDeltaTime);
            }
        }
    }

    private void CreateSingleFloorCheckerIfNotAssigned()
    {
        if (!_floorCheckerContainer)
        {
            _floorCheckerContainer = new GameObject().transform;
            _floorCheckerContainer.name = "FloorChecks";
            _floorCheckerContainer.parent = transform;
            _floorCheckerContainer.position = transform.position;
            var floorChecker = new GameObject();
            floorChecker.name = "Checker1";
            floorChecker.transform.parent = _floorCheckerContainer;
            floorChecker.transform.position = transform.position;

            Debug.LogWarning("No 'floor check container' assigned to PlayerMove script, \r\n" +
                               "                so a single floorcheck has been created", _floorCheckerContainer);
        }
    }

    private bool IsGrounded(out RaycastHit hit)
    {
        float checkLength = _floorCheckerContainer.localPosition.y;
        for (int i = 0; i < _floorCheckers.Length; i++)
        {
            Transform checker = _floorCheckers[i];
            // Ray length is the container's local y plus 0.1, e.g. a container 0.5 above the pivot
            // gives 0.6-unit rays. The first non-trigger hit counts as ground.
            if (!Physics.Raycast(checker.position, Vector3.down, out hit, checkLength + 0.1f))
            {
                continue;
            }
            if (!hit.collider.isTrigger)
            {
                return true;
            }
        }
        hit = new RaycastHit();
        return false;
    }

    public bool RelivePositionY(out RaycastHit hit)
    {
        float checkLength = _floorCheckerContainer.localPosition.y;
        for (int i = 0; i < _floorCheckers.Length; i++)
        {
            Transform checker = _floorCheckers[i];
            // Same search as IsGrounded but 10 units longer, so it can find ground far below the
            // player.
            if (!Physics.Raycast(checker.position, Vector3.down, out hit, checkLength + 10f))
            {
                continue;
            }
            if (!hit.collider.isTrigger)
            {
                return true;
            }
        }
        hit = new RaycastHit();
        return false;
    }

    private void OnLowerPlatformChange(Platform currentLowerPlatform)
    {
        // Right turns are checked before left ones, so a platform flagged as both turns right.
        currentLowerPlatform.OnPlayerEnter();
        if (currentLowerPlatform.IsRightTurn)
        {
            _model.Turn(true);
        }
        else if (currentLowerPlatform.IsLeftTurn)
        {
            _model.Turn(false);
        }
    }
	public float getGravity() {
		return _gravity;
	}
	public void setGravity(float value) {
		_gravity = value;
	}
}
