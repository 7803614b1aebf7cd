/*
 * Runs pet, horse and player skills during a mission. Start reads the current player, horse and
 * pet from Account and takes their attendance attribute as revive counts. Update works only while
 * the game has started, is unpaused and is not a boss mission. It applies the one-time horse start
 * skill, ticks the pet and horse timers, runs the revive skills when the player's HP is 0 or less,
 * and advances the horse flight. Timers count down with Time.deltaTime and reload from
 * SkillDefManager definitions. Skills take control of speed by setting PlayerSpeedControl's
 * speed-change flag and clear it when they end.
 */
using UnityEngine;
using System.Collections;

public class SkillControl : MonoBehaviour {
    /// <summary>
    /// True while a pet skill is active; m_pet_time then counts its remaining duration, and
    /// m_last_pet_time counts the cooldown while it is false.
    /// </summary>
    private bool m_pet_f;
    private float m_pet_time;
    /// <summary>
    /// Cooldown timers start at zero, so pet and horse skills trigger on the first eligible frame.
    /// </summary>
    private float m_last_pet_time;
    private float m_last_horse_time;
    private bool m_horse_f;
    /// <summary>
    /// Set when the horse flight skill becomes ready; cleared when its button is pressed.
    /// </summary>
    public bool flyWithHorseButtonDisplay { get; private set; }
    private float m_horse_time;
    /// <summary>
    /// Cleared after the first run of skillInGameStart, but only when a horse is equipped.
    /// </summary>
    private bool m_skill_in_game_start_f = true ;
    private Player player;
    private bool m_priority;
    private ActorInfo horse;
    private ActorInfo playerInfo;
    private ActorInfo pet;
    [SerializeField]
    private GameObject pet_skill_effcet;
    private float _player_relive_count ;
    private float _horse_relive_count;
    /// <summary>
    /// True while the horse is shown; PlayerFlyWithIteamState skips its setup while it is set.
    /// </summary>
    private bool m_horse_see_f = false;

    private float flyDistance;
    private float flyHeight;
    private bool flyWithHorse;

    public bool getPetSkill()
    {
        return m_pet_f;
    }
    public void setPetSkill(bool value) {
        m_pet_f = value;
    }

    public bool getHorseSee() {
        return m_horse_see_f;
    }

    public bool getRelive() {
        // A revive is possible if either count is left, except in boss missions.
        if (_player_relive_count > 0 || _horse_relive_count>0)
        {
            if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
            {
                return true;
            }
        }

          return false;
    }

    void Start() {
        player = MissionManager.instance.inGame.Player;
        horse = Account.instance.getCurentHorse();
        playerInfo = Account.instance.getCurrentPlayer();
        pet = Account.instance.getCurrentPet();

        if (playerInfo != null) {
            // The attendance attribute serves as the number of revives available.
            _player_relive_count = playerInfo.getAttr(PetAttrindex.Attr_attendance);
        }
        if (horse != null) { 
            _horse_relive_count = horse.getAttr(PetAttrindex.Attr_attendance);
        }

    }

    void Update() {
        if (MissionManager.instance.inGame.gameStart && !MissionManager.m_pause)
        {
            if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
            {
                if(m_skill_in_game_start_f && MissionManager.instance.inGame!=null && MissionManager.instance.inGame.gameStart)
                {
                    skillInGameStart();
                }
                skillInGame();
                if (playerInfo != null && playerInfo.getHP() <= 0)
                {
                    skillInDead();
                }

                FlyWithHorse();

            }

        }
    }

    public void skillInGameStart()
    {
        if (horse != null)
        {
            int horseSkill = horse.getSkillType();
            switch (horseSkill)
            {
                case 3103://超越极限
                    player.Views.GetView<PlayerExtend>().HorseAssign(horse.Id());
                    m_horse_see_f = true;
                    // Invincibility lasts skill distance over skill speed; for example, 300 over
                    // 60 gives 5 seconds. The speed flag keeps the skill speed in place until
                    // refresh clears it.
                    sprint(SkillDefManager.instance.getDef(3103).m_distance / SkillDefManager.instance.getDef(3103).m_speed);
                    player.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
                    player.MoveModel.CurrentForwardSpeed = SkillDefManager.instance.getDef(3103).m_speed;
                    break;
                default:
                    break;
            }
            m_skill_in_game_start_f = false;
        }

    }

     void skillInGame() {

        if (pet != null)
        {
            int skillid = pet.getSkillType();
            switch (skillid)
            {
                case 2301://守护
                    if (!m_pet_f)
                    {
                        // When the cooldown reaches zero, shows the prompt, spawns the effect 5
                        // ahead and 4 above the player, and starts the active duration.
                        if ((m_last_pet_time -= Time.deltaTime) <= 0)
                        {
                            MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowLablePetPrompt("宠物技能触发");
                            var effect = Instantiate(pet_skill_effcet, transform.forward * 5 + transform.position + transform.up * 4, Quaternion.identity);
                            // The skill only becomes active if Instantiate returned an object;
                            // otherwise the check runs again next frame with the cooldown already
                            // at or below zero.
                            if (effect != null)
                            {
                                m_pet_f = true;
                            }
                            m_pet_time = SkillDefManager.instance.getDef(2301).m_time;
                            // A configured duration of zero is replaced by 0.2 seconds.
                            m_pet_time = m_pet_time == 0 ? 0.2f : m_pet_time;

                        }
                    }
                    // Checked in the same frame as activation, so the duration starts counting at
                    // once; when it runs out, the cooldown reloads from m_cd.
                    if (m_pet_f)
                    {
                        if ((m_pet_time -= Time.deltaTime) <= 0)
                        {
                            m_pet_f = false;
                            m_last_pet_time = SkillDefManager.instance.getDef(2301).m_cd;
                        }

                    }
                    break;
                case 2302://助推
                    if (!m_pet_f)
                    {
                        // Same cycle as 2301, read from the 2302 definition.
                        if ((m_last_pet_time -= Time.deltaTime) <= 0)
                        {
                            MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowLablePetPrompt("宠物技能触发");
                            var effect = Instantiate(pet_skill_effcet, transform.forward * 5 + transform.position + transform.up * 4, Quaternion.identity);
                            if (effect != null)
                            {
                                m_pet_f = true;
                            }
                            m_pet_time = SkillDefManager.instance.getDef(2302).m_time;
                            m_pet_time = m_pet_time == 0 ? 0.2f : m_pet_time;
                        }
                    }
                    if (m_pet_f)
                    {
                        if ((m_pet_time -= Time.deltaTime) <= 0)
                        {
                            m_pet_f = false;
                            m_last_pet_time = SkillDefManager.instance.getDef(2302).m_cd;
                        }

                    }
                    break;
                case 2303://死里逃生
                    if (!m_pet_f)
                    {
                        // Same cycle without the spawned effect; activation also starts special
                        // protection.
                        if ((m_last_pet_time -= Time.deltaTime) <= 0)
                        {
                            MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowLablePetPrompt("宠物技能触发");
                            m_pet_f = true;
                            m_pet_time = SkillDefManager.instance.getDef(2303).m_time;
                            m_pet_time = m_pet_time == 0 ? 0.2f : m_pet_time;

                            // Protection length is fixed at 10, independent of the skill's m_time.
                            player.LevelModel.StartSpecialProtection(10);
                        }


                    }
                    if (m_pet_f)
                    {
                        if ((m_pet_time -= Time.deltaTime) <= 0)
                        {
                            m_pet_f = false;
                            m_last_pet_time = SkillDefManager.instance.getDef(2303).m_cd;
                        }

                    }
                    break;
                default:
                    break;
            }
        }
        if (horse != null)
        {
            int horseSkill = horse.getSkillType();
            switch (horseSkill)
            {
                case 3102:// 飞行
                    // The timers run only while the fly button is hidden. Once the button appears,
                    // they freeze until OnFlyWithHorseButtonClick hides it again, after which the
                    // remaining duration and then the cooldown continue.
                    if (!flyWithHorseButtonDisplay && MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() != MissionControlType.MISSION_CONTROL_BOSS)
                    {
                        if (!m_horse_f)
                        {
                            if ((m_last_horse_time -= Time.deltaTime) <= 0)
                            {
                                m_horse_f = true;
                                m_horse_time = SkillDefManager.instance.getDef(3102).m_time;
                                flyWithHorseButtonDisplay = true;
                                MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").skillFlyButton.gameObject.SetActive(true);
                            }
                        }
                        if (m_horse_f)
                        {
                            if ((m_horse_time -= Time.deltaTime) <= 0)
                            {
                                m_horse_f = false;
                                m_last_horse_time = SkillDefManager.instance.getDef(3102).m_cd;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
    private void skillInDead()
    {
        if (horse != null)
        {
            switch (horse.getSkillType())
            {
                case 3101://奇迹
                    // The horse revive fires only after the player's own revives are used up.
                    if (_horse_relive_count > 0 && _player_relive_count<=0 )
                    {
                        player.LevelModel.OnRideHorse.Invoke();
                        m_horse_see_f = true;
                        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowLablePetPrompt("坐骑技能触发");
                        MissionManager.instance.inGame.Respawn();
                        _horse_relive_count--;
                        player.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
                        player.MoveModel.CurrentForwardSpeed = SkillDefManager.instance.getDef(3101).m_speed;
                        // Invincibility time is the skill distance divided by the speed just set.
                        relive(SkillDefManager.instance.getDef(3101).m_distance / player.MoveModel.CurrentForwardSpeed);
                    }

                    break;
                default:
                    break;
            }
        }
         // Checked after the horse revive in the same call; a horse revive requires the player
         // count to be 0 or less, so both cannot fire in one frame.
         if (playerInfo != null)
        {
            if (playerInfo != null)
            {
                switch (playerInfo.getSkillType())
                {
                    case 0:
                        //player Revive
                        if (_player_relive_count > 0)
                        {
                            MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowLablePetPrompt("玩家技能触发");
                            _player_relive_count--;
                            MissionManager.instance.inGame.Respawn();
                        }

                        break;
                    default:
                        break;
                }

            }
        }
    }
    /// <summary>
    /// Starts invincibility and schedules refresh after the same number of seconds.
    /// </summary>
    private void sprint(float seconds) {
        player.LevelModel.StartInvincible(seconds);
        StartCoroutine(refresh(seconds));
    
    }
    /// <summary>
    /// For skill 3101, shows the horse and sets gravity to 0 before the sprint.
    /// </summary>
    private void relive(float seconds){
        if (horse != null)
        {
            if (horse.getSkillType() == 3101)
            {
                player.Views.GetView<PlayerExtend>().HorseAssign(horse.Id());
                MissionManager.instance.inGame.Player.Views.GetView<PlayerGravity>().setGravity(0);
            }
        }
        sprint(seconds);
    }

    /// <summary>
    /// After the wait, restores normal speed control, hides the horse and sets gravity to 40,
    /// whether or not a horse was shown.
    /// </summary>
    private IEnumerator refresh(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        player.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
        player.Views.GetView<PlayerExtend>().HorseDispear();
        player.Views.GetView<PlayerGravity>().setGravity(40);
        m_horse_see_f = false;
    }

    /// <summary>
    /// Ends any horse effects, returns to the run state and disables this component, so Update
    /// stops until ExitShootingState re-enables it.
    /// </summary>
    public void StopSkill()
    {
        player.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
        player.StateMachine.changeState<PlayerRunState>();
        player.Views.GetView<PlayerExtend>().HorseDispear();
        player.Views.GetView<PlayerGravity>().setGravity(40);
        if (flyWithHorse)
        { 
            flyWithHorse = false;
            player.MoveModel.MoveState = PlayerMoveModel.State.Glide;
            // If a flight was under way, it ends as a glide and the flight distance is reloaded
            // for the next use.
            flyDistance = SkillDefManager.instance.getDef(horse.getSkillType()).m_distance;
            player.Views.GetView<PlayerRun>().SetVerticalMove(true);
        }
        m_horse_see_f = false;
        this.enabled = false;
    }

    private void FlyWithHorse()
    {
        if (flyWithHorse)
        {
            // A lerp factor of 0.5 each frame moves halfway to flyHeight; for example, starting at
            // 0 toward 40 gives 20, then 30, then 35.
            transform.SetPositionY(Mathf.Lerp(transform.position.y, flyHeight, 0.5f));
            // The remaining distance drops by forward travel this frame.
            flyDistance -= Time.deltaTime * player.MoveModel.CurrentForwardSpeed;
            if (flyDistance <= 0) {
                flyDistance = SkillDefManager.instance.getDef(horse.getSkillType()).m_distance;
                player.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
                
                MissionManager.instance.inGame.Player.Views.GetView<PlayerGravity>().setGravity(40);
                flyWithHorse = false;
                player.StateMachine.changeState<PlayerRunState>();
                player.MoveModel.MoveState = PlayerMoveModel.State.Glide;
                player.Views.GetView<PlayerRun>().SetVerticalMove(true);
                player.Views.GetView<PlayerExtend>().HorseDispear();
                m_horse_see_f = false;
                // Landing grants one second of invincibility.
                player.LevelModel.StartInvincible(1f);
            }
        }
    }

    public void OnFlyWithHorseButtonClick(UISceneWidget ue)
    {
        if (horse != null)
        {
            // Ignored during BigJump or item flight; the button stays visible then, because only
            // this branch hides it.
            if (player.MoveModel.MoveState != PlayerMoveModel.State.BigJump  && player.MoveModel.MoveState != PlayerMoveModel.State.FlyWithIteam)
            {
                flyDistance = SkillDefManager.instance.getDef(horse.getSkillType()).m_distance;
                // The target height is the skill's m_height, lowered by a fixed amount per
                // underground count and per cave count from PlayerRun.
                flyHeight = SkillDefManager.instance.getDef(horse.getSkillType()).m_height + (-154.86f)*player.Views.GetView<PlayerRun>().GetUndergroundCount() + (-24.288f)*player.Views.GetView<PlayerRun>().GetInCaveCount();
                flyWithHorseButtonDisplay = false;
                MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").skillFlyButton.gameObject.SetActive(false);
                flyWithHorse = true;
                m_horse_see_f = true;
                player.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
                player.MoveModel.CurrentForwardSpeed = SkillDefManager.instance.getDef(horse.getSkillType()).m_speed ;
                // Zero gravity and vertical move turned off leave height to the lerp in
                // FlyWithHorse.
                MissionManager.instance.inGame.Player.Views.GetView<PlayerGravity>().setGravity(0);
                player.Views.GetView<PlayerRun>().SetVerticalMove(false);
                player.Views.GetView<PlayerExtend>().HorseAssign(horse.Id());
            }

        }
    }


    public bool getFlyWithHorse() {
        return flyWithHorse;
    }
    
}
