/*
 * Casts rays ahead of the player to predict collisions, decide whether a jump or slide will clear
 * an obstacle, and find strikable targets. FixedUpdate keeps WillCollide current using two forward
 * rays, one at the bottom and one at the top of the CharacterController. It counts a near miss
 * when a predicted hit stops being predicted for 0.1 s without a strike in between. The
 * CanWalkOver, CanSlideOver and strikable queries share the jump-checker children of
 * _jumpCheckerContainer, gathered in OnInit. Each query offsets its rays to a given lane or to the
 * current lane.
 */
using Fennerel;
using Fennerel.InfiniteRunner;
using UnityEngine;

/// <summary>
/// 玩家：前方的障碍物
/// </summary>
public class PlayerForwardCheck : ElementViewComponent<Player>
{
    [SerializeField] private Transform _jumpCheckerContainer;
    /// <summary>
    /// Scales forward speed into extra look-ahead distance; FixedUpdate shows a worked value.
    /// </summary>
    [RangeAttribute(0.1f, 0.5f)][SerializeField] private float _nearMissFactor = 0.14f;

    private CharacterController _characterController;
    private Transform _willCollideTransform;
    private float _nearMissPassedTime;
    private PlayerMoveModel _moveModel;
    private Transform _transform;
    private Transform[] _jumpCheckers;
    private Vector3[] _nearMissCheckPositions;
    private bool _strikeForward;
    public bool WillCollide { get; private set; }
	private bool _obstacleOrStrikable;
    /// <summary>
    /// Casts from every jump checker along forward, ignoring trigger hits. The first solid hit
    /// returns false with hit set to it; if no checker meets a solid collider, it returns true with
    /// a default hit.
    /// </summary>
    public bool CanWalkOver(float distance, Vector3 checkOffset, ObjectLocation lane, out RaycastHit hit)
    {
        var offsetToCurrentLane = _moveModel.CurrentLowerPlatform.GetOffsetToCurrentLaneSegment(lane, _transform.position);
        for (int i = 0; i < _jumpCheckers.Length; i++)
        {
            Transform checker = _jumpCheckers[i];
            if (!Physics.Raycast(checker.position + offsetToCurrentLane + checkOffset, _transform.forward, out hit, distance))
            {
                continue;
            }
            if (!hit.collider.isTrigger)
            {
                return false;
            }
        }
        hit = new RaycastHit();
        return true;
    }

    public bool CanSlideOver(float distance, ObjectLocation lane, out RaycastHit hit)
    {
        var offsetToCurrentLane = _moveModel.CurrentLowerPlatform.GetOffsetToCurrentLaneSegment(lane, _transform.position);

        // Moves the ray down by the player's height above the lower platform, so it starts one
        // controller radius above the platform surface rather than above the player's feet.
        Vector3 positionOfPlayerLine = -Vector3.up * _moveModel.DistanceToLowerPlatform;
        Vector3 checkPosition =
            _transform.position
            + _characterController.radius * Vector3.up
            + positionOfPlayerLine //only when on trunk
            + offsetToCurrentLane; //player is not on central line

        if (!Physics.Raycast(checkPosition, _transform.forward, out hit, distance))
        {
            return true;
        }
        if (hit.collider.isTrigger)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Casts only against layer 9. The first checker whose hit carries a PlayerStrikable decides
	/// the result through AllowJumpAttack; checkers whose hit lacks one are passed over.
	/// </summary>
	public bool WillJumpHitStrikable(float distance, out PlayerStrikable playerStrikable)
	{
		var offsetToCurrentLane = _moveModel.GetCurrentLaneOffset(_transform.position);
		for (int i = 0; i < _jumpCheckers.Length; i++)
		{
			Transform checker = _jumpCheckers[i];
			RaycastHit hit;
			if (Physics.Raycast(checker.position + offsetToCurrentLane, _transform.forward, out hit, distance, Layers.onlyIncluding(9)))
			{
				playerStrikable = hit.transform.GetComponent<PlayerStrikable>();
				if (playerStrikable != null)
				{
					return playerStrikable.AllowJumpAttack;
				}
			}
		}
		playerStrikable = null;
		return false;
	}

	public bool WillSlideHitStrikable(float distance, out PlayerStrikable playerStrikable)
	{
		var offsetToCurrentLane = _moveModel.GetCurrentLaneOffset(_transform.position);
		Vector3 positionOfPlayerLine = -Vector3.up * _moveModel.DistanceToLowerPlatform;
		Vector3 checkPosition =
			_transform.position
			+ _characterController.radius * Vector3.up
			+ positionOfPlayerLine //only when on trunk
			+ offsetToCurrentLane; //player is not on central line
		RaycastHit hit;
		if (Physics.Raycast(checkPosition, _transform.forward, out hit, distance, Layers.onlyIncluding(9)))
		{
			playerStrikable = hit.transform.GetComponent<PlayerStrikable>();
			if (playerStrikable != null)
			{
				return playerStrikable.AllowSlideAttack;
			}
		}
		playerStrikable = null;
		return false;
	}

    protected override void OnInit()
    {
        _transform = transform;
        _characterController = GetComponent<CharacterController>();
        InitCheckers();
        _nearMissCheckPositions = new Vector3[2];
    }

    private void Awake()
    {
        _moveModel = Context.MoveModel;
    }

    private void OnEnable()
    {
        _willCollideTransform = null;
        _nearMissPassedTime = 0f;
    }

    private void FixedUpdate()
    {
        // While striking, skips prediction and marks _strikeForward, so the obstacle being struck
        // is not later counted as a near miss.
        if (_moveModel.IsStriking)
        {
            _strikeForward = true;
            return;
        }
        RaycastHit hit;
        // Look-ahead = radius + speed × _nearMissFactor, e.g. 0.5 + 20 × 0.14 = 3.3 units.
        if (WillCollideObstacle(_characterController.radius + _moveModel.CurrentForwardSpeed * _nearMissFactor, out hit))
        {
            _willCollideTransform = hit.collider.transform;
            _nearMissPassedTime = 0f;
            WillCollide = true;

			// A normal whose dot with up is below 0.7 means a surface steeper than about 45.6°.
			// Only such steep faces qualify for a near miss; floor-like surfaces do not.
			_obstacleOrStrikable = Vector3.Dot(hit.normal, Vector3.up) < 0.7f;
				
        }
        else
        {
            if (_willCollideTransform != null)
            {
                _nearMissPassedTime += Time.fixedDeltaTime;
                // After 0.1 s with nothing ahead, the earlier prediction counts as passed. A near
                // miss is scored unless a strike happened or the surface was floor-like; in those
                // cases _strikeForward is cleared instead.
                if (_nearMissPassedTime >= 0.1f)
                {
                    _willCollideTransform = null;
                    if (!_strikeForward && _obstacleOrStrikable)
                    {
                        Context.LevelModel.PlusNearMiss();
                    }
                    else
                    {
                        _strikeForward = false;
                    }
                }
            }
            // With no ray hit, WillCollide falls back to the controller's last move flags, so
            // bumps and head hits still count.
            WillCollide = _moveModel.CollisionFlags.IsBumping() || _moveModel.CollisionFlags.IsHittingHead();
        }
    }

    private void InitCheckers()
    {
        if (_jumpCheckerContainer != null)
        {
            _jumpCheckers = new Transform[_jumpCheckerContainer.childCount];
            for (int i = 0; i < _jumpCheckers.Length; i++)
            {
                _jumpCheckers[i] = _jumpCheckerContainer.GetChild(i);
            }
        }
    }

    private bool WillCollideObstacle(float distance, out RaycastHit hit)
    {
        _nearMissCheckPositions[0] = _transform.position + _characterController.radius * Vector3.up;
        // The two ray origins are the centres of the capsule's bottom and top hemispheres.
        _nearMissCheckPositions[1] = _transform.position + (_characterController.height - _characterController.radius) * Vector3.up;
        for (int i = 0; i < _nearMissCheckPositions.Length; i++)
        {
            if (!Physics.Raycast(_nearMissCheckPositions[i], _transform.forward, out hit, distance))
            {
                continue;
            }
            // A trigger only blocks when it carries a FunctionalUnit marked IsHazardous; other
            // triggers are passed through.
            if (hit.collider.isTrigger)
            {
                FunctionalUnit unit = hit.transform.GetComponent<FunctionalUnit>();
                if (unit != null && unit.IsHazardous)
                    return true;
                continue;
            }
            return true;
        }
        hit = new RaycastHit();
        return false;
    }

    private void OnDrawGizmos()
    {
        // In the editor OnInit may not have run, so checkers are collected here for drawing. Ray
        // length uses forward speed only while playing, since _moveModel is set in Awake.
        if (_jumpCheckers == null || _jumpCheckers.Length == 0)
        {
            InitCheckers();
        }
        Gizmos.color = Color.red;
        if (_jumpCheckers != null)
            foreach (Transform checker in _jumpCheckers)
            {
                Gizmos.DrawLine(checker.transform.position, checker.transform.position + transform.forward * (Application.isPlaying ? _moveModel.CurrentForwardSpeed : 3));
            }
        Gizmos.color = Color.white;
    }
}
