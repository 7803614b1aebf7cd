/*
 * Drives the runner's movement on each physics step. Swipe handlers only record a timestamp and a
 * direction. FixedUpdate turns each recorded swipe into a jump, slide or lane change, but only
 * while the swipe is still inside its epsilon window. It then eases forward speed toward a target,
 * adds a lane-centering correction and moves the CharacterController, which also advances the
 * level distance. Wall running is a separate branch that replaces normal movement while a wall
 * trigger and isOnTheWall are both set. OnEnable relies on the models cached in Awake, and its
 * subscriptions are mirrored in OnDisable.
 */
using System;
using System.Collections;
using UnityEngine;
using Fennerel;

public class PlayerRun : ElementViewComponent<Player>
{
    public bool speedUp;
	[SerializeField]
	private float _attackForwardSpeed = 60f;
	[SerializeField]
	private float _changeLaneSpeed = 10f;
	[SerializeField]
	private float _jumpHeight = 3f;
    /// <summary>
    /// Downward vertical velocity applied when a slide starts in the air, so the player drops
    /// quickly instead of falling under gravity alone.
    /// </summary>
    private float _slideDownVerticalSpeed = -50f;
	[SerializeField]
	private float _colliderAnimTime = 0.2f;
	[SerializeField]
	private float _slideDuration = 1f;
	/// <summary>
	/// Input buffer windows in seconds. A swipe is acted on only in steps where its trigger time
	/// plus this value is still later than Time.time. At a 0.02 s fixed step, 0.0333 covers one or
	/// two steps.
	/// </summary>
	[SerializeField]
	protected float _changeLanePressEpsilon = 0.033333335f;
	[SerializeField]
	protected float _jumpPressEpsilon = 0.033333335f;
	[SerializeField]
	protected float _slidePressEpsilon = 0.033333335f;

    //飛行

    private float m_fly_distance;//飛行距離。

    /// <summary>
    /// One-shot flag. When it is set, the next FlyWithItem call applies the flight setup once and
    /// then clears it.
    /// </summary>
    private bool fly_with_iteam_f;

    private float m_fly_height;

    /// <summary>
    /// Set when a jump swipe cancels a grounded slide. HandleJump then jumps even if CanJump fails,
    /// and Jump clears the flag.
    /// </summary>
    private bool slide_jump_f = false;

    /// <summary>
    /// Gates both CanJump and CanSlide. It is changed only through SetVerticalMove.
    /// </summary>
    private bool canVerticalMove = true;

    /// <summary>
    /// Point that FixedUpdate lerps the player toward while moving onto or off a wall, before
    /// start_run_wall is set.
    /// </summary>
    private Vector3 targetPosition;    

    /// <summary>
    /// Checked by CanJump, CanSlide and HandleChangeLane. The swipe handlers still record trigger
    /// times while it is false.
    /// </summary>
    public bool InputEnabled { get; set; }
	/// <summary>
	/// When false, HandleHorizontalMove pulls the player to the center lane and
	/// GetCurrentForwardSpeed adds 20. A swipe toward a wall clears it.
	/// </summary>
	public bool ChangeLaneEnabled { get; set; }

	/// <summary>
	/// Time.time of the last recorded swipe. Jump, StartSlide and HandleChangeLane zero their own
	/// value after acting, so one swipe is acted on at most once.
	/// </summary>
	private float _jumpTriggerTime;
	private float _slideTriggerTime;
	private float _changeLaneTriggerTime;
	private Transform _transform;
	private CharacterController _characterController;
	public PlayerMoveModel _moveModel;
	private PlayerLevelModel _levelModel;
	private PlayerInput _playerInput;
	private PlayerGravity _playerGravity;
	private PlayerAnim _playerAnim;
	private PlayerForwardCheck _playerForwardCheck;
	/// <summary>
	/// Forward speed actually applied each step. HandleHorizontalMove eases it toward
	/// GetCurrentForwardSpeed.
	/// </summary>
	private float _currentForwardSpeed;

	/// <summary>
	/// Paused tween that animates controller height to 0.6 and recenters the controller on each
	/// update. It is kept after completion so it can be rewound and reused.
	/// </summary>
	private GoTween _colliderHeightTween;
	/// <summary>
	/// Kept so that a new slide can cancel the previous stop timer.
	/// </summary>
	private Coroutine _stopSlideRoutine;
	/// <summary>
	/// While true, HandleHorizontalMove returns at once, so the player does not move forward or
	/// sideways.
	/// </summary>
	private bool _pauseAfterRespawn;

    [HideInInspector]
    public bool useMagnet = false;
    [HideInInspector]
    public bool useDoubleCoin = false;
    [HideInInspector]
    public bool useShield = false;
    [HideInInspector]
    public bool useBossSkill01 = false;
    [HideInInspector]
    public bool useBossSkill02 = false;
    [HideInInspector]
    public bool useBossSkill03 = false;

    /// <summary>
    /// Hands the current forward speed to PlayerSpeedControl, marks the speed as changed and sets
    /// forward speed to 25. OnLandGround clears that mark on landing from Jump. The trigger time
    /// and slide-jump flag are cleared so the swipe cannot fire again. A sliding player gets the
    /// full collider back before vertical velocity is set from PlayerGravity for _jumpHeight.
    /// </summary>
    public void Jump()
	{
        Context.Views.GetView<PlayerSpeedControl>().setLastSpeed(_moveModel.CurrentForwardSpeed);
        Context.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
        _moveModel.CurrentForwardSpeed = 25;
        slide_jump_f = false;

        _jumpTriggerTime = 0f;
		if (_moveModel.IsSliding)
			RevertCollider();

		_moveModel.MoveState = PlayerMoveModel.State.Jump;
		_moveModel.Velocity.y = _playerGravity.CalculateJumpVerticalSpeed(_jumpHeight);
    }

	/// <summary>
	/// Ignored while a slide or slide animation is already running. Otherwise it shrinks the
	/// collider, pushes the player down if airborne and restarts the timer that calls StopSlide
	/// after _slideDuration.
	/// </summary>
	public void StartSlide()
	{
		if (!_moveModel.IsSliding && !_playerAnim.IsPlayingSlideAnim)
		{
			Context.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
			_slideTriggerTime = 0;
			ShrinkCollider();
			if (!_moveModel.Grounded)
			{
				_moveModel.Velocity.y = _slideDownVerticalSpeed;
			}
			// On a landslide slope the state becomes SlopeLaneSlide rather than Slide. StopSlide
			// turns SlopeLaneSlide back into Landslide when IsSliding is false.
			if (_moveModel.MoveState == PlayerMoveModel.State.Landslide || _moveModel.MoveState == PlayerMoveModel.State.SlopeLaneSlide)
			{
				_moveModel.MoveState = PlayerMoveModel.State.SlopeLaneSlide;
			}
			else
			{
				_moveModel.MoveState = PlayerMoveModel.State.Slide;
			}
			// Cancelling the earlier timer stops it from ending this new slide early.
			if (_stopSlideRoutine != null)
				this.StopCoroutine(_stopSlideRoutine);
			_stopSlideRoutine = this.StartCoroutine(StopSlideInSeconds());
		}
    }
    /// <summary>
    /// Wall flags. The two triggers are set only through their setters. isOnTheWall is set by a
    /// sideways swipe while the matching trigger is set. start_run_wall is set once the player is
    /// within 0.6 of targetPosition. RunOnTheWallRest clears all four.
    /// </summary>
    private bool right_wall_trigger = false;
    private bool left_wall_trigger = false;
    private bool start_run_wall = false;
    private bool isOnTheWall = false;
    /// <summary>
    /// Multiplier for the wall-approach lerp. It is 10 from the center lane and 20 from the lane
    /// next to that wall; from any other lane it keeps its previous value.
    /// </summary>
    private float toWallSpeed = 0.0f;
    public void SetReverse(bool reverse) { isReverse = reverse; }
    /// <summary>
    /// When true, HandleChangeLane swaps left and right.
    /// </summary>
    private bool isReverse = false;
	/// <summary>
	/// Both branches restore the 1.8-tall collider. When sliding, the state returns to Run unless
	/// the state machine is in PlayerShotState. When not sliding, a SlopeLaneSlide state falls back
	/// to Landslide.
	/// </summary>
	private void StopSlide()
	{
        if (_moveModel.IsSliding)
        {
            RevertCollider();
            if (!Context.StateMachine.IsInState<PlayerShotState>())
                _moveModel.MoveState = PlayerMoveModel.State.Run;
        }
        else
        {
            RevertCollider();
            if (_moveModel.MoveState == PlayerMoveModel.State.SlopeLaneSlide)
            {
                _moveModel.MoveState = PlayerMoveModel.State.Landslide;
            }
        }
    }

    #region MonoBehaviour implements

    /// <summary>
    /// Turns off the plain collider and makes any rigidbody kinematic, so movement and collision go
    /// through the CharacterController. It then caches the models and sibling views that every
    /// other method uses.
    /// </summary>
    private void Awake()
	{
		if (collider != null)
		{
			collider.enabled = false;
		}

		if (rigidbody != null)
		{
			rigidbody.isKinematic = true;
		}

		_transform 				 = transform;
		_characterController 	 = GetComponent<CharacterController>();
		_characterController.enabled = true;
		_moveModel 				 = Context.MoveModel;
		_levelModel 			 = Context.LevelModel;

		_playerInput		= this.GetView<PlayerInput>();
		_playerGravity		= this.GetView<PlayerGravity>();
		_playerAnim 		= this.GetView<PlayerAnim>();
		_playerForwardCheck = this.GetView<PlayerForwardCheck>();
		// Tween from the current height to 0.6, recentering the controller on each update through
		// UpdateControllerCenter.
		_colliderHeightTween = Go.to(_characterController, _colliderAnimTime, new GoTweenConfig()
		                             .floatProp("height", 0.6f)
		                             .onUpdate(UpdateControllerCenter));
		_colliderHeightTween.pause();
		_colliderHeightTween.autoRemoveOnComplete = false;
    }
	
	/// <summary>
	/// During first play, input starts disabled. MoveDirectionRest disables it again after each
	/// guided swipe.
	/// </summary>
	private void OnEnable()
	{
        if (Account.instance.getIsFristPlay())
        {
            InputEnabled = false;
        }
        else
        {
            InputEnabled = true;
        }
        Context.MoveModel.MoveState = PlayerMoveModel.State.Run;
		// Every subscription here is removed in OnDisable. Adding one without removing it there
		// would leave a handler on the shared models.
		_moveModel.OnLandGround += OnLandGround;
		_moveModel.OnForceForward += OnForceForward;
		_moveModel.OnRespawnToNextPlatform += OnRespawnToNextPlatform;
		
		_playerInput.OnSwipeUp += OnJumpTrigger;
		_playerInput.OnSwipeDown += OnSlideTrigger;
		_playerInput.OnSwipeLeft += OnMoveLeftTrigger;
		_playerInput.OnSwipeRight += OnMoveRightTrigger;

        _levelModel.CoinMagnetSkill.OnStart += UpdateMagnetModle;
        _levelModel.CoinMagnetSkill.OnStop += UpdateMagnetModle;
	}
	
	private void OnDisable()
	{
		// Ending the slide first keeps the collider from staying shrunk while the component is
		// disabled.
		StopSlide();

		_moveModel.OnLandGround -= OnLandGround;
		_moveModel.OnForceForward -= OnForceForward;
		_moveModel.OnRespawnToNextPlatform -= OnRespawnToNextPlatform;
		
		_playerInput.OnSwipeUp -= OnJumpTrigger;
		_playerInput.OnSwipeDown -= OnSlideTrigger;
		_playerInput.OnSwipeLeft -= OnMoveLeftTrigger;
		_playerInput.OnSwipeRight -= OnMoveRightTrigger;

        _levelModel.CoinMagnetSkill.OnStart -= UpdateMagnetModle;
        _levelModel.CoinMagnetSkill.OnStop -= UpdateMagnetModle;
    }

    /// <summary>
    /// Set by the left and right swipe handlers. HandleChangeLane reads it to pick the direction.
    /// </summary>
    public bool ChangeToRightLane { get; private set; }

	private IEnumerator StopSlideInSeconds()
	{
		yield return new WaitForSeconds(_slideDuration);
		StopSlide();
	}

	private void ShrinkCollider()
	{
		// A center at half the height keeps the bottom at the feet: 0.6 tall centered at 0.3 spans
		// 0 to 0.6.
		_characterController.height = 0.6f;
		_characterController.center = Vector3.up * 0.3f;
	}
	
	private void RevertCollider()
	{
		// A height of 1.8 centered at 0.9 spans 0 to 1.8, so the feet stay at the same point as in
		// the shrunk shape.
		_characterController.height = 1.8f;
		_characterController.center = Vector3.up * 0.9f;
	}

	private void TryStopColliderHeightTween()
	{
		_colliderHeightTween.rewind(true);
	}

	private void UpdateControllerCenter(AbstractGoTween tween)
	{
		// Keeps the center at half the animated height, so the bottom of the capsule stays at the
		// feet throughout the tween.
		_characterController.center = Vector3.up * _characterController.height / 2f;
	}

    public void setFlyHeight(float value)
    {
        m_fly_height = value;
    }

    public void setFlyWithIteam(bool value)
    {
        fly_with_iteam_f = value;
    }

    public void setFlyDistance(float distance)
    {
        m_fly_distance = distance;
    }

    /// <summary>
    /// Acts only while the state is FlyWithIteam and the item definition with id 7 exists. On the
    /// first step after setFlyWithIteam(true), it multiplies forward speed by the item's
    /// acceleration, zeroes gravity and shows the fly effect and model. When the remaining distance
    /// goes below zero, it hides them, resets the distance to the item's full value, returns to
    /// PlayerRunState in Glide with gravity 40 and grants 1 s of invincibility.
    /// </summary>
    private void FlyWithItem()
    {
        ItemDef itemDef = ItemDefManager.instance.getDef(7);
        if (itemDef != null && _moveModel.MoveState == PlayerMoveModel.State.FlyWithIteam)
        {
			
            if(fly_with_iteam_f == true)
            {
                Context.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
				Context.MoveModel.CurrentForwardSpeed = Context.MoveModel.CurrentForwardSpeed * itemDef.m_acceleration;
				_playerGravity.setGravity(0);
                fly_with_iteam_f = false;
                Context.Views.GetView<PlayerEffects>().setFlyEiffVisible(true);
				Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().m_modle.SetActive(true);
            }
            // Closes 20% of the height gap each step. For example, from y 2 toward 10 the next y
            // is 3.6.
            _transform.SetPositionY(Mathf.Lerp(_transform.position.y, m_fly_height, 0.2f));
            // For example, at speed 30 and a 0.02 s step, the distance drops by 0.6.
            m_fly_distance -= Time.deltaTime * Context.MoveModel.CurrentForwardSpeed;
            if(m_fly_distance < 0)
            {
				Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().m_modle.SetActive(false);
                Context.Views.GetView<PlayerEffects>().setFlyEiffVisible(false);
                m_fly_distance = itemDef.m_duration_distance;
				Context.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
                Context.StateMachine.changeState<PlayerRunState>();
                _moveModel.MoveState = PlayerMoveModel.State.Glide;
                _playerGravity.setGravity(40);
                Context.LevelModel.StartInvincible(1.0f);
            }
        }
    }
    /// <summary>
    /// Shows the magnet model while absorbing if PlayerShooting is disabled, and hides it
    /// otherwise. Both skill start and stop call this method, so the model follows IsAbsorbing
    /// either way.
    /// </summary>
    private void UpdateMagnetModle()
    {
        if (Context.LevelModel.IsAbsorbing && Context.Views.GetView<PlayerShooting>().enabled == false)
        {
			
            if(Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().magnet.activeSelf != true)
            {
                Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().magnet.SetActive(true);
            }

        }
        else
        {
            if (Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().magnet.activeSelf == true)
            {
                Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().magnet.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Does nothing while MissionManager.m_pause is set. With a wall trigger and isOnTheWall both
	/// set, the player lerps toward targetPosition and then runs straight ahead. Otherwise the
	/// handlers run in order: lane and jump input update the model before HandleHorizontalMove
	/// computes the lane offset and moves.
	/// </summary>
	private void FixedUpdate()
	{
        if (MissionManager.m_pause == false)
        {
            if (right_wall_trigger == true || left_wall_trigger == true)
            {
                if (isOnTheWall == true)
                {
                    if(start_run_wall == true)
                    {
                        RunOnTheWall();
                    }
                    else
                    {

                        // The lerp factor is fixedDeltaTime times toWallSpeed. At 0.02 it closes
                        // 20% of the gap per step with speed 10, or 40% with speed 20.
                        Context.transform.position = Vector3.Lerp(Context.transform.position, targetPosition, Time.fixedDeltaTime * toWallSpeed);

                        if(Vector3.Distance(targetPosition, Context.transform.position) <= 0.6f)
                        {
                            start_run_wall = true;
                        }

                    }


                }
                else
                {
                    FlyWithItem();
                    HandleChangeLane();
                    HandleJump();
                    HandleSlide();
                    HandleHorizontalMove();
                    HandleForceForward();
                }
            }
            else
            {
                FlyWithItem();
                HandleChangeLane();
                HandleJump();
                HandleSlide();
                HandleHorizontalMove();
                HandleForceForward();
            }
        }
	}

    /// <summary>
    /// Leaves wall running entirely. It clears all wall flags, hides the wall effect, restores
    /// gravity 40 and sets Run.
    /// </summary>
    public void RunOnTheWallRest()
    {
      
        left_wall_trigger = false;
        right_wall_trigger = false;
        start_run_wall = false;
       
        isOnTheWall = false;
        // The SideGuide count stops at 3 and is not advanced during first play.
        if (PlayerPrefs.GetInt("SideGuide", 0) < 3 && Account.instance.getIsFristPlay() == false)
        {
            PlayerPrefs.SetInt("SideGuide", PlayerPrefs.GetInt("SideGuide") + 1);
        }
        Context.Views.GetView<PlayerEffects>().setWallEiffVisible(false);
        _playerGravity.setGravity(40.0f);
        _moveModel.MoveState = PlayerMoveModel.State.Run;
    }

	private IEnumerator EndRespawnPause()
	{
		yield return new WaitForSeconds(0.5f);
		_pauseAfterRespawn = false;
	}

	/// <summary>
	/// Pauses horizontal movement for 0.5 s. Each respawn starts its own timer, and the first timer
	/// to finish clears the flag.
	/// </summary>
	private void OnRespawnToNextPlatform()
	{
		_pauseAfterRespawn = true;
		this.StartCoroutine(EndRespawnPause());
	}

	private IEnumerator StartForceForward()
	{
		yield return new WaitForSeconds(0.5f);
		ForceForward();
    }

    private IEnumerator StopForceForward()
	{
		yield return new WaitForSeconds(0.2f);
		InputEnabled = true;
	}

	/// <summary>
	/// Input is disabled as soon as force-forward begins and re-enabled 0.2 s after it ends.
	/// </summary>
	private void OnForceForward(bool forceForward)
	{
		if (forceForward)
		{
			InputEnabled = false;
			this.StartCoroutine(StartForceForward());
		}
		else
		{
			this.StartCoroutine(StopForceForward());
		}
	}

    /// <summary>
    /// The cave and underground counts are only stored and returned here.
    /// </summary>
    private int inCaveCount = 0;

    private int undergroundCount = 0;

    /// <summary>
    /// One-shot flag. HandleHorizontalMove consumes it to tilt the velocity for a single step on a
    /// slope.
    /// </summary>
    private bool landSlide = false;
    public void SetLandSlide(bool value)
    {
        landSlide = value;
    }

    public int GetUndergroundCount()
    {
        return undergroundCount;
    }
    public int GetInCaveCount()
    {
        return inCaveCount;
    }
    public void SetInCaveCount(int count)
    {
        inCaveCount = count;
    }
    public void SetUndergroundCount(int count)
    {
        undergroundCount = count;
    }

	/// <summary>
	/// When set, swipes are filtered by moveDirection just as in first play. MoveDirectionRest
	/// clears it.
	/// </summary>
	private bool novice = false;
	public void setNovice(bool value)
	{
		novice = value;
	}

	/// <summary>
	/// Ignored while sliding, while in PlayerShotState and while in Landslide. It plays the down
	/// animation when landing from Glide and clears the speed-change mark when landing from Jump,
	/// then sets Run. Gravity is zeroed when the camera is not on the top platform and getHorseSee
	/// is true.
	/// </summary>
	private void OnLandGround(float landVelocity)
	{
        if (!_moveModel.IsSliding && !Context.StateMachine.IsInState<PlayerShotState>())
		{
            if (_moveModel.MoveState != PlayerMoveModel.State.Landslide)
            {
                if(_moveModel.MoveState == PlayerMoveModel.State.Glide)
                {
                    Context.Views.GetView<PlayerAnim>().PlayAnimation("down");
                }
				if (_moveModel.MoveState == PlayerMoveModel.State.Jump)
				{
					Context.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
				}
                _moveModel.MoveState = PlayerMoveModel.State.Run;
                if(Context.FollowCamera.GetComponent<CameraFollowPlayer>().GetOnTopPlatfrom() == false && Context.m_skill_control.getHorseSee() == true)
					Context.Views.GetView<PlayerGravity>().setGravity(0f);
            }
		}
	}

	#endregion

    /// <summary>
    /// Runs after an accepted guided swipe. After one frame it clears the expected direction and
    /// novice flag, unpauses the mission and hides the guide UI. After another frame it disables
    /// input again if this is still the first play.
    /// </summary>
    IEnumerator MoveDirectionRest()
    {
        yield return new WaitForEndOfFrame();
        moveDirection = MoveDirection.Unknow;
        novice = false;
        MissionManager.m_pause = false;
        UIManager.Instance.GetUI<UI_Guide>("UI_Guide").SetVisible(false);
        yield return new WaitForEndOfFrame();
        if(Account.instance.getIsFristPlay())
            InputEnabled = false;
    }

	/// <summary>
	/// The swipe expected in guided mode. While novice or first play is set, any other swipe is
	/// dropped.
	/// </summary>
	public MoveDirection moveDirection = MoveDirection.Unknow;
    #region event handlers

    /// <summary>
    /// Guided mode accepts only Up or UpAndDown. A jump swipe ends a slide; on the ground it also
    /// sets slide_jump_f, so the jump does not depend on CanJump. The trigger time is recorded
    /// unless the player is flying or in BigJump.
    /// </summary>
    private void OnJumpTrigger()
    {

        if(novice || Account.instance.getIsFristPlay())
        {
            if(moveDirection == MoveDirection.Up || moveDirection == MoveDirection.UpAndDown)
            {
                StartCoroutine(MoveDirectionRest());
            }else
            {
                return;
            }
                
        }
        if (_moveModel.MoveState == PlayerMoveModel.State.Slide)
        {
            StopSlide();
			if (_moveModel.Grounded)
            {
				slide_jump_f = true;
            }
        }
		if (_moveModel.MoveState != PlayerMoveModel.State.FlyWithIteam && _moveModel.MoveState != PlayerMoveModel.State.BigJump)
		{
			_jumpTriggerTime = Time.time;
            
        }
    }

    /// <summary>
    /// Guided mode accepts only Down or UpAndDown. The trigger time is recorded unless the player
    /// is flying or in BigJump, and HandleSlide acts on it while it stays inside
    /// _slidePressEpsilon.
    /// </summary>
    private void OnSlideTrigger()
    {
        if (novice || Account.instance.getIsFristPlay())
        {
            if(moveDirection == MoveDirection.Down || moveDirection == MoveDirection.UpAndDown)
            {
                StartCoroutine(MoveDirectionRest());
            }
            else
            {
                return;
            }
        }
		if (_moveModel.MoveState != PlayerMoveModel.State.FlyWithIteam && _moveModel.MoveState != PlayerMoveModel.State.BigJump)
		{
			_slideTriggerTime = Time.time;
		}
    }

    /// <summary>
    /// Without a left wall trigger, this records a left lane change. With one, the first swipe
    /// starts the move onto the wall: state GoToWall, lane changes off and gravity zeroed. Further
    /// swipes while on the wall do nothing.
    /// </summary>
    private void OnMoveLeftTrigger()
    {
        
        if(novice || Account.instance.getIsFristPlay())
        {
            if(moveDirection != MoveDirection.Left)
            {
                return;
            }
            else
            {
                StartCoroutine(MoveDirectionRest());
            }
        }
        if (left_wall_trigger == false)
        {
            
            _changeLaneTriggerTime = Time.time;
			ChangeToRightLane = false;
        }
        else 
        {

            if (isOnTheWall == false)
            {
                isOnTheWall = true;
                _moveModel.OnRunLanToWall.Invoke();
                _moveModel.MoveState = PlayerMoveModel.State.GoToWall;
                AudioManager.instance.OnLaneChange(_moveModel.TargetLane, false, false);

                start_run_wall = false;
                ChangeLaneEnabled = false;
                if (_moveModel.TargetLane == ObjectLocation.Center)
                {
                    toWallSpeed = 10.0f;
                }
                else if (_moveModel.TargetLane == ObjectLocation.Left)
                {
                    toWallSpeed = 20.0f;
                }
                _playerGravity.setGravity(0.0f);

            }
 


        }
    }

    /// <summary>
    /// Only acts while on the wall. It targets the left lane, sets GoToLane, re-enables lane
    /// changes and aims 2 units right and 3 down. Clearing start_run_wall makes FixedUpdate lerp
    /// toward that point again, since isOnTheWall stays set.
    /// </summary>
    public void LeftWallToLeftLane()
    {
        if (isOnTheWall == true)
        {
            _moveModel.TargetLane = ObjectLocation.Left;
            AudioManager.instance.OnLaneChange(_moveModel.TargetLane, false, false);
            _moveModel.MoveState = PlayerMoveModel.State.GoToLane;
            ChangeLaneEnabled = true;
            targetPosition = Context.transform.position + Context.transform.right * 2.0f - Context.transform.up * 3.0f;


            _moveModel.OnRunWallToLane.Invoke();

            start_run_wall = false;
        }
    }

    public void setTargetPosition(Vector3 position)
    {
        targetPosition = position;
    }

    /// <summary>
    /// Mirror of OnMoveLeftTrigger for the right wall, where the right lane gives the approach
    /// speed of 20.
    /// </summary>
    private void OnMoveRightTrigger()
    {
        
        if(novice || Account.instance.getIsFristPlay())
        {
            if(moveDirection != MoveDirection.Right)
            {
                return;
            }else
            {
                StartCoroutine(MoveDirectionRest());
            }
        }
        if (right_wall_trigger == false)
        {
            _changeLaneTriggerTime = Time.time;
            ChangeToRightLane = true;
        }
        
        else
        {
      

            if (isOnTheWall == false)
            {
                isOnTheWall = true;
                _moveModel.OnRunLanToWall.Invoke();
                _moveModel.MoveState = PlayerMoveModel.State.GoToWall;
                AudioManager.instance.OnLaneChange(_moveModel.TargetLane, false, false);


                start_run_wall = false;
                ChangeLaneEnabled = false;
                if (_moveModel.TargetLane == ObjectLocation.Center)
                {
                    toWallSpeed = 10.0f;
                }
                else if (_moveModel.TargetLane == ObjectLocation.Right)
                {
                    toWallSpeed = 20.0f;
                }
                _playerGravity.setGravity(0.0f);
               
            }



        }



    }

    /// <summary>
    /// Mirror of LeftWallToLeftLane for the right side. The landing point is 2 units left and 3
    /// down.
    /// </summary>
    public void RightWallToRightLane()
    {
        if (isOnTheWall == true)
        {
            _moveModel.TargetLane = ObjectLocation.Right;
                ChangeLaneEnabled = true;

            _moveModel.MoveState = PlayerMoveModel.State.GoToLane;
            targetPosition = Context.transform.position - Context.transform.right * 2.0f - Context.transform.up * 3.0f;
            AudioManager.instance.OnLaneChange(_moveModel.TargetLane, false, false);

            _moveModel.OnRunWallToLane.Invoke();
            start_run_wall = false;
        }
    }

   public bool GetRightWallTrigger()
    {
        return right_wall_trigger;
    }
    public bool GetLeftWallTrigger()
    {
        return left_wall_trigger;
    }

    public void SetRightWallTrigger(bool value)
    {
        right_wall_trigger = value;
    }

    public void SetLeftWallTrigger(bool value)
    {
        left_wall_trigger = value;
    }

    /// <summary>
    /// Moves straight along the forward axis at the stored smoothed speed, with no lane correction,
    /// and adds the same distance to the level. _currentForwardSpeed is not updated here.
    /// </summary>
    private void RunOnTheWall()
    {
        _moveModel.MoveState = PlayerMoveModel.State.RunOnTheWall;
        Context.Views.GetView<PlayerEffects>().setWallEiffVisible(true);
        _characterController.Move(Context.transform.forward * (_currentForwardSpeed * Time.fixedDeltaTime));
        
        _levelModel.Distance += _currentForwardSpeed * Time.fixedDeltaTime;
    }

	#endregion

	#region states

	private void HandleJump()
	{
        // slide_jump_f skips the CanJump checks, but getHorseSee being true still blocks the jump.
        if (CanJump() || slide_jump_f == true)
		{
            if (Context.GetComponent<SkillControl>().getHorseSee() == false)
            {
                Jump();
            }
        }
	}

	private void HandleSlide()
	{
        if (CanSlide() && Context.GetComponent<SkillControl>().getHorseSee() == false)
		{
			StartSlide();
		}
	}

	/// <summary>
	/// Example of the buffer: a swipe at t = 10.00 with an epsilon of 0.0333 qualifies in steps
	/// before t = 10.0333. Jumps also need the player grounded, outside Landslide, and not in a
	/// boss mission.
	/// </summary>
	private bool CanJump()
	{
		return _moveModel.Grounded && InputEnabled
			&& (_jumpTriggerTime + _jumpPressEpsilon > Time.time)
			&& _moveModel.MoveState != PlayerMoveModel.State.BigJump
			&& _moveModel.MoveState != PlayerMoveModel.State.FlyWithIteam
            && canVerticalMove == true
            && _moveModel.MoveState != PlayerMoveModel.State.Landslide
            && (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS);
    }

	/// <summary>
	/// Unlike CanJump this does not need Grounded, so a slide can start in the air, where
	/// StartSlide pushes the player down.
	/// </summary>
	private bool CanSlide()
	{
		return InputEnabled
			&& (_slideTriggerTime + _slidePressEpsilon > Time.time)
			&& _moveModel.MoveState != PlayerMoveModel.State.BigJump
			&& _moveModel.MoveState != PlayerMoveModel.State.FlyWithIteam
            && canVerticalMove == true
            && (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS);
    }

    private void HandleForceForward()
    {
        Vector3 laneOffset = _moveModel.GetCurrentLaneOffset(_transform.position);
        // The force-forward flag clears once the player is not sliding, nothing is ahead and the
        // player is within 0.1 of lane center (squared 0.01).
        if (!_moveModel.IsSliding && !_playerForwardCheck.WillCollide && laneOffset.sqrMagnitude <= 0.01f)
            _moveModel.IsForceForward = false;
    }

    public void SetVerticalMove(bool value)
    {
        canVerticalMove = value;
    }

	/// <summary>
	/// Eases toward the target speed, turns to face the platform direction and builds a velocity
	/// from direction and speed plus a lane correction. It moves the controller, stores the
	/// collision flags and advances the distance.
	/// </summary>
	private void HandleHorizontalMove()
	{
        if (_pauseAfterRespawn)
            return;
		var forwardSpeed = GetCurrentForwardSpeed();
		
		// With a lerp factor of fixedDeltaTime times 25 (0.5 at a 0.02 s step), easing from 20
		// toward 30 gives 25. While flying or in BigJump the target speed is taken at once.
		if (Mathf.Abs(_currentForwardSpeed - forwardSpeed) > 7.5e-05f && _moveModel.MoveState != PlayerMoveModel.State.FlyWithIteam && _moveModel.MoveState != PlayerMoveModel.State.BigJump)
			_currentForwardSpeed = forwardSpeed == _currentForwardSpeed ? forwardSpeed : Mathf.Lerp(_currentForwardSpeed, forwardSpeed, Time.fixedDeltaTime * 25f);
		else _currentForwardSpeed = forwardSpeed;
		
		// The Slerp factor is fixedDeltaTime times 50, which is 1 at a 0.02 s step, so the turn
		// completes in a single step.
		_transform.rotation = Quaternion.Slerp(_transform.rotation, Quaternion.LookRotation(_moveModel.CurrentLowerPlatform.CurrentDirection), Time.fixedDeltaTime * 50f);
		var velocity = _moveModel.CurrentLowerPlatform.CurrentDirection;

        //FOLLOW LANDSLIDE SCLOPE

        if (MissionManager.instance.inGame.Player.MoveModel.MoveState == PlayerMoveModel.State.SlopeLaneSlide || MissionManager.instance.inGame.Player.MoveModel.MoveState == PlayerMoveModel.State.Landslide)
        {
            if (landSlide)
            {
                // Rotates the velocity once by a 35-degree pitch composed with the player
                // rotation. Clearing landSlide limits the tilt to one step.
                Quaternion targetRotation = Quaternion.Euler(-35.0f, 0.0f, 0.0f) * Context.transform.rotation;
                velocity = targetRotation * velocity;
                landSlide = false;
            }

        }
       



        // Normalizing first makes the forward part exactly _currentForwardSpeed, whatever the
        // length of the platform direction.
        velocity.Normalize();
		velocity *= _currentForwardSpeed;
        

        if (!ChangeLaneEnabled)
        {
            _moveModel.SetToCenterLane();

        }
        Vector3 targetOffset = _moveModel.GetCurrentLaneOffset(_transform.position);


        float offsetLength = targetOffset.magnitude;

        // Beyond 0.45 from the lane, lateral speed is fixed: _changeLaneSpeed, or 5 when lane
        // changes are off. Closer in it is three times the offset, for example 0.3 off gives 0.9,
        // so the approach slows near center.
        if (offsetLength > 0.45f)
        {
            velocity += targetOffset.normalized * (ChangeLaneEnabled ? _changeLaneSpeed : 5f);
        }
        else if (offsetLength > 7.5e-05f)
        {
            velocity += targetOffset.normalized * (offsetLength) * 3;
        }

        // Only x and z are written back; the model's vertical velocity is kept.
        _moveModel.Velocity = new Vector3(velocity.x, _moveModel.Velocity.y, velocity.z);
        _moveModel.CollisionFlags = _characterController.Move(velocity * Time.fixedDeltaTime);
		
		// Distance counts forward speed only, not the lateral lane correction.
		_levelModel.Distance += _currentForwardSpeed * Time.fixedDeltaTime;
		_moveModel.CurrentLowerPlatform.OnPlayerMoveForward(_transform.position);
	}

	/// <summary>
	/// A swipe is consumed by zeroing its time. While striking, it is left pending until its window
	/// expires.
	/// </summary>
	private void HandleChangeLane()
	{
        if (!ChangeLaneEnabled || !InputEnabled)
            return;
		if (!_moveModel.IsStriking && (_changeLaneTriggerTime + _changeLanePressEpsilon > Time.time))
		{
			_changeLaneTriggerTime = 0;
            if (ChangeToRightLane)
            {
                
                if(isReverse)
                    _moveModel.MoveLeft(false);
                else
                    _moveModel.MoveRight(false);
            }
                
            else
            {
                if(isReverse)
                    _moveModel.MoveRight(false);
                else
                    _moveModel.MoveLeft(false);
                
            }
		}
	}

    public float get_currentForwardSpeed()
    {
        return _currentForwardSpeed;
    }

    public float GetCurrentForwardSpeed()
	{
		// Striking while not sliding gives _attackForwardSpeed. Otherwise the model speed is used,
		// plus 20 when lane changes are off, so 30 becomes 50.
		return _moveModel.IsStriking && !_moveModel.IsSliding
            ? _attackForwardSpeed
            : ChangeLaneEnabled 
            ? _moveModel.CurrentForwardSpeed 
            : _moveModel.CurrentForwardSpeed + 20;
	}

    private bool ForceForward()
    {
        return false;
    }

	/// <summary>
	/// Tries a ground-level walk check, then one 6 units up, then a slide check. The out hit comes
	/// from the last check tried.
	/// </summary>
	private bool CanMoveForwardOnLane(ObjectLocation lane, out RaycastHit hit)
	{
		if (_playerForwardCheck.CanWalkOver(_moveModel.CurrentForwardSpeed, Vector3.zero, lane, out hit)) return true;
		if (_playerForwardCheck.CanWalkOver(_moveModel.CurrentForwardSpeed, Vector3.up * 6f, lane, out hit)) return true;
		if (_playerForwardCheck.CanSlideOver(_moveModel.CurrentForwardSpeed, lane, out hit)) return true;
		return false;
    }

	#endregion

}
