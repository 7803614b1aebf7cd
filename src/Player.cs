/*
 * Drives the runner character. OnInit builds a move model, a level model, view components taken
 * from this object and its children, and a state machine that starts in standby. Update advances
 * that state machine unless MissionManager.m_pause is set. TryKill decides what a hit does: it
 * spends protection, or one HP from the account's current player, and enters the dead state at
 * zero HP. Respawn undoes a death: it pauses the game, restores HP, moves the body, reverts the
 * state machine and raises relive_state, which PlayerAnim reads, answers with the relive clip and
 * clears before unpausing.
 */
using UnityEngine;
using Prime31.StateKit;
using System.Collections.Generic;
using Fennerel;
using Fennerel.Setting;
public class Player : SceneElement {
    /// <summary>
    /// TryKill checks this first, so while it is set every hit returns Invincible without spending
    /// protection or HP.
    /// </summary>
    public bool invincible;
    private BackwardMonster backmonster;
    /// <summary>
    /// Fail is returned when a hit lands but the player survives, and also when HP reaches zero
    /// while the relive skill is enabled.
    /// </summary>
    public enum KillResult {
        AlreadyDead,        // 玩家已经死掉了
        SavedByProtection,  // 本次死亡被道具「防护符」挡掉了
        SavedByWeapon,      // 本次死亡被道具「魔法剑」挡掉了
        Invincible,         // 处于无敌状态
		Fail,
        Succeeded           // 杀死了玩家
    }

    [Inject] public PlayerCamera FollowCamera { get; private set; }
    [Inject] public InfiniteLevel InfiniteLevel { get; private set; }
    [Inject] public MissionLevel MissionLevel { get; private set; }


    public PlayerMoveModel MoveModel { get; private set; }
    public PlayerLevelModel LevelModel { get; private set; }
    public ElementViews<Player> Views { get; private set; }
    public SkillControl m_skill_control { get; private set; }
    public SKStateMachine<Player> StateMachine { get; private set; }

    public bool IsFlying {
        get { return StateMachine.IsInState<PlayerFlyState>(); }
    }
    public bool IsDead {
        get { return StateMachine.IsInState<PlayerDeadState>(); }
    }

    public bool respawn_yes_or_no_f;
    /// <summary>
    /// When set, Respawn puts the player on the current lower platform's outer point and recenters
    /// the lane; when clear, it reuses m_player_dead_position. Respawn clears this flag on every
    /// call.
    /// </summary>
    public bool m_deadTrigger;
    public float m_respawn_distance;
    private bool relive_state;

    /// <summary>
    /// PlayerCollideCheck stores the position here at the moment of a head-on hit; Respawn uses it
    /// as the respawn spot and as the origin for m_respawn_distance.
    /// </summary>
    public Vector3 m_player_dead_position;
    public void SetBackMonster(BackwardMonster monster)
    {
        backmonster = monster;
    }
    public bool getReliveState() {
        return relive_state;
    }
    public void clearReliveState() {
        relive_state = false;
    }

    public void Respawn() {
        // Pausing stops Update from advancing the state machine until PlayerAnim's relive
        // coroutine clears the pause.
        MissionManager.m_pause = true;//游戏暂停
        relive_state = true;//标示主线游戏状态，用于玩家死而复活状态
        Account.instance.getCurrentPlayer().relive();//恢复玩家的HP
        Views.GetView<PlayerEffects>().setReliveEffect(true);
        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ResetHearts();
        if (m_deadTrigger) {
            transform.position = MoveModel.CurrentLowerPlatform.OuterPoint.position; 
            // Signed distance from the death spot to the new spot along the forward axis of
            // MissionManager's in-game player: a spot 3 units straight ahead gives 3, and a spot
            // behind gives a negative value.
            m_respawn_distance = Vector3.Dot((transform.position - m_player_dead_position), MissionManager.instance.inGame.Player.transform.forward.normalized);
        } else {
            RaycastHit hitInfo;
            // PlayerGravity does the raycast. On a hit, the stored spot is lifted to 0.5 above the
            // hit point; on a miss, it is used unchanged.
            bool isHit = Views.GetView<PlayerGravity>().RelivePositionY(out hitInfo);
            if (isHit) {
                m_player_dead_position.y = hitInfo.point.y + 0.5f;
                transform.position = m_player_dead_position;//复活之后，必须确保玩家角色不被某些物体阻挡
            } else {
                transform.position = m_player_dead_position;//复活之后，必须确保玩家角色不被某些物体阻挡
            }
        }
        // Facing comes from the lower platform in both branches, so MoveModel.CurrentLowerPlatform
        // must be set before respawning.
        transform.rotation = Quaternion.LookRotation(MoveModel.CurrentLowerPlatform.GetOuterDirection());
        respawn_yes_or_no_f = true;
        // TryKill entered PlayerDeadState, so reverting returns to the state the player was in
        // before dying.
        StateMachine.revertToPreviousState();
        
        if (m_deadTrigger) {
            MoveModel.TargetLane = ObjectLocation.Center;
        }
        m_deadTrigger = false;
    }
    /// <summary>
    /// The guards run in order, and only special protection is used up. A weapon or either
    /// invincibility flag blocks the hit without spending anything, and an already dead player is
    /// not hit again.
    /// </summary>
    public KillResult TryKill() {
        if (invincible)
            { return KillResult.Invincible; }
        if (LevelModel.IsWithWeapon)
            { return KillResult.SavedByWeapon; }
        if (LevelModel.IsWithSpecialProtection) {
            LevelModel.StopSpecialProtection();
            return KillResult.SavedByProtection;
        }
        if (LevelModel.IsInvincible)
        { return KillResult.Invincible; }
        if (IsDead)
        { return KillResult.AlreadyDead; }
        // From here the hit lands: camera shake, the broken-glass overlay and the hit sound play
        // even when the hit does not kill.
        FollowCamera.Views.GetView<CameraFollowPlayer> ().Shake ();
        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ResetHearts();
        MonoSingleton<UIManager>.Instance.SetVisible("UI_BreakGlass", true);
        MonoSingleton<UIManager>.Instance.GetUI<UIBreakGlass>("UI_BreakGlass").Shoted();
        AudioManager.instance.PlayHit();
        // A hit costs exactly 1 HP. For example, at 3 HP the player drops to 2, gets 2 seconds of
        // invincibility with the flicker, and the call returns Fail.
        if (Account.instance.getCurrentPlayer().getHP() > 0) {
            Account.instance.getCurrentPlayer().setHp(Account.instance.getCurrentPlayer().getHP() - 1f);
            if (Account.instance.getCurrentPlayer().getHP() >= 1) {
                if (!LevelModel.IsInvincible) {
                    // The 2 second window outlasts the flicker coroutine, which makes nine 0.2
                    // second waits (1.8 seconds).
                    LevelModel.StartInvincible(2f);
                    StartCoroutine("scintillationEffect");
                }
                // A survived hit makes the monster chase only in mission mode and only when
                // SetBackMonster has supplied one.
                if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MISSION && backmonster != null)
                {
                    backmonster.MonsterFollow();
                }
            }
            MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ResetHearts();
        }
        // Reached when HP goes from 1 to 0, or when it was already at or below 0. The dead state
        // is entered either way, but if SkillControl is enabled and reports relive,
        // MoveModel.OnDead is skipped and Fail is returned.
        if (Account.instance.getCurrentPlayer().getHP() <= 0) {
            StateMachine.changeState<PlayerDeadState>();
            if (!(m_skill_control.getRelive() && m_skill_control.enabled)) {
                MoveModel.OnDead();//死亡状态的时候，怪兽跟死亡
                MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ResetHearts();
                return KillResult.Succeeded;
            }
        }
        return KillResult.Fail;
    }

    public void Reset() {
        MoveModel.Reset();
        LevelModel.Reset();
    }

    public void ExecStrike(Vector3 strikePosition) {
        MoveModel.StopStrike();
        LevelModel.StrikeEnemy(strikePosition);
    }

    /// <summary>
    /// Views are fetched with GetComponent or GetComponentInChildren and later looked up by type
    /// through Views.GetView. Each listed component must therefore exist on this object or its
    /// children.
    /// </summary>
    public override void OnInit() {
        if (tag != "Player") {
            tag = "Player";
            Debug.LogWarning("PlayerMove script assigned to object without the tag 'Player', \r\n                tag has been assigned automatically", transform);
        }

        MoveModel = new PlayerMoveModel();
        LevelModel = new PlayerLevelModel();
        m_skill_control = GetComponent<SkillControl>();
        Views = new ElementViews<Player>(this);
        Views.AddView(GetComponentInChildren<PlayerEffects>());
        Views.AddView(GetComponentInChildren<PlayerAvatar>());
        Views.AddView(GetComponent<PlayerGravity>());
        Views.AddView(GetComponent<PlayerInput>());
        Views.AddView(GetComponent<PlayerForwardCheck>());
        Views.AddView(GetComponent<PlayerCollideCheck>());
        Views.AddView(GetComponent<PlayerRun>());
        Views.AddView(GetComponent<PlayerFly>());
        Views.AddView(GetComponent<PlayerSwim>());
        Views.AddView(GetComponentInChildren<PlayerAnim>());
        Views.AddView(GetComponent<PlayerSpeedControl>());
        Views.AddView(GetComponent<PlayerExtend>());
        Views.AddView(GetComponent<PlayerWithItem>());
        Views.AddView(GetComponent<PlayerShooting>());
       
        StateMachine = new SKStateMachine<Player>(this, new PlayerStandbyState());
        StateMachine.addState(new PlayerRunState());
        StateMachine.addState(new PlayerDeadState());
        StateMachine.addState(new PlayerFlyState());
        StateMachine.addState(new PlayerLandscapeState());
        StateMachine.addState(new PlayerSwimState());
        StateMachine.addState(new PlayerReadyToWelkinState());
        StateMachine.addState(new PlayerFlyWithIteamState());
        StateMachine.addState(new PlayerShotState());
        StateMachine.addState(new PlayerLandSlideState());
    }

    /// <summary>
    /// Clears boss mode when health falls to exactly zero while the player is not yet in the dead
    /// state.
    /// </summary>
    void OnHealthChange(float currentHealth) {
        if (!IsDead && currentHealth == 0.0f) {
            MissionLevel.Model.IsInBossMode = false;
        }
    }
    
    /// <summary>
    /// TryKill starts this coroutine by name, so renaming it breaks that call. It switches the
    /// first material's alpha between 0.5 and 1 every 0.2 seconds, with five transparent phases
    /// over 1.8 seconds, and ends fully opaque.
    /// </summary>
    public System.Collections.IEnumerator scintillationEffect() {
        Material material = GetComponentInChildren<SkinnedMeshRenderer>().materials[0];
        if (material != null) {
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 0.5f);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 1);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 0.5f);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 1);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 0.5f);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 1);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 0.5f);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 1);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 0.5f);
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 1);
        }
    }
    /// <summary>
    /// While MissionManager.m_pause is set, for example between Respawn and the end of the relive
    /// clip, the state machine does not advance.
    /// </summary>
    void Update() {
        if (!MissionManager.m_pause)
            StateMachine.update(Time.deltaTime);
    }
}
