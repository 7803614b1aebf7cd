/*
 * Runs a shooting encounter. An enemy keeps pace beside the player, cycles through move, rise,
 * ready, attack and fall steps, and flees once hit enough times. While the game is unpaused and
 * the player has HP, FixedUpdate copies the player's facing and speed and starts the
 * AnimAndStateControl coroutine whenever playAnim is set. It also updates effects and checks the
 * escape condition. Each coroutine case clears playAnim on entry and sets it with the next state,
 * so a new step starts only after the previous one finishes or is stopped. Outside callers
 * redirect the flow through BeShotByPlayer and BeShotCountChange.
 */
using System;
using UnityEngine;

public class ShotByPlayerEnemy : MonoBehaviour {

    /// <summary>
    /// Inspector wait for the Move step. Start copies it into attackInterval and zeroes this field,
    /// so the first Move waits 0 s and each later one waits the full interval restored by Down.
    /// </summary>
    [SerializeField]
    private float attackIntervalTime = 10;

    /// <summary>
    /// Number of counted hits after which FixedUpdate switches to a random escape.
    /// </summary>
    [SerializeField]
    private int maxBeShotCount = 10;

    /// <summary>
    /// Seconds the ring stays up in Ready after its first second; also used to stretch the ready
    /// clip.
    /// </summary>
    [SerializeField]
    private float attackDurationTime = 3.0f;

    /// <summary>
    /// Upper bound of the scale oscillation in EffectControl; quadScaleValue starts here.
    /// </summary>
    [SerializeField]
    private float quadMaxScaleValue = 5.0f;

    /// <summary>
    /// Lower bound of the same oscillation.
    /// </summary>
    [SerializeField]
    private float quadMinScaleValue = 3.0f;

    /// <summary>
    /// Delay in the Up step before the up clip plays.
    /// </summary>
    [SerializeField]
    private float readyTime = 1.5f;

    [SerializeField]
    private Animation _anim;

    /// <summary>
    /// Full interval kept aside so Down can restore it into attackIntervalTime.
    /// </summary>
    private float attackInterval;

    /// <summary>
    /// Hits counted by BeShotCountChange; it is reset to 0 when an escape begins.
    /// </summary>
    private int beShotCount;

    protected AnimCameraControl m_anim_camera_control;

    /// <summary>
    /// Public so it can be preset; NONE becomes Move in Start.
    /// </summary>
    public AnimState animState;

    [SerializeField]
    private GameObject quad;

    /// <summary>
    /// Stepped by 5 per EffectControl call and wrapped below 360.
    /// </summary>
    private int quadRotateSpeed = 0;

    private float quadScaleValue = 0;

    private float quadScaleSpeed;
    /// <summary>
    /// True when FixedUpdate may start the next step for the current animState.
    /// </summary>
    bool playAnim = true;
    [SerializeField]
    private GameObject movePar;
    [SerializeField]
    private GameObject readyEfi;

    /// <summary>
    /// Lets the exit camera animation start only once per escape.
    /// </summary>
    bool cameraAnimPlay = true;
    void Start () {
        beShotCount = 0;
        attackInterval = attackIntervalTime;
        attackIntervalTime = 0;
		
        if(animState == AnimState.NONE) {
            animState = AnimState.Move;
        }

        quadScaleValue = quadMaxScaleValue;

        m_anim_camera_control = GameObject.FindObjectOfType<AnimCameraControl>();
    }

    /// <summary>
    /// Clip names looked up in _anim.
    /// </summary>
    private class Anim{
        public const string MOVE = "move";
        public const string UP = "up";
        public const string ATTACK = "attack";
        public const string ESCAPE = "escape";
        public const string DOWN = "down";
        public const string BESHOT = "beShot";
        public const string READY = "ready";
        public const string ESCAPE2 = "escape2";
    }

    void FixedUpdate () {
        // While paused, or once the player has no HP, the enemy neither moves nor advances;
        // disabling the Animation component freezes its clip.
        if(!MissionManager.m_pause && Account.instance.getCurrentPlayer().getHP() > 0)
        {
            if(!_anim.enabled)
            {
                _anim.enabled = true;
            }

            // Matching heading and forward speed keeps a fixed offset from the player; at speed 30
            // and a 0.02 s step that is 0.6 units per step.
            transform.forward = MissionManager.instance.inGame.Player.transform.forward;
            transform.Translate(MissionManager.instance.inGame.Player.transform.forward * MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().get_currentForwardSpeed() * Time.fixedDeltaTime, Space.World);

            if(playAnim) {
                // The case reached clears playAnim before its first yield, inside this call, so
                // each state is started once.
                StartCoroutine(AnimAndStateControl());
            }

            EffectControl();
            // After the final hit, BeShotCountChange sets playAnim and the next step starts Down,
            // which clears it. This check then stops Down at once and picks an escape.
            if(beShotCount >= maxBeShotCount && !playAnim) {
                StopAllCoroutines();
                // The integer overload excludes the upper bound, so this gives 1 or 2 with equal
                // chance.
                int escape = UnityEngine.Random.Range(1, 3);
                if(escape == 1) {
                    animState = AnimState.Escape1;
                } else {
                    animState = AnimState.Escape2;
                }

                playAnim = true;
                beShotCount = 0;
            }

            // Each step covers the gap to a point 7 units ahead of the player times the step time;
            // at 0.02 s that closes 2% of the remaining distance.
            if(animState == AnimState.Escape1) {
                transform.Translate(((MissionManager.instance.inGame.Player.transform.position + MissionManager.instance.inGame.Player.transform.forward * 7) - transform.position) * 
                    Time.fixedDeltaTime, Space.World);
                // cameraAnimPlay makes the exit camera animation start on the first escape step
                // only.
                if(m_anim_camera_control != null && cameraAnimPlay) {
                    m_anim_camera_control.exitingAnim("EndCameraAnimation");
                    cameraAnimPlay = false;
                }
            }else if(animState == AnimState.Escape2) {
                if(m_anim_camera_control != null && cameraAnimPlay) {
                    m_anim_camera_control.exitingAnim("EndCameraAnimation2");
                    cameraAnimPlay = false;
                }
            }
        }else
        {
            if(_anim.enabled)
            {
                _anim.enabled = false;
            }
        }
	}

    /// <summary>
    /// 对光特效的生命周期管理。
    /// </summary>
    private void EffectControl() {
        if(animState == AnimState.Move) {
            movePar.SetActive(true);
        }

        // The ready effect shows only in Ready and BeShot and is hidden in every other state.
        if(animState == AnimState.Ready || animState == AnimState.BeShot) {
            readyEfi.SetActive(true);
        } else {
            readyEfi.SetActive(false);
        }

        if(quad.transform.parent.gameObject.activeSelf) {
            // Only runs while the ring is shown.
            quadRotateSpeed = (quadRotateSpeed + 5) % 360;
            // Scale bounces by 0.1 per call: from 5 it falls to 3 over about 20 calls, then rises.
            // The direction flips only when a bound is met or crossed.
            if(quadScaleValue >= quadMaxScaleValue) {
                quadScaleSpeed = -1.0f;
            }
            if(quadScaleValue <= quadMinScaleValue) {
                quadScaleSpeed = 1.0f;
            }
            quadScaleValue += 0.1f * quadScaleSpeed;
        }
    }

    /// <summary>
    /// 逻辑核心，状态切换情况。
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator AnimAndStateControl() {
        switch(animState)
        {
            case AnimState.Move:
                playAnim = false;
                _anim.Play(Anim.MOVE);
                // In the first cycle this waits 0 s because Start zeroed attackIntervalTime.
                yield return new WaitForSeconds(attackIntervalTime);
                // Every wait is followed by this spin, so no state change happens while
                // MissionManager.m_pause is set.
                while(MissionManager.m_pause) {
                    yield return null;
                }
                animState = AnimState.Up;
                // Repositions the enemy 20 units to the player's left and 15 ahead, relative to
                // the player's current facing.
                transform.position = -MissionManager.instance.inGame.Player.transform.right * 20.0f + MissionManager.instance.inGame.Player.transform.forward * 15.0f + MissionManager.instance.inGame.Player.transform.position;
                playAnim = true;
                break;
            case AnimState.Up:
                playAnim = false;
                yield return new WaitForSeconds(readyTime);
                _anim.Play(Anim.UP);
                yield return new WaitForSeconds(_anim[Anim.UP].length);
                while(MissionManager.m_pause) {
                    yield return null;
                }
                animState = AnimState.Ready;
                playAnim = true;
                break;
            case AnimState.Ready:
                playAnim = false;
                _anim.Play(Anim.READY);
                // Stretches the ready clip over attackDurationTime plus the first second: a 2 s
                // clip with the default 3 s duration plays at speed 0.5 and takes 4 s.
                _anim[Anim.READY].speed = _anim[Anim.READY].length / (attackDurationTime + 1.0f);

                yield return new WaitForSeconds(1.0f);
                while(MissionManager.m_pause) {
                    yield return null;
                }
                // After the first second, the ring is shown and UI_Fight_Star is made visible with
                // this enemy attached.
                QuadRotateControl();
                yield return new WaitForSeconds(attackDurationTime);
                while(MissionManager.m_pause) {
                    yield return null;
                }
                // If nothing redirects the flow during the ready phase, it leads to Attack.
                animState = AnimState.Attack;
                playAnim = true;
                break;
            case AnimState.Attack:
                playAnim = false;
                if(quad.transform.parent.gameObject.activeSelf) {
                    quad.transform.parent.gameObject.SetActive(false);
                }
                MonoSingleton<UIManager>.Instance.SetVisible("UI_Fight_Star",false);
                _anim.Play(Anim.ATTACK);
                // The hit lands at 80% of the attack clip rather than at its end.
                yield return new WaitForSeconds(_anim[Anim.ATTACK].length * 0.8f);
                while(MissionManager.m_pause) {
                    yield return null;
                }
                MonoSingleton<UIManager>.Instance.SetVisible("UI_BreakGlass", true);
                MonoSingleton<UIManager>.Instance.GetUI<UIBreakGlass>("UI_BreakGlass").Shoted();
                playAnim = true;
                if(m_anim_camera_control != null) {
                    m_anim_camera_control.ShotStateEnd();
                }
                // HP is zeroed before TryKill; with HP at 0, FixedUpdate stops moving and
                // animating the enemy until Destroy takes effect.
                Account.instance.getCurrentPlayer().setHp(0);
                MissionManager.instance.inGame.Player.TryKill();
                Destroy(gameObject);
                break;
            // Plays the hit reaction, then goes to Attack unless BeShotCountChange has already
            // stopped this step and queued Down.
            case AnimState.BeShot:
                playAnim = false;
                _anim.Play(Anim.BESHOT);
                yield return new WaitForSeconds(_anim[Anim.BESHOT].length);
                while(MissionManager.m_pause) {
                    yield return null;
                }
                animState = AnimState.Attack;
                playAnim = true;
                break;
            // Down returns to Move and restores the full interval, so after a hit the enemy waits
            // attackInterval before rising again.
            case AnimState.Down:
                playAnim = false;
                _anim.Play(Anim.DOWN);
                yield return new WaitForSeconds(_anim[Anim.DOWN].length);
                while(MissionManager.m_pause) {
                    yield return null;
                }
                animState = AnimState.Move;
                attackIntervalTime = attackInterval;
                playAnim = true;
                break;
            case AnimState.Escape1:
                playAnim = false;
                _anim.Play(Anim.ESCAPE);
                // Waits for the longer of the exit camera animation and the escape clip; without a
                // camera controller, only the clip counts.
                yield return new WaitForSeconds(Mathf.Max(m_anim_camera_control != null ? m_anim_camera_control.AnimLength("EndCameraAnimation") : 0f, _anim[Anim.ESCAPE].length));
                while(MissionManager.m_pause) {
                    yield return null;
                }
                // 动画相机复原；
                if(m_anim_camera_control != null) {
                    m_anim_camera_control.exiting();
                }
                cameraAnimPlay = true;
                // 使玩家能够重新操作；
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                // 恢复跑酷；
                MissionManager.instance.inGame.Player.StateMachine.changeState<PlayerRunState>();
                // Removal is delayed by 2 s; Escape2 runs the same sequence with its own clip and
                // camera animation.
                Destroy(gameObject, 2);
                break;
            case AnimState.Escape2:
                playAnim = false;
                _anim.Play(Anim.ESCAPE2);
                yield return new WaitForSeconds(Mathf.Max(m_anim_camera_control != null ? m_anim_camera_control.AnimLength("EndCameraAnimation2") : 0f, _anim[Anim.ESCAPE2].length));
                while(MissionManager.m_pause) {
                    yield return null;
                }
                // 动画相机复原；
                if(m_anim_camera_control != null) {
                    m_anim_camera_control.exiting();
                }
                cameraAnimPlay = true;
                // 使玩家能够重新操作；
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                // 恢复跑酷；
                MissionManager.instance.inGame.Player.StateMachine.changeState<PlayerRunState>();
                Destroy(gameObject, 2);
                break;
        }
    }

    /// <summary>
    /// 被击中次数增加。
    /// </summary>
    public void BeShotCountChange() {
        animState = AnimState.Down;
        beShotCount++;
        // Stopping the running step matters, because that step would otherwise overwrite animState
        // when it finishes.
        StopAllCoroutines();
        playAnim = true;
        if(quad.transform.parent.gameObject.activeSelf) {
            quad.transform.parent.gameObject.SetActive(false);
        }
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Fight_Star", false);
    }

    /// <summary>
    /// 外部接口，被击中，做一些改变。
    /// </summary>
    public void BeShotByPlayer() {
        // Only sets animState; it does not stop the running step, which assigns its own next state
        // when it ends.
        animState = AnimState.BeShot;
    }

    /// <summary>
    /// 光圈展示及设置。
    /// </summary>
    private void QuadRotateControl() {
        // The ring is turned toward the follow camera only when it is shown, and it is not
        // re-aimed while it stays visible.
        if(!quad.transform.parent.gameObject.activeSelf) {
            quad.transform.parent.gameObject.SetActive(true);
            quad.transform.parent.LookAt(MissionManager.instance.inGame.Player.FollowCamera.transform);

        }

        SetFightStar();
    }

    /// <summary>
    /// 设置游戏界面的星星风扇。
    /// </summary>
    private void SetFightStar() {
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Fight_Star", true);
        // A reference to a destroyed enemy compares equal to null in Unity, so a later enemy takes
        // over the panel.
        if(MonoSingleton<UIManager>.Instance.GetUI<UIFightStar>("UI_Fight_Star").shotByPlayerEnemy == null) {
            MonoSingleton<UIManager>.Instance.GetUI<UIFightStar>("UI_Fight_Star").shotByPlayerEnemy = this;
        }
    }

    /// <summary>
    /// 外部接口，获取被射击次数。
    /// </summary>
    /// <returns>被射击次数。</returns>
    public int GetBeShotCount() {
        return beShotCount;
    }

    /// <summary>
    /// 外部接口，获取最大成功受击次数。
    /// </summary>
    /// <returns>最大成功受击次数。</returns>
    public int GetMaxBeShotCount() {
        return maxBeShotCount;
    }

    /// <summary>
    /// 外部接口，获取人头位置。
    /// </summary>
    /// <returns>人头位置。</returns>
    public Vector3 GetHeadPosition() {
        // The ring quad's position stands for the head.
        return quad.transform.position;
    }

    /// <summary>
    /// 外部接口，获取攻击时间。
    /// </summary>
    /// <returns></returns>
    public float GetAttackDurationTime() {
        return attackDurationTime;
    }
}
