/*
 * Holds the player's movement state and lane, and announces changes through public actions. The
 * setters for move state, lower platform and force-forward raise their actions only when the value
 * actually changes, and the move-state setter also notifies AudioManager. MoveLeft and MoveRight
 * step one lane at a time between Left, Center and Right, while ChangeLane jumps directly. Reset
 * restores speed, velocity, lane, state and the strike flags to a start-of-run baseline.
 */
using UnityEngine;

public class PlayerMoveModel
{
    public enum State
    {
        /// <summary>
        /// Values run from -1 through 5, then jump to 9 for FlyWithIteam and continue from 10 to
        /// 19, so 6 to 8 name no state.
        /// </summary>
        Unknow = -1,        //没有状态
        Idle,
        Run,                //在跑酷地图
        Jump,               //跳跃
        Slide,              //滑铲
        Dead,               //死亡
        Fly,                //飞行/滑翔救猪
        FlyWithIteam = 9,   //飞行带道具
        AttackBoss,         //攻击boss
        FingerSlideAttack,  //地图击打
        BigJump,            //大跳
        RunOnTheWall,       //跑酷上墙
        Shooting,           //RUSH状态贪吃蛇
        Landslide,          //在滑梯滑行
        SlopeLaneSlide,     //在跑道滑行
        GoToWall,           //获得大跳道具时从跑道转到墙上
        GoToLane,
        Glide,              //滑行/飞到有车的跳板时获得滑翔伞
    }

    public System.Action OnDead = delegate { };

    public System.Action OnRespawnToNextPlatform = delegate { };

    public System.Action<bool> OnForceForward = delegate { };

    public System.Action<ObjectLocation, bool, bool> OnLaneChange = delegate { };

    public System.Action<bool> OnTurn = delegate { };

    public System.Action<State> OnMoveStateChange = delegate { };

    public System.Action<float> OnLandGround = delegate { };

    public System.Action<float> OnLeaveGround = delegate { };

    public System.Action<Platform> OnLowerPlatformChange = delegate { };
    /// <summary>
    /// 点击屏幕开始斩击敌人
    /// </summary>
    public System.Action OnStartStrike = delegate { };

    /// <summary>
    /// 点击屏幕结束斩击敌人
    /// </summary>
    public System.Action OnStopStrike = delegate { };

    /// <summary>
    /// 跑步进入墙上
    /// </summary>
    public System.Action OnRunLanToWall = delegate { };
    /// <summary>
    /// 从墙上跑到车道
    /// </summary>
    public System.Action OnRunWallToLane = delegate { };

    /// <summary>
    /// A public field rather than a property, so callers can set single components in place, as
    /// StopStrike does with Velocity.y.
    /// </summary>
    public Vector3 Velocity;

    private Platform _currentLowerPlatform;
    private State _currentMoveState;
    private bool _isForceForward;


    public PlayerMoveModel()
    {
        Reset();
    }

    public State MoveState
    {
        get
        {
            return _currentMoveState;
        }

        set
        {
            if (_currentMoveState != value)
            {
                _currentMoveState = value;
                // AudioManager is told before subscribers of OnMoveStateChange.
                AudioManager.instance.OnMoveStateChange(value);
                OnMoveStateChange(value);
            }
        }
    }

    public float CurrentForwardSpeed { get; set; }

    /// <summary>
    /// 在地面上
    /// </summary>
    public bool Grounded { get; set; }

    public CollisionFlags CollisionFlags { get; set; }

    /// <summary>
    /// 在地面上的时间,单位秒
    /// </summary>
    public float GroundedDuration { get; set; }

    /// <summary>
    /// 落在地面上
    /// </summary>
    public float LastGroundHeight { get; set; }

    /// <summary>
    /// 距离 lower 平台的距离
    /// </summary>
    public float DistanceToLowerPlatform { get; set; }
    /// <summary>
    /// 当前所处在的平台
    /// </summary>
    public Platform CurrentLowerPlatform
    {
        get { return _currentLowerPlatform; }
        set
        {
            if (_currentLowerPlatform != value)
            {
                _currentLowerPlatform = value;
                // Only assignments through this setter raise the action; Reset clears the field
                // directly and so raises nothing.
                OnLowerPlatformChange(value);
            }
        }
    }

    public ObjectLocation TargetLane { get; set; }

    public bool IsForceForward
    {
        get { return _isForceForward; }
        set
        {
            if (_isForceForward != value)
            {
                _isForceForward = value;
                OnForceForward(value);
            }
        }
    }

    /// <summary>
    /// 点击屏幕时 true
    /// </summary>
    public bool IsStriking { get; private set; }

    public bool IsHittingBoss { get; set; }

    /// <summary>
    /// 滑铲状态
    /// </summary>
    public bool IsSliding 
    {
        // True only in State.Slide; other sliding states such as Landslide or SlopeLaneSlide do
        // not count.
        get { return MoveState == State.Slide; }
    }

    public void Respawn()
    {
        OnRespawnToNextPlatform();
    }

    public void ChangeLane(ObjectLocation lane, bool knockback)
    {
        TargetLane = lane;
        // Jumps straight to any lane, always passes false as the second argument and makes no
        // AudioManager call, unlike MoveLeft and MoveRight.
        OnLaneChange(TargetLane,false, knockback);
    }

    public void SetToCenterLane()
    {
        if (TargetLane == ObjectLocation.Center) return;

        // Moves one step toward Center with knockback false; from Center nothing happens.
        if (TargetLane == ObjectLocation.Left) MoveRight(false);
        else if (TargetLane == ObjectLocation.Right) MoveLeft(false);
    }

    public void SetCenterToLeftLane()
    {
        if (TargetLane == ObjectLocation.Center) MoveLeft(false);
    }

    public void Reset()
    {
        CurrentForwardSpeed = 0f;
        Velocity = Vector3.zero;
        TargetLane = ObjectLocation.Center;
        // In the constructor the field already holds Idle, its default value 0, so this raises
        // nothing and AudioManager is not touched; on later resets from another state, both are
        // notified.
        MoveState = State.Idle;
        IsStriking = false;
        IsHittingBoss = false;
        _currentLowerPlatform = null;
    }

    public Vector3 GetCurrentLaneOffset(Vector3 playerPosition)
    {
        if (CurrentLowerPlatform == null)
            return Vector3.zero;
        // Returns zero when no lower platform is set, so callers get no lateral correction until
        // one is assigned.
        return CurrentLowerPlatform.GetOffsetToCurrentLaneSegment(TargetLane, playerPosition);
    }



    public void Turn(bool turnRight)
    {
        OnTurn(turnRight);
    }

    public bool MoveLeft(bool knockback)
    {
        if (TargetLane == ObjectLocation.Left)
            return false;
        // Right steps to Center and Center steps to Left; from Left the method returns false and
        // raises nothing.
        TargetLane = TargetLane == ObjectLocation.Right ? ObjectLocation.Center : ObjectLocation.Left;
        OnLaneChange(TargetLane, false, knockback);
        AudioManager.instance.OnLaneChange(TargetLane, false, knockback);
        return true;
    }

    public bool MoveRight(bool knockback)
    {
        if (TargetLane == ObjectLocation.Right)
            return false;
        TargetLane = (TargetLane == ObjectLocation.Center ? ObjectLocation.Right : ObjectLocation.Center);
        // The second argument is true for rightward moves and false for leftward ones.
        OnLaneChange(TargetLane, true, knockback);
        AudioManager.instance.OnLaneChange(TargetLane, true, knockback);
        return true;
    }

    public void StartStrike()
    {
        IsStriking = true;
        OnStartStrike();
    }

    public void StopStrike()
    {
        IsStriking = false;
        // Vertical velocity is zeroed before OnStopStrike, so listeners see the cleared value.
        Velocity.y = 0;
        OnStopStrike();
    }
}
