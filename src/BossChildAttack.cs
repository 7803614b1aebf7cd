/*
 * Moves a spawned minion and lets it hit the player, with behaviour split by whether the current
 * mission uses boss control. In boss missions it targets the Player and runs along the target's
 * forward axis. On touching a Player-tagged collider it calls TryKill and deactivates itself.
 * Otherwise it lives three seconds and heads by m_target_position. Near the player it may call
 * TryKill before deactivating. Movement uses speed, which stays 0 until Speed is set.
 */
using UnityEngine;

public class BossChildAttack : MonoBehaviour
{
    Transform targetTrans;
    Transform _trans;
    Animation anim;
    //移动速度
    int speed;
    public int Speed
    {
        set
        {
            // Values below 1 fall back to 50, so 0 or -3 both give a speed of 50.
            if (value < 1)
            {
                speed = 50;

            }
            else
            {
                speed = value;
            }
        }
    }
    void Awake()
    {
        _trans = transform;
        if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
        {
            anim = GetComponentInChildren<Animation>();
            SetTarget();

            // Objects whose name contains this text get their collider center and first child
            // raised by one unit.
            if (name.Contains("Mod_Monster_03childe"))
            {
                GetComponent<BoxCollider>().center = Vector3.up;
                transform.GetChild(0).localPosition = Vector3.up;
            }
        }
        else
        {
            Destroy(gameObject, 3);
        }

    }
    void Update()
    {
        if (!MissionManager.m_pause)
        {
            if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
            {
                // Moves along the direction the target faces, not toward the target, with the run
                // clip at twice its speed.
                _trans.position += targetTrans.forward * speed * Time.deltaTime;
                AnimationPlay("run", 2);
            }
            else
            {
                Vector3 dir = (_trans.position - m_target_position).normalized;
                _trans.forward = Vector3.Cross(_trans.right, dir).normalized;
                _trans.position = _trans.position + _trans.forward * speed * Time.deltaTime;
                if (Mathf.Abs(Vector3.Distance(_trans.position, MissionManager.instance.inGame.Player.transform.position)) < 5)
                {
                    // Random.Range with ints excludes 100, so values 0 to 5 out of 0 to 99 give a
                    // 6% chance.
                    if (Random.Range(0,100) <= 5)
                    {
                        MissionManager.instance.inGame.Player.TryKill();
                    } 
                    // Deactivates within 5 units whether or not the kill was attempted.
                    this.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
            {
                AnimationPlay("idle");
            }
        }


    }
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if ( MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
            {
                Player player = col.GetComponent<Player>();
                player.TryKill();
                this.gameObject.SetActive(false);
            }
        }
    }
    void AnimationPlay(string animName, float speed = 1)
    {
        if (anim == null)
        {
            return;
        }
        // Restarts only when the clip is not playing, so calling every frame keeps it running
        // without resets; speed is set only at that start.
        if (!anim.IsPlaying(animName))
        {
            anim.Play(animName);
            anim[animName].speed = speed;
        }
    }
    /// <summary>
    /// 如果传null或者不传，自动设置目标为Player
    /// </summary>
    /// <param name="trans"></param>
    public void SetTarget(Transform trans = null)
    {
        if (trans == null)
        {
            targetTrans = GameObject.FindGameObjectWithTag("Player").transform;
        }
        else
        {
            targetTrans = trans;
        }
    }

    private Vector3 m_target_position;//挡弹簧的目标位置
    /// <summary>
    /// 设置挡弹簧的目标位置
    /// </summary>
    /// <param name="position"></param>
    public void setTargetPosition(Vector3 position)
    {
        m_target_position = position;
    }
}
