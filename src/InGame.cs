/*
 * Drives one run of the game scene. Awake registers the instance with MissionManager, and OnInit
 * builds a state machine that starts in standby. StartGame switches to playing and sets up the
 * current mission and pet. While unpaused, Update may dispatch mission logic and always ticks the
 * state machine, while a coroutine updates the level around the player every 0.1 seconds. Player
 * death pauses the game and moves to the save-me state; Respawn and Restart return it to play.
 */
using UnityEngine;
using System.Collections;
using Prime31.StateKit;
using Prime31.TransitionKit;
using UnityEngine.EventSystems;

public class InGame : SceneElement
{
	private NoviceGuideControl noviceGuide = new NoviceGuideControl();
	[Inject]
	public Player Player { get; private set; }

	[Inject]
	public InfiniteLevel InfiniteLevel { get; private set; }

	[Inject]
	public MissionLevel MissionLevel { get; private set; }

	public ElementViews<InGame> Views { get; private set;}

	public SKStateMachine<InGame> StateMachine { get; private set; }
	private FlameAppear flameAppear;
    public Transform destination;
	public bool gameStart;
	
	private void Awake()
	{
		MissionManager.instance.inGame = this;
		MissionManager.m_pause = false;
	}

	public override void OnInit()
	{
		// InGameStandbyState is the starting state; the other states must be added before
		// changeState can select them.
		StateMachine = new SKStateMachine<InGame>( this, new InGameStandbyState() );
		StateMachine.addState( new InGameLevelEndState() );
		StateMachine.addState( new InGameSaveMeState() );
		StateMachine.addState( new InGamePlayingState() );
	}
	
	public void Respawn()
	{
		MonoSingleton<UIManager>.Instance.SetVisible ("UI_TimeOut", false);
		// The star counter is hidden and then shown again in the same call, so it ends up visible.
		if (!Player.m_skill_control.getHorseSee()) {
			MonoSingleton<UIManager>.Instance.SetVisible ("UI_StarNum", false);
			MonoSingleton<UIManager>.Instance.SetVisible ("UI_StarNum", true);
		}
		Player.Respawn();

		StateMachine.changeState<InGamePlayingState>();
	}

	public void RestartGame()
	{
        StateMachine.changeState<InGameStandbyState>();
        // The reset runs after the frame ends, so the standby state is entered first.
        StartCoroutine(RestartNextFrame());
	}
	
	public void EndGame()
	{
		StateMachine.changeState<InGameLevelEndState>();
	}

	public void StartGame()
    {
		// gameStart gates the per-frame mission control in Update.
		gameStart = true;
		Player.FollowCamera.GetComponent<Camera>().enabled = true;
		
		StateMachine.changeState<InGamePlayingState>();
		Player.StateMachine.changeState<PlayerRunState>();

		Mission mission = MissionManager.instance.getCurrentMissionInfo();
		MissionManager.instance.initalMission( mission );
		IMissionControl control = MissionManager.instance.getControl( mission.getMasterTraditionType() );
		if( control != null )
		{
			control.initial();
		}
		ActorInfo pet = Account.instance.getCurrentPet();
		if (pet != null) {
			Player.Views.GetView<PlayerExtend>().PetAssign (pet.Id()); 
		}
		MonoSingleton<UIManager>.Instance.SetVisible( "UI_InGame", true );
	}

	void Start()
	{
		MissionLevel.SpawnMissionStartups();
		// These subscriptions are removed in OnDestroy.
		Player.MoveModel.OnTurn += OnPlayerTurn;
		Player.MoveModel.OnDead += OnPlayerDead;

		StartCoroutine(UpdateLevel());
	}

	void OnDestroy ()
	{
		if (Player != null && Player.MoveModel != null) {
			Player.MoveModel.OnTurn -= OnPlayerTurn;
			Player.MoveModel.OnDead -= OnPlayerDead;
		}
	}

	public void SetFlameAppear(FlameAppear _flameAppear ) {
		flameAppear = _flameAppear;
	}
	
	void Update()
	{
		// Only one branch runs per frame: the novice guide on a first play, otherwise mission
		// control for flame, theme or card modes, otherwise boss mission control. The state
		// machine ticks in every unpaused frame.
		if(MissionManager.m_pause == false)
		{
			if (Account.instance.getIsFristPlay ())
			{
				noviceGuide.GameControl ();
			}
			else if(flameAppear != null || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_THEME || MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
			{
				if(gameStart)
				{
					Mission mission = MissionManager.instance.getCurrentMissionInfo();
					if(mission != null)
					{
						IMissionControl control = MissionManager.instance.getControl(mission.getMasterTraditionType());
						if( control != null )
						{
							control.GameControl();
						}
					}
				}
			} 
			else if(MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS &&
				gameStart)
			{
				Mission mission = MissionManager.instance.getCurrentMissionInfo();
				if(mission != null)
				{
					IMissionControl control = MissionManager.instance.getControl(mission.getMasterTraditionType());
					if( control != null )
					{
						control.GameControl();
					}
				}
			}

			StateMachine.update( Time.deltaTime );
		}
	}	
	
	IEnumerator UpdateLevel()
	{
		while (true) {
			// Level updates stop while the player is dead; the loop runs for as long as the
			// coroutine lives.
			if(!Player.StateMachine.IsInState<PlayerDeadState>())
			{
				MissionLevel.UpdateLevel(Player.transform.position, Player.transform.forward);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	IEnumerator RestartNextFrame()
	{
		// wait for end of frame before resetting the level
		yield return new WaitForEndOfFrame();
		Restart();
	}

	public void Restart()
	{
		MonoSingleton<EffectManager>.Instance.FreeAll();
		MissionLevel.Reset();
		MissionLevel.SpawnMissionStartups();
		Player.StateMachine.changeState<PlayerStandbyState>();
		// The level is updated once right away instead of waiting for the coroutine's next 0.1 s
		// tick.
		MissionLevel.UpdateLevel(Player.transform.position, Player.transform.forward);

		// The player stays inactive for one fixed step and is enabled again after it.
		Player.gameObject.SetActive(false);
		StartCoroutine(DelayedEnablePlayer());
	}

	IEnumerator DelayedEnablePlayer()
	{
		yield return new WaitForFixedUpdate();
		Player.gameObject.SetActive(true);
	}
	
	private void OnPlayerTurn(bool turnRight)
	{
		MissionLevel.Turn(turnRight);
	}
	
	private void OnPlayerDead()
	{
		// Pausing stops Update's mission and state-machine work until m_pause is cleared.
		MissionManager.m_pause = true;
		Player.Views.GetView<PlayerEffects>().setSpeedEiffVisible(false);
		Player.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
		Player.m_player_dead_position = Player.transform.position;
		Player.FollowCamera.StateMachine.changeState<CameraDeadState>();
		StateMachine.changeState<InGameSaveMeState>();
	}
}
