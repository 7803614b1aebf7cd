/*
 * Runs a chasing boss fight. Awake loads the boss entry for the current mission from XML, builds
 * the model and two pools of ten objects, and keeps the boss hidden until BossShow is called.
 * After the show sequence, the Run coroutine moves the boss behind the player and calls Attack
 * each time its timer passes the configured interval. Attacks go from rounds of lane obstacles
 * (AttackByObstacle) to lane strikes (HeavyAttack) to a grab (AttackByQTE), and the grab restarts
 * Run; m_bossState decides what Attack may start. Most coroutines wait while the shared static
 * MissionManager.m_pause is set, and the guide steps set it to freeze play. Item hits start in
 * PlayerItemAttack, reach UnderAttack through a pooled projectile, and end in Death and then
 * Success once HP runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Security;
using UnityEngine.UI;


public class BossMoveCtrl : MonoBehaviour
{
    //声明组件
    Transform _trans;
    Transform player_trans;
    Animation _anim;
    Camera mainCam;//主摄像机
    BossCam bossCam;//boss头部摄像机
    Player scr_player;//人物战场
    Transform warningPlaneTrans;//警示面板
    GameObject bossEffect;//吼叫特效
    public GameObject bossShowEffect;//现身特效
    /// <summary>
    /// Prefab loaded from the model path plus "childe"; CreateBossAttackObj builds the obstacle
    /// pool from it.
    /// </summary>
    UnityEngine.Object bossAttackObj;//boss出来的攻击对象
    public GameObject helpObj1;//辅助物体1
    public GameObject helpObj2;//辅助物体2
    public GameObject helpObj3;//辅助物体3

    //声明变量
    List<GameObject> list_AttackObjs = new List<GameObject>();//boss发出的攻击集合
    /// <summary>
    /// Ten projectiles: slots 0–3 come from helpObj1, 4–6 from helpObj2 and 7–9 from helpObj3, and
    /// PlayerItemAttack reaches these groups by offset.
    /// </summary>
    public List<GameObject> list_helpObj = new List<GameObject>();//boss辅助物体

    /// <summary>
    /// Rotating cursors into the three projectile groups of list_helpObj, one per item index passed
    /// to PlayerItemAttack.
    /// </summary>
    int helpObjIndex1 = 0;
    int helpObjIndex2 = 0;
    int helpObjIndex3 = 0;
    /// <summary>
    /// Next pooled obstacle to activate; it wraps to 0 after the last one.
    /// </summary>
    int attackObjIndex = 0;//攻击对象索引
    /// <summary>
    /// Seconds of unpaused running since the last attack. Move adds to it and Attack resets it, so
    /// an attack fires once it exceeds m_bossdata.Attack.
    /// </summary>
    float timer = 0;

    BossData m_bossdata;//boss参数 
    
    /// <summary>
    /// HP at the start of the fight, set by InitData and used as the denominator of the health bar
    /// fraction.
    /// </summary>
    int MaxHp = 0;//记录血量
    /// <summary>
    /// Obstacles per round, filled by InitData with 1s and 2s; its length is the number of obstacle
    /// rounds before the heavy attack.
    /// </summary>
    int[] normalAttack;//三种普通攻击的次数
    /// <summary>
    /// Current obstacle round; it wraps to 0 after the last round, when the boss switches to
    /// HeavyAttack.
    /// </summary>
    int attackIndex = 0;//攻击轮数
    /// <summary>
    /// Starts at NONE, so UnderAttack ignores hits until the show sequence sets a state.
    /// </summary>
    BossState m_bossState = BossState.NONE;//boss状态
    UI_Guide ui_guide;//引导界面
    /// <summary>
    /// Per-fight guide flags checked together with the saved preference keys; each skill guide step
    /// needs the earlier flags, so the steps appear in order.
    /// </summary>
    bool bossFirstAttack = false;//第一次出现
    bool bossFirstHeavyAttack = false;//第一次出现范围伤害
    bool firstUseSkill01 = false;
    bool firstUseSkill02 = false;
    //声明向量
    Vector3 moveDir = Vector3.zero;
    Vector3 clampedPos = new Vector3();

    /// <summary>
    /// Name of the last clip started by CrossAnimation; AttackByObstacle and IE_BossShow wait for
    /// the length of that clip.
    /// </summary>
    string currentAnimationName = string.Empty;//当前播放动画

    /// <summary>
    /// Keeps Run's loop going; clearing it in Death or AttackByQTE ends that Run coroutine on its
    /// next frame.
    /// </summary>
    bool isCanMove = true;//是否可以移动

    string path = string.Empty;
    BossAnim m_bossAniName = new BossAnim();
    //死亡回调
    public System.Action BossDeath = () => { };
    static System.Action ex;

	/// <summary>
	/// Scales the forward speed in Move. The attack coroutines set the field directly: 1.5 before
	/// the heavy attack, 0.8 after it and 0.5 after the grab.
	/// </summary>
	float bossSpeedMult = 1f;
	public float BossSpeedMult {
		set {
			// Zero or negative values are ignored, so the previous multiplier stays.
			if(value > 0f) {
				bossSpeedMult = value;
			}
		}
	}

    /// <summary>
    /// Needs an object tagged Player in the scene. InstanceBoss runs here so that the model, the
    /// Animation component and the pools exist before BossShow is called.
    /// </summary>
    void Awake()
    {
        //获得组件
        _trans = gameObject.transform;
        player_trans = GameObject.FindWithTag("Player").transform;
        scr_player = player_trans.GetComponent<Player>();
        mainCam = Camera.main;
        bossCam = GetComponentInChildren<BossCam>();
        warningPlaneTrans = _trans.FindChild("WarningPlane");
        //删除之前的模型
        InstanceBoss();
        bossEffect = Global.FindChild(_trans, "Effect_Yell");
        ui_guide = MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide");
    }

    /// <summary>
    /// Main chase loop. It resumes play only if the player is alive and points the boss camera at
    /// the player. It then calls Move every frame and Attack whenever timer exceeds the configured
    /// interval, until isCanMove is cleared.
    /// </summary>
    IEnumerator Run()
    {
        bossCam.SetTarget(player_trans);
        
        if (!scr_player.IsDead) {
            MissionManager.m_pause = false;
        }
        bossCam.isRun = true;
        scr_player.Views.GetView<PlayerRun>().SetReverse(true);
        isCanMove = true;
        ChangeBossState(BossState.Run);
        //播放boss跑的动画，并执行
        CrossAnimation(m_bossAniName.Run);
        
        MonoSingleton<UI_BossHp>.Instance.Hide(true);
        // Restarting the timer gives the player a full interval before the first attack of each
        // running phase.
        timer = 0;
        //判断是否为攻击时间
        while (isCanMove)
        {
            Move();
            //超过攻击间隔就执行一次攻击
            if (timer > m_bossdata.Attack)
            {
                Attack();
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// 移动
    /// </summary>
    void Move()
    {
        // While paused the boss idles in place and timer does not advance, so paused time never
        // brings an attack closer.
        if (MissionManager.m_pause)
        {
            if (!_anim.IsPlaying(m_bossAniName.Idle))
            {
                CrossAnimation(m_bossAniName.Idle);
            }
            return;
        }
        // Switches back to running when the previous clip has ended or the boss is idling after a
        // queued clip.
        if (!_anim.isPlaying || _anim.IsPlaying(m_bossAniName.Idle))
        {
            CrossAnimation(m_bossAniName.Run);
        }
        //将她的前方当做移动方向
        moveDir = _trans.forward * 25f * Time.deltaTime * bossSpeedMult;
        timer += Time.deltaTime;
        _trans.position += moveDir;
        // Leash: more than 70 units from the player, the boss is put 70 behind the player's z,
        // with x and y set to 0.
        if (Vector3.Distance(_trans.position, player_trans.position) > 70)
        {
            clampedPos = Vector3.zero;
            clampedPos.z = player_trans.position.z - 70;
            _trans.position = clampedPos;
        }
        // The boss must stay at least 15 behind the player. Example: player z 100 and boss z 90
        // give -10 > -15, so the boss is put at z 85, again with x and y zeroed.
        if (_trans.position.z - player_trans.position.z > -15)
        {
            clampedPos = Vector3.zero;
            clampedPos.z = player_trans.position.z - 15;
            _trans.position = clampedPos;
        }
    }

    /// <summary>
    /// 玩家使用道具攻击
    /// </summary>
    /// <param name="damage"></param>
    public void PlayerItemAttack(int damage, int index)
    {
        GameObject helpObj;
        if (index == 0)
        {
            // Cycles through list slots 0, 1 and 2.
            if (helpObjIndex1 >= 3)
            {
                helpObjIndex1 = 0;
            }
            helpObj = list_helpObj[helpObjIndex1];
            helpObjIndex1++;
        }
        else if(index == 1){
            // Cursor 0 or 1 plus offset 4 gives slots 4 and 5.
            if (helpObjIndex2 >= 2)
            {
                helpObjIndex2 = 0;
            }
            helpObj = list_helpObj[helpObjIndex2 + 4];
            helpObjIndex2++;
        }
        else{
            // Cursor 0 or 1 plus offset 7 gives slots 7 and 8.
            if (helpObjIndex3 >= 2)
            {
                helpObjIndex3 = 0;
            }
            helpObj = list_helpObj[helpObjIndex3 + 7];
            helpObjIndex3++;
        }
        helpObj.transform.position = player_trans.position;
        helpObj.GetComponent<PlayerAttackBoss>().PlayerAttack(damage);

    }
    /// <summary>
    /// 受击
    /// </summary>
    public void UnderAttack(int damage)
    {
        // A hit counts only while the fight is on: not before the show sets a state, not after
        // death, and not once the player's HP is 0.
        if (m_bossState == BossState.NONE || m_bossState == BossState.Death || Account.instance.getCurrentPlayer().getHP() <= 0)
        {
            return;
        }
        m_bossdata.HP -= damage;
        // The bar fraction is current HP over starting HP, e.g. 30 of 120 gives 0.25.
        MonoSingleton<UI_BossHp>.Instance.ChangeValue((float)m_bossdata.HP / MaxHp);
        MonoSingleton<UIManager>.Instance.GetUI<UICoinFly>("UI_CoinFly").FlyBossHitLabel(damage.ToString());
        // Hurt plays with Idle queued after it.
        CrossAnimation(m_bossAniName.Hurt, 1f, m_bossAniName.Idle);
        // Death sets the Death state, so every later hit returns early.
        if(m_bossdata.HP <= 0)
        {
            Death();
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    void Death()
    {
        // The sound depends on the mission id: 2, 9 or 18 get the first death sound, 6, 12 or 15
        // the second, and any other id gets none.
        if(MissionManager.instance.getCurrentMissionId() == 2 || MissionManager.instance.getCurrentMissionId()==18 || MissionManager.instance.getCurrentMissionId() == 9)
        {
            AudioManager.instance.Boss1Death();
        }
        else if (MissionManager.instance.getCurrentMissionId() == 6 || MissionManager.instance.getCurrentMissionId() == 12 || MissionManager.instance.getCurrentMissionId() == 15)
        {
            AudioManager.instance.Boss2Death();
        }
        MonoSingleton<UI_BossHp>.Instance.Hide(false);
        m_bossState = BossState.Death;
        isCanMove = false;
        // Stops Run and any attack or grab coroutine still running. The Invoke below is not a
        // coroutine, so it still fires.
        StopAllCoroutines();
        CrossAnimation(m_bossAniName.Death);
        BossDeath();
        MissionManager.m_pause = true;
        MissionManager.instance.inGame.Player.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
        MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed = 0;
        // Success runs half a second after the death clip ends, e.g. 2.5 s for a 2 s clip.
        Invoke("Success", _anim[m_bossAniName.Death].length + 0.5f);
    }

    /// <summary>
    /// 死亡成功
    /// </summary>
    void Success()
    {
        
        //抓到死亡的boss
        Mission mission = MissionManager.instance.getCurrentMissionInfo();
        // Marks the boss goal of the current mission as met and the mission as won, then swaps the
        // in-game UI for the lucky screen.
        mission.setCurrentValue(MissionControlType.MISSION_CONTROL_BOSS, 1);
        mission.success_failure_f = true;

        MonoSingleton<UIManager>.Instance.GetUI<UILucky>("UI_Lucky").SetVisible(true);
        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").gameObject.SetActive(false);
    }

    /// <summary>
    /// Boss攻击
    /// </summary>
    void Attack()
    {
        if (MissionManager.m_pause && m_bossState == BossState.Death)
        {
            return;
        }

        //每次攻击需要重新计算攻击时间
        timer = 0;
        //范围攻击
        if (Vector3.Distance(_trans.position, player_trans.position) < 18 && m_bossState == BossState.HeavyAttack)
        {
            // In the HeavyAttack state the strikes start only within 18 units. Farther away the
            // call only resets timer, and the boss keeps closing in at the raised speed.
            StartCoroutine(HeavyAttack());
        }
        
        else if (m_bossState != BossState.HeavyAttack && m_bossState != BossState.QTE)
        {
            // Obstacle rounds start from any state except HeavyAttack and QTE; QTE covers both the
            // strikes and the grab. The Attack state itself does not block this branch, so a new
            // round starts whenever timer passes the interval again.
            ChangeBossState(BossState.Attack);
            StartCoroutine(AttackByObstacle());// 由小怪物进行攻击
        }
    }

    /// <summary>
    /// 小怪物攻击-障碍物
    /// </summary>
    /// <returns></returns>
    IEnumerator AttackByObstacle()
    {
        // One obstacle round: spawns normalAttack[attackIndex] obstacles 10 units ahead of the
        // boss, each after a 0.5 s warning plane. After the attack clip's length it moves on to
        // the next round.
        isCanMove = true;
        CrossAnimation(m_bossAniName.Attack);
        //这里的小怪物是长条形的，范围是9格距离，不会被碰撞到
        for (int i = 0; i < normalAttack[attackIndex]; i++)
        {
            Vector3 obsPos = _trans.localPosition;
            //预计在前方的时间
            obsPos.z += 10;

            //每次相隔出现的障碍物应不同，除第一次障碍物外，应出现在玩家前一个位置
            if (i == 0)
            {
                // The first obstacle goes in the player's target lane: lane value n maps to x = (n
                // - 1) * 4, which gives -4, 0 or 4.
                obsPos.x = ((int)scr_player.MoveModel.TargetLane-1)*4;
            }
            else
            {
                // Later obstacles: with the player in the centre, a random outer lane (randomRoad
                // 0 or 2, x -4 or 4); otherwise the centre lane (randomRoad 1, x 0).
                int randomRoad = 1;
                if (scr_player.MoveModel.TargetLane == ObjectLocation.Center)
                {
                    randomRoad = UnityEngine.Random.Range(0, 2) * 2;//返回0-2不包含2的整数
                }
                else {
                    randomRoad = 1;
                }
                obsPos.x = (randomRoad - 1) * 4;
            }

            //显示黄色警示画面
            warningPlaneTrans.localPosition = new Vector3(obsPos.x, 0.24f, 65);
            warningPlaneTrans.localScale = new Vector3(0.2f, 1, 9);//x,z为长宽
            // First-time guide: pauses play and shows a drag hint chosen by the player's lane. It
            // needs the saved key to still be 0, and bossFirstAttack limits it to once per fight.
            if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0 && !bossFirstAttack)
            {
                MissionManager.m_pause = true;
                ui_guide.SetVisible(true);
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
                if (scr_player.MoveModel.TargetLane == ObjectLocation.Center)
                {
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;
                    ui_guide.SetLabel("手指向左拖拽，控制人物向左移动躲避怪物", true);
                    ui_guide.ArrowGuide(0);
                    Umeng.Analytics.Event("1401");
                }
                else if (scr_player.MoveModel.TargetLane == ObjectLocation.Left)
                {
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;
                    ui_guide.SetLabel("手指向左拖拽，控制人物向左移动躲避怪物", true);
                    ui_guide.ArrowGuide(0);
                }
                else
                {
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Right;
                    ui_guide.SetLabel("手指向右拖拽，控制人物向右移动躲避怪物", true);
                    ui_guide.ArrowGuide(2);
                }
                bossFirstAttack = true;
            }
            // The fixed wait runs even while paused; the loop after it then holds the coroutine
            // until play resumes.
            yield return new WaitForSeconds(0.5f);
            while (MissionManager.m_pause)
            {
                yield return null;
            }

            //将预警取消掉，显示攻击物体
            Global.HideOrAppear(warningPlaneTrans, false);
            // Activates the next pooled obstacle and moves it into the chosen lane.
            list_AttackObjs[attackObjIndex].SetActive(true);

            list_AttackObjs[attackObjIndex].transform.localPosition = obsPos;
            attackObjIndex++;
            //小怪物攻击对象超过集合，循环利用
            if (attackObjIndex > list_AttackObjs.Count - 1)
            {
                attackObjIndex = 0;
            }
            yield return new WaitForSeconds(0.2f);
            while (MissionManager.m_pause)
            {
                yield return null;
            }
        }

        //小怪的cd时间
        yield return new WaitForSeconds(_anim[currentAnimationName].length);
        while (MissionManager.m_pause)
        {
            yield return null;
        }
        //小怪的攻击轮数+1
        attackIndex++;
        // The skill guides run in order across rounds. The first comes after the first round, the
        // second once all rounds are done, and the third just before the heavy attack. All of them
        // need the saved key still at 0.
        if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0 && bossFirstAttack&& !firstUseSkill01)
        {
            MissionManager.m_pause = true;
            ui_guide.SetVisible(true);
            ui_guide.SetLabel("传说中可以克制僵尸的黑驴蹄子，可以对boss造成伤害，无使用次数限制", true);
            ui_guide.GuideButton(3);
            MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill01 = true;
            firstUseSkill01 = true;
            Umeng.Analytics.Event("1402");
        }
        //当小怪物的攻击轮数大于他的数组长度时，进入预备状态，然后进入下一个状态——范围攻击
        if (attackIndex >= normalAttack.Length)
        {
            // All rounds done: wrap to the first round for the next cycle and wait out any pause
            // plus 2.5 s. Then speed up to 1.5 to catch the player and enter HeavyAttack, so the
            // next Attack call within 18 units starts the strikes.
            attackIndex = 0;
            if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0 && bossFirstAttack && firstUseSkill01 & !firstUseSkill02)
            {
                MissionManager.m_pause = true;
                ui_guide.SetVisible(true);
                ui_guide.SetLabel("摸金校尉的象征，具有辟邪之效。数量稀少，可以对boss造成大量伤害", true);
                ui_guide.GuideButton(4);
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill02 = true;
                firstUseSkill02 = true;
                Umeng.Analytics.Event("1403");
            }
            while (MissionManager.m_pause)
            {
                yield return null;
            }
            yield return new WaitForSeconds(2.5f);
            while (MissionManager.m_pause)
            {
                yield return null;
            }
            bossSpeedMult = 1.5f;
            
            if (PlayerPrefs.GetInt("fristBossAttack", 0) == 0 && bossFirstAttack && firstUseSkill01 && firstUseSkill02)
            {
                MissionManager.m_pause = true;
                ui_guide.SetVisible(true);
                ui_guide.SetLabel("威力强劲的火箭弹，数量稀少，可以对boss造成成吨的伤害", true);
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useBossSkill03 = true;
                ui_guide.GuideButton(5);
                Umeng.Analytics.Event("1405");
            }
            ChangeBossState(BossState.HeavyAttack);
        }
    }

    /// <summary>
    /// QTE抓捕
    /// </summary>
    /// <returns></returns>
    IEnumerator AttackByQTE()
    {
        // Grab: stops Run, pauses play and plays Spring slowly, then waits for the QTE or the
        // slider to succeed. The loop fails if the player dies or Spring stops first. Success
        // plays SpringBack and failure kills the player; either way the boss drops to speed 0.5
        // and Run restarts.
        bool qteSuccess = false;
        //播放镜头震动效果
        bossCam.BossQTE();
        //停止移动
        isCanMove = false;
        MonoSingleton<UI_BossHp>.Instance.Hide(false);
        // Spring is then played at speed L / 4 for a clip of length L, so it lasts 4 s whatever
        // its length (a 2 s clip plays at 0.5). The loop below treats the end of Spring as the
        // deadline.
        MissionManager.m_pause = true;
        //播放弹射动画
        CrossAnimation(m_bossAniName.Spring, _anim[m_bossAniName.Spring].length / 4);
        //执行落下动画
        yield return new WaitForSeconds(0.45f);

        //QTE,QTE和滑动条只要有一个成功就判定玩家挣脱成功
        MonoSingleton<UI_bosBat_QTE>.Instance.CreateQTE();
        MonoSingleton<UI_bosBat_Slider>.Instance.StartMove();
        float timer = 0f;
        while (true)
        {
            if (scr_player.IsDead)
            {
                qteSuccess = false;
                break;
            }
            // Each frame the boss closes the Time.deltaTime fraction of its remaining gap to the
            // player, so it eases in rather than snapping.
            _trans.position = Vector3.Lerp(_trans.position, player_trans.position, Time.deltaTime);
            if (MonoSingleton<UI_bosBat_QTE>.Instance.allClean || MonoSingleton<UI_bosBat_Slider>.Instance.bingo)
            {
                qteSuccess = true;
                // Both flags are cleared so that the next grab does not succeed at once.
                MonoSingleton<UI_bosBat_QTE>.Instance.allClean = MonoSingleton<UI_bosBat_Slider>.Instance.bingo = false;
                break;
            }
            if (!_anim.IsPlaying(m_bossAniName.Spring))
            {
                qteSuccess = false;
                break;
            }
            timer += Time.deltaTime;
            yield return null;
        }
        MonoSingleton<UI_bosBat_QTE>.Instance.HideQTE();
        MonoSingleton<UI_bosBat_Slider>.Instance.TimeOut();
        MissionManager.m_pause = false;
        if (qteSuccess)
        {
            //玩家挣脱成功，播放落下动画
            CrossAnimation(m_bossAniName.SpringBack, 1f, m_bossAniName.Idle);
            while (_anim.IsPlaying(m_bossAniName.SpringBack))
            {
                yield return null;
            }
            bossSpeedMult = 0.5f;
        }
        else
        {
            bossSpeedMult = 0.5f;
            //玩家被抓死,推出落下去的方法
            scr_player.TryKill();
            MonoSingleton<UIManager>.Instance.SetVisible("UI_BreakGlass", true);
            MonoSingleton<UIManager>.Instance.GetUI<UIBreakGlass>("UI_BreakGlass").Shoted();
        }
        //游戏继续
        //镜头跟踪人物
        ChangeBossState(BossState.Run);
        // A fresh Run coroutine is needed because setting isCanMove to false above ended the
        // previous one.
        StartCoroutine(Run());

        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowSkill();
    }


    //重击
    IEnumerator HeavyAttack()
    {
        // Setting QTE first keeps Attack from starting obstacle rounds during the strikes. Each of
        // the m_bossdata.HeavyAttack strikes targets the player's lane when its warning appears.
        // It kills the player if they are still in that lane 0.4 s after the swing starts.
        ChangeBossState(BossState.QTE);
        for (int i = 0; i < m_bossdata.HeavyAttack; i++)
        {
            float attackTimer = 0.7f;
            // Lane offset -1, 0 or 1. The same value picks the swing clip and, plus one, the lane
            // checked for the hit.
            int randomLane = (int)scr_player.MoveModel.TargetLane - 1;

            //设置BOSS攻击警示
            warningPlaneTrans.localScale = Vector3.one;
            // Unscaled plane 15.5 units ahead in the targeted lane, at x = offset * 4.
            warningPlaneTrans.localPosition = new Vector3(randomLane * 4, 0, 15.5f);
            //第一次出现范围BOSS伤害
            if (PlayerPrefs.GetInt("SceondBossAttack", 0) == 0 && !bossFirstHeavyAttack)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
                ui_guide.SetVisible(true);
                if (scr_player.MoveModel.TargetLane == ObjectLocation.Center)
                {
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;
                    ui_guide.SetLabel("手指向左拖拽，控制人物向左移动躲避怪物", true);
                    ui_guide.ArrowGuide(0);
                }
                else if (scr_player.MoveModel.TargetLane == ObjectLocation.Left)
                {
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;
                    ui_guide.SetLabel("手指向左拖拽，控制人物向左移动躲避怪物", true);
                    ui_guide.ArrowGuide(0);
                }
                else
                {
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Right;
                    ui_guide.SetLabel("手指向右拖拽，控制人物向右移动躲避怪物", true);
                    ui_guide.ArrowGuide(2);
                }
                if (PlayerPrefs.GetInt("SceondBossAttack", 0) == 0)
                {
                    PlayerPrefs.SetInt("SceondBossAttack", 1);
                }
                Umeng.Analytics.Event("1404");
                bossFirstHeavyAttack = true;
            }
            // The 0.7 s warning counts only unpaused frames, so the guide pause does not shorten
            // it.
            while (attackTimer > 0)
            {
                if (!MissionManager.m_pause)
                {
                    attackTimer -= Time.deltaTime;
                }
                yield return null;
            }

            //取消显示警示
            Global.HideOrAppear(warningPlaneTrans, false);
            switch (randomLane)
            {
                case -1:
                    CrossAnimation(m_bossAniName.LeftAttack, 0.7f, m_bossAniName.Idle);
                    break;

                case 0:
                    CrossAnimation(m_bossAniName.FrontAttack, 0.7f, m_bossAniName.Idle);
                    break;

                case 1:
                    CrossAnimation(m_bossAniName.RightAttack, 0.7f, m_bossAniName.Idle);
                    break;
            }
            yield return new WaitForSeconds(0.4f);
            while (MissionManager.m_pause)
            {
                yield return null;
            }
            //碰撞到，玩家死亡，进入死亡动画
            if (scr_player.MoveModel.TargetLane == (ObjectLocation)(randomLane + 1))
            {
                scr_player.TryKill();
                MonoSingleton<UIManager>.Instance.SetVisible("UI_BreakGlass", true);
                MonoSingleton<UIManager>.Instance.GetUI<UIBreakGlass>("UI_BreakGlass").Shoted();
            }

            yield return new WaitForSeconds(0.7f);
            while (MissionManager.m_pause)
            {
                yield return null;
            }
        }

        //恢复正常
        bossSpeedMult = 0.8f;
        yield return new WaitForSeconds(3);
        while (MissionManager.m_pause)
        {
            yield return null;
        }
        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").HideSkill();

        // The state stays QTE, so Attack stays blocked until AttackByQTE ends in the Run state.
        ChangeBossState(BossState.QTE);
        StartCoroutine(AttackByQTE());
    }

    /// <summary>
    /// 现身
    /// </summary>
    public void BossShow()
    {
        // Starts the fight from outside. The warning plane is hidden before the show.
        Global.HideOrAppear(warningPlaneTrans, false);
        StartCoroutine(IE_BossShow());
    }

    /// <summary>
    /// Show sequence: sets up the attack data, pauses play, switches to the boss camera and places
    /// the boss. It then plays the roar and the Show clip and starts Run, which unpauses play if
    /// the player is alive.
    /// </summary>
    IEnumerator IE_BossShow()
    {
        InitData();
        MissionManager.m_pause = true;
        SetBossCam(true);
        bossCam.SetTarget(_trans);
        bossCam.BossShow();
        //开始在玩家后方70，防止被卡住
        var playerPos = player_trans.localPosition - player_trans.forward * 70f;
        playerPos.x = 0;
        playerPos.y = 0;
        _trans.localPosition = playerPos;

        //跑上来
        ChangeBossState(BossState.Show);
        CrossAnimation(m_bossAniName.Idle);
        if(bossEffect!=null)
        {
            bossEffect.SetActive(true);
        }
        // Roar sound by mission id, grouped the same way as in Death.
        if (MissionManager.instance.getCurrentMissionId() == 2 || MissionManager.instance.getCurrentMissionId() == 9 || MissionManager.instance.getCurrentMissionId() == 18)
        {
            AudioManager.instance.Boss1Roar();
        }
        else if (MissionManager.instance.getCurrentMissionId() == 6 || MissionManager.instance.getCurrentMissionId() == 12 || MissionManager.instance.getCurrentMissionId() == 15)
        {
            AudioManager.instance.Boss2Roar();
        }
        CrossAnimation(m_bossAniName.Show, 1f, m_bossAniName.Idle);
        // Waits for the Show clip. If the model has no Show clip, CrossAnimation keeps the
        // previous name, so this waits on Idle instead.
        yield return new WaitForSeconds(_anim[currentAnimationName].length);
        if (bossEffect != null)
        {
            bossEffect.SetActive(false);
        }
        //boss跑过去
        StartCoroutine(Run());
        MonoSingleton<UI_BossHp>.Instance.Hide(true);
        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").SetBoss(this);
    }

    /// <summary>
    /// Builds the round plan. There are AttackTimers rounds of one obstacle, and AttackCounts -
    /// AttackTimers distinct random rounds are raised to two, so the obstacles add up to
    /// AttackCounts. Example: AttackTimers 3 and AttackCounts 5 give two rounds of 2, such as [2,
    /// 1, 2].
    /// </summary>
    void InitData()
    {
        MaxHp = m_bossdata.HP;
        normalAttack = new int[m_bossdata.AttackTimers];

        int heavyAttackCount = m_bossdata.AttackCounts - m_bossdata.AttackTimers;
        //分配攻击方式
        for (int i = 0; i < heavyAttackCount; i++)
        {
            // Retries until it finds a round not yet set to 2, so this loop only ends while
            // AttackCounts is at most twice AttackTimers.
            while (true)
            {
                int slot = UnityEngine.Random.Range(0, normalAttack.Length);
                if (normalAttack[slot] !=2)
                {
                    normalAttack[slot] = 2;
                    break;
                }
            }
        }

        for (int i = 0; i < normalAttack.Length; i++)
        {
            // Rounds still at 0 get one obstacle.
            if (normalAttack[i] == 0)
            {
                normalAttack[i] = 1;
            }
        }
    }

    /// <summary>
    /// 设置Boss镜头
    /// </summary>
    void SetBossCam(bool isBossShow = true)
    {
        // Exactly one of the boss camera and the main camera is left enabled.
        bossCam.SetEnable(isBossShow);
        mainCam.enabled = !isBossShow;
    }

    public void ChangeBossState(BossState state)
    {
        m_bossState = state;
    }

    /// <summary>
    /// 跨越播放动画
    /// </summary>
    /// <param name="animName"></param>
    /// <param name="queuedAnimName"></param>
    /// <param name="speed"></param>
    void CrossAnimation(string animName, float speed = 1, string queuedAnimName = null)
    {
        // A missing clip makes the call do nothing: speed, queue and currentAnimationName all stay
        // as they were.
        if (_anim.GetClip(animName) == null)
        {
            return;
        }
        _anim.Play(animName);
        // Every call sets the clip's speed, 1 by default, so a slowed clip is reset the next time
        // it plays.
        _anim[animName].speed = speed;
        currentAnimationName = animName;
        if (queuedAnimName != null)
        {
            // The queued clip starts once the current one ends, e.g. Hurt then Idle.
            _anim.PlayQueued(queuedAnimName);
        }
    }
    #region 数据
    /// <summary>
    /// 实例化boss
    /// </summary>
    public void InstanceBoss()
    {
        //变量一次xml数据
        if (LoadXMLData())
        {
            //实例化boss,创建模型即可
            path = @"BossModel/Mod_Monster_0" + m_bossdata.ID;
            GameObject bossModel = (GameObject)Instantiate(Resources.Load(path));
            bossModel.transform.parent = _trans;
            // ID 3 reuses its model with every renderer switched to another material.
            if (m_bossdata.ID == 3)
            {
                Material material = (Material)Resources.Load(@"Materials/MR_Monster_05");
                Renderer[] renderers = bossModel.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].material = material;
                }
            }
            //获得自带动画组件
            _anim = bossModel.GetComponentInChildren<Animation>();
            //创建boss攻击对象
            CreateBossAttackObj(true);
            //整个BossObject都在缓冲区加载，为了后续生成方便，此时设置visible为false
            Global.HideOrAppear(_trans, false);
        }
    }
    /// <summary>
    /// 创建Boss攻击对象
    /// </summary>
    void CreateBossAttackObj(bool isCreate = true)
    {
        // Builds both pools in one pass of ten. Ten obstacles come from the childe prefab,
        // inactive and set to the configured speed. Ten projectiles split 4/3/3 over helpObj1–3,
        // each aimed at this boss and hidden. Both pools go under a new root object, not under the
        // boss.
        if (isCreate)
        {
            list_AttackObjs.Clear();
            GameObject bossAttackObjs = new GameObject("BossAttObj");
            bossAttackObj = Resources.Load(path+"childe");
            for (int i = 0; i < 10; i++)
            {
                GameObject attackObj = (GameObject)Instantiate(bossAttackObj);
                GameObject helpObj;
                if (i < 4)
                {
                    helpObj = Instantiate(helpObj1);
                }
                else if(i>=4 && i < 7)
                {
                    helpObj = Instantiate(helpObj2);
                }
                else
                {
                    helpObj = Instantiate(helpObj3);
                }
                attackObj.transform.parent = bossAttackObjs.transform;
                helpObj.transform.parent = bossAttackObjs.transform;
                attackObj.SetActive(false);
                attackObj.GetComponent<BossChildAttack>().Speed = m_bossdata.ChildeSpeed;//设置速度
                helpObj.GetComponent<PlayerAttackBoss>().SetTarget(gameObject);
                list_AttackObjs.Add(attackObj);
                list_helpObj.Add(helpObj);
                Global.HideOrAppear(helpObj.transform, false);
            }
        }
    }
    /// <summary>
    /// 读取xml数据
    /// </summary>
    /// <returns></returns>
    bool LoadXMLData()
    {
        // Reads the BossData text resource and takes the first boss node whose mission attribute
        // equals the current mission id as a string. Every listed attribute must parse as an
        // integer. Returns false when the text is empty or no node matches.
        string content= Resources.Load("BossData").ToString();
        if (!content.Equals(string.Empty))
        {
            m_bossdata = new BossData();
            XMLParser parser = new XMLParser();
            XMLNode rootNode = parser.Parse(content);

            XMLNodeList bossList = rootNode.GetNodeList("root>0>boss");

            string mission = MissionManager.instance.getCurrentMissionId().ToString();
            for (int i = 0; i < bossList.Count; i++)
            {
                XMLNode node = (XMLNode)bossList[i];
                //boss 关卡
                string bossMission = node.GetValue("@mission");
                if (bossMission.Equals(mission))
                {
                    m_bossdata.ID = int.Parse(node.GetValue("@id"));
                    m_bossdata.HP = int.Parse(node.GetValue("@hp"));
                    m_bossdata.Attack = int.Parse(node.GetValue("@attacktime"));
                    m_bossdata.AttackCounts = int.Parse(node.GetValue("@attackcounts"));
                    m_bossdata.AttackTimers = int.Parse(node.GetValue("@attacktimer"));
                    m_bossdata.HeavyAttack = int.Parse(node.GetValue("@heavyattack"));
                    m_bossdata.ChildeSpeed = int.Parse(node.GetValue("@childspeed"));
                    return true;
                }
            }
        }
        return false;
    }

    #endregion
}
