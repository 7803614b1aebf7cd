/*
 * Picks the character's legacy Animation clip from PlayerMoveModel. Lane changes and wall
 * transitions arrive as model events; each plays a one-shot clip and queues the matching loop
 * after it. All other clips are chosen every frame in Update by a switch on MoveState, and many
 * cases hold off while a transition clip is still running. While the game is paused, Update only
 * shows death or starts the relive clip, and OnEnd waits for that clip before unpausing.
 * m_last_act keeps the last chosen clip name, so the death clip is not restarted and a jump keeps
 * the same variant.
 */
using UnityEngine;
using System.Collections;
using Fennerel;

public class PlayerAnim : ElementViewComponent<Player> {
	/// <summary>
	/// Run clip speed at the first entry of GameConfig.Player_SpeedShifts; Update scales it by the
	/// current speed divided by that entry.
	/// </summary>
	private const float startRunAnimSpeed = 0.8f;		// 角色跑步动画的初始速度
	

    /// <summary>
    /// These strings are looked up as clip names in the Animation component.
    /// </summary>
    private class Anim{
        public const string RUN = "run";
        public const string RUN2 = "run2";
    	public const string RIGHT = "right";
    	public const string LEFT = "left";
    	public const string KNOCKBACK = "knockback";
    	public const string JUMP = "jump";
        public const string JUMP_2 = "jump2";
        public const string GLIDE = "glide";
    	public const string SLIDE = "slide";
    	public const string DEATH = "death";
    	public const string FLY = "fly";
    	public const string IDLE = "idle";
        public const string BIGJUMP = "bigjump";
        public const string RELIVE = "relive";
        public const string FLY_RIGHT = "flyright";
        public const string FLY_LEFT = "flyleft";
        public const string MAGNET = "magnet";
        public const string THROW = "throw";
        public const string SHOOTRUN = "shootrun";
        public const string SHOOT = "shoot";
        public const string RIGHTLANETOWALL = "rightlanetowall";
        public const string LEFTLANETOWALL = "leftlanetowall";
        public const string RIGHTWALLTOLANE = "rightwalltolane";
        public const string LEFTWALLTOLANE = "leftwalltolane";
        public const string RUNONTHERINGHTWALL = "runontherightwall";
        public const string RUNONTHELEFTWALL = "runontheleftwall";
        public const string LANDSLIDE = "slip";
        public const string SLOPELANESLIDE = "slipdown";
        public const string ROLL = "down";
    }


	/// <summary>
	/// Holds the name of the last chosen clip. The paused death check reads it so the death clip is
	/// not restarted every frame, and jumps keep their variant while it holds JUMP or JUMP_2.
	/// </summary>
	string m_last_act = "idle";
	public Animation roleAnim;
	public Animation _anim;
    /// <summary>
    /// Every 10 seconds spent in the run branch, the timer rearms and run2 plays once before the
    /// ordinary run loop resumes.
    /// </summary>
    bool animRun2 = false;
    const float animRun2Time = 10;
    float animRun2_timer = animRun2Time;
	PlayerMoveModel _model;
    public bool IsPlayingSlideAnim {
        get { return _anim.IsPlaying(Anim.SLIDE); }
    }

	/// <summary>
	/// _model must be set here, before OnEnable subscribes to its events.
	/// </summary>
	protected override void OnInit() {
		_model = Context.MoveModel;


	}

    public void AssignAnim(Animation anim)
    {
        _anim = anim;
    }
	void Awake() {
		// Defaults to this object's Animation. AssignAnim can replace it later, and every Play
		// call uses whichever one is current.
		_anim = animation;
	}

	void OnEnable() {
		_model.OnLaneChange         += OnPlayerChangeLane;
		_model.OnStartStrike        += OnPlayerStartStrike;
		_model.OnForceForward       += OnPlayerForceForward;

        _model.OnRunLanToWall    += OnRunLanToWall;
        _model.OnRunWallToLane   += OnRunWallToLane ;
	}
	void OnDisable() {
		_model.OnLaneChange     -= OnPlayerChangeLane;
		_model.OnStartStrike    -= OnPlayerStartStrike;
		_model.OnForceForward   -= OnPlayerForceForward;

        _model.OnRunLanToWall    -= OnRunLanToWall;
        _model.OnRunWallToLane   -= OnRunWallToLane;
	}
 
    /// <summary>
    /// 角色由地面跑到墙面动画
    /// </summary>
    public void OnRunLanToWall()
    {   
        // If both wall triggers report true, the left wall wins; if neither does, nothing plays.
        if (Context.Views.GetView<PlayerRun>().GetLeftWallTrigger())
        {
            _anim.Play(Anim.LEFTLANETOWALL);
            _anim.PlayQueued(Anim.RUNONTHELEFTWALL);
        }
        else if (Context.Views.GetView<PlayerRun>().GetRightWallTrigger())
        {
            _anim.Play(Anim.RIGHTLANETOWALL);
            _anim.PlayQueued(Anim.RUNONTHERINGHTWALL);
        }
    }

    /// <summary>
    /// 角色由墙面跑到地面动画
    /// </summary>
    public void OnRunWallToLane()
    {
        // A target lane of Left means leaving the left wall; any other lane plays the right-wall
        // exit.
        _anim.Play(_model.TargetLane == ObjectLocation.Left ? Anim.LEFTWALLTOLANE : Anim.RIGHTWALLTOLANE);
        _anim.PlayQueued(Anim.RUN);
    }

    /// <summary>
    /// 角色左右移动动画
    /// </summary>
    /// <param name="lane">目标道路为左还是右</param>
    /// <param name="turningRight">在AnyAnimationState中判断方向做过替代</param>
    /// <param name="knockback">目前未知，取消要导致报错</param>
	private void OnPlayerChangeLane(ObjectLocation lane, bool turningRight, bool knockback) {
        // Only the Run and FlyWithIteam states animate a lane change; in any other state this
        // handler does nothing.
        if (_model.MoveState == PlayerMoveModel.State.Run)
        {
            _anim.Play(turningRight ? Anim.RIGHT : Anim.LEFT);
            _anim.PlayQueued(Anim.RUN);
        }
        if (_model.MoveState == PlayerMoveModel.State.FlyWithIteam)
        {
            _anim.Play(turningRight ? Anim.FLY_RIGHT : Anim.FLY_LEFT );
            _anim.PlayQueued(Anim.FLY);
        }
	}

    /// <summary>
    /// 角色攻击时候的动画
    /// </summary>
	private void OnPlayerStartStrike() {
 	}


    /// <summary>
    /// 角色强制向前时的效果，移除某些技能激活时的移动？
    /// </summary>
    /// <param name="isForcingForward"></param>
    private void OnPlayerForceForward(bool isForcingForward) {
		if (isForcingForward) {

		}
	}
	
	void Update() {
        // While paused, or while the Animation has no clips, only death and relive are handled and
        // the state switch below is skipped.
        if (MissionManager.m_pause || _anim.GetClipCount() == 0)
        {
            if (_model.MoveState == PlayerMoveModel.State.Dead)
            {
                if (m_last_act != Anim.DEATH)
                {
                    _anim.Play(Anim.DEATH);
                    m_last_act = Anim.DEATH;
                }

            }
            // Relive is handled once per respawn. Clearing the flag stops this block from
            // restarting the clip on the next paused frame, and OnEnd resumes the game when the
            // clip finishes.
            if (Context.getReliveState())
			{
				if(!Context.m_skill_control.getHorseSee())
				{
					_anim.enabled = true;
					_anim.Play(Anim.RELIVE);
					Context.clearReliveState();
					StartCoroutine("OnEnd");
					m_last_act = Anim.RELIVE;
				}
				else
				{
					// When SkillControl reports getHorseSee, no relive clip plays and the game
					// resumes at once with the same UI resets as OnEnd. This path skips OnEnd's 2
					// second invincibility and its relive-effect reset.
					MissionManager.m_pause = false;
					Go.instance.gameObject.SetActive (true);
					MonoSingleton<UIManager>.Instance.isInReLifeCoroutine = false;
					MonoSingleton<UIManager>.Instance.isToBeRelife = false;
				}
			}
			
			
		} else {
			if (!_anim.enabled)
				_anim.enabled = true;

			switch (_model.MoveState) {
			case PlayerMoveModel.State.Run:
                // Running waits for the turn, knockback and roll clips to finish so the run loop
                // does not cut them off.
                if ((!_anim.IsPlaying(Anim.RIGHT) ) &&
					(!_anim.IsPlaying(Anim.LEFT)) &&
                    (!_anim.IsPlaying(Anim.KNOCKBACK)) &&
                    (!_anim.IsPlaying(Anim.ROLL))

                    )
                {
                    // While the magnet is absorbing, the magnet clip replaces both run clips,
                    // unless getHorseSee is set.
                    if (!Context.LevelModel.IsAbsorbing)//当吸铁石状态时，无法播放跑步和第二动画。
                    {
                        // Example: if CurrentForwardSpeed is twice Player_SpeedShifts[0], the run
                        // clip plays at 0.8 × 2 = 1.6.
                        _anim[Anim.RUN].speed = startRunAnimSpeed *
                                                _model.CurrentForwardSpeed /
                                                GameConfig.Player_SpeedShifts[0];
                        animRun2_timer -= Time.deltaTime;
                        if (animRun2_timer <= 0) {
                            animRun2 = true;
                            animRun2_timer = animRun2Time;
                        }

                        if (animRun2)
                        {
                            _anim.Play(Anim.RUN2);
                            animRun2 = false;
                        }
                        else if (!_anim.IsPlaying(Anim.RUN2))
                        {
                            // Reached only when run2 is not playing, so run2 finishes before the
                            // run clip resumes.
                            _anim.Play(Anim.RUN);
                            m_last_act = Anim.RUN;
                        }
                    }
                    else if (!Context.m_skill_control.getHorseSee())
                    {
                        _anim[Anim.MAGNET].speed = startRunAnimSpeed *
                                                _model.CurrentForwardSpeed /
                                                GameConfig.Player_SpeedShifts[0];
                        _anim.Play(Anim.MAGNET);
                    m_last_act = Anim.MAGNET;
                    }
				    
					
                }
                break;

            case PlayerMoveModel.State.RunOnTheWall:
                // Wall running waits for any lane-to-wall or wall-to-lane clip to finish.
                // m_last_act below is updated even while such a clip is still playing.
                if ((!_anim.IsPlaying(Anim.RIGHTWALLTOLANE)) &&
                      (!_anim.IsPlaying(Anim.RIGHTLANETOWALL)) &&
                      (!_anim.IsPlaying(Anim.LEFTLANETOWALL)) &&
                      (!_anim.IsPlaying(Anim.LEFTWALLTOLANE))
                      )
                {
                    // In the center lane both triggers are checked and the left one is played
                    // last, so it wins when both are set.
                    if (_model.TargetLane == ObjectLocation.Center)
                    {
                        if (Context.Views.GetView<PlayerRun>().GetRightWallTrigger())
                            _anim.Play(Anim.RUNONTHERINGHTWALL);
                        if (Context.Views.GetView<PlayerRun>().GetLeftWallTrigger())
                            _anim.Play(Anim.RUNONTHELEFTWALL);
                    }
                    else
                        _anim.Play(_model.TargetLane == ObjectLocation.Left ? Anim.RUNONTHELEFTWALL : Anim.RUNONTHERINGHTWALL);
                }
                m_last_act = _model.TargetLane == ObjectLocation.Left ? Anim.RUNONTHELEFTWALL : Anim.RUNONTHERINGHTWALL;
                break;

			case PlayerMoveModel.State.Jump:
				// 如果此时正在下降并且和下方平台之间有一些距离则播放Glide动画
                if (NeedGlideAnim())
                {
                    
                    // CrossFade blends into the glide clip instead of cutting the jump pose.
                    _anim.CrossFade(Anim.GLIDE);
                    m_last_act = Anim.GLIDE;
                }
                else if (!_model.IsStriking)
                {

                    if (!Context.MoveModel.Grounded)
                    {
                        // A variant is picked only at the start of a jump. Random.Range(0, 3)
                        // returns 0, 1 or 2, so JUMP has 1 in 3 odds and JUMP_2 has 2 in 3.
                        if (m_last_act != Anim.JUMP && m_last_act != Anim.JUMP_2)
                            m_last_act = (Random.Range(0, 3) > 1) ? Anim.JUMP : Anim.JUMP_2;
                        _anim.Play(m_last_act);
                    }
                }
				break;
			case PlayerMoveModel.State.Slide:
				// Slide plays only while grounded; in the air, the previous clip keeps running.
				if (Context.MoveModel.Grounded)
                {
					_anim.Play(Anim.SLIDE);
                    m_last_act = Anim.SLIDE;
                }
				break;
			case PlayerMoveModel.State.Fly:
            case PlayerMoveModel.State.FlyWithIteam:
                // The fly loop waits for the side-lean clips that OnPlayerChangeLane queued.
                if (!_anim.IsPlaying(Anim.FLY_RIGHT) && !_anim.IsPlaying(Anim.FLY_LEFT)) {
					_anim.Play(Anim.FLY);
					m_last_act = Anim.FLY;
				}
				break;
			case PlayerMoveModel.State.Dead:
				_anim.Play(Anim.DEATH);
				m_last_act = Anim.DEATH;
				break;
            case PlayerMoveModel.State.BigJump:
                if (NeedGlideAnim())
                {
                    // During a big jump, glide starts only after the bigjump clip has finished.
                    if (!_anim.IsPlaying(Anim.BIGJUMP))
                    {
                        _anim.CrossFade(Anim.GLIDE);
                    }
                }
                else
                    _anim.Play(Anim.BIGJUMP);
                break;

            case PlayerMoveModel.State.AttackBoss:
                    _anim.Play(Anim.THROW);
                break;

            case PlayerMoveModel.State.Shooting:

                // A shot plays the shoot clip. Shootrun starts only when no clip is playing, so it
                // never cuts a shoot clip short.
                if (Context.Views.GetView<PlayerShooting>().Shoot)
                {
                    _anim.Play(Anim.SHOOT);
                    m_last_act = Anim.SHOOT;
                }
                else if (!_anim.isPlaying)
                {
                    _anim.Play(Anim.SHOOTRUN);
                    m_last_act = Anim.SHOOTRUN;
                }
                break;

            case PlayerMoveModel.State.Idle:
                _anim.Play(Anim.IDLE);
                m_last_act = Anim.IDLE;
                break;

            case PlayerMoveModel.State.Landslide:
                _anim.Play(Anim.LANDSLIDE);
                m_last_act = Anim.LANDSLIDE;
                break;

            case PlayerMoveModel.State.SlopeLaneSlide:
                _anim.Play(Anim.SLOPELANESLIDE);
                m_last_act = Anim.SLOPELANESLIDE;
                break;

            case PlayerMoveModel.State.Glide:
                _anim.Play(Anim.GLIDE);
                m_last_act = Anim.GLIDE;
                break;
            }
		}

	}
	/// <summary>
	/// 等待复活动画结束后恢复游戏
	/// </summary>
	IEnumerator OnEnd(){
        // Polls once per frame until the relive clip stops, then unpauses, grants 2 seconds of
        // invincibility and turns the relive effect off.
        while (_anim.IsPlaying(Anim.RELIVE))
			yield return null;
		MissionManager.m_pause = false;
        Context.LevelModel.StartInvincible(2f);
        Context.Views.GetView<PlayerEffects>().setReliveEffect(false);

		Go.instance.gameObject.SetActive (true);
		MonoSingleton<UIManager>.Instance.isInReLifeCoroutine = false;
		MonoSingleton<UIManager>.Instance.isToBeRelife = false;
	}

    private bool NeedGlideAnim() {
		// Example: airborne with Velocity.y at -3 and 2 units above the lower platform gives true;
		// a Velocity.y of -0.4, or a distance within 0.5 units, gives false.
		return !_model.Grounded && _model.Velocity.y < -0.5f && Mathf.Abs(_model.DistanceToLowerPlatform) > 0.5f;
	}

    public void PlayAnimation(string clipName){

        _anim.Play(clipName);
    }
	public bool isDead()
	{
		// True once the death clip has passed 95% of its length, for example at normalizedTime
		// 0.96.
		return _anim[Anim.DEATH].normalizedTime > 0.95f;

	}
}
