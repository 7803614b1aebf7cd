/*
 * Pooled projectile thrown from the player at the boss. PlayerAttack arms it with a damage value.
 * Each frame it then flies toward the target on a flattening arc until within 5 units of it on z,
 * where it calls UnderAttack and hides itself.
 */
using UnityEngine;

public class PlayerAttackBoss : MonoBehaviour
{
    private GameObject target;
    Transform _trans;
    bool isAttack = false;
    private float distanceToTarget;
    float speed = 50;
    float arcAngle = 30;
    int damage = 1;

    public PlayerAttackBoss() {
    }

    void Awake()
    {
        _trans = transform;
    }

    void Update()
    {
        if (isAttack)
        {
            Translate();
        }
    }
    void Translate()
    {
        if (target != null)
        {
            if (transform.position.z - target.transform.position.z > 5)
            {

                if (distanceToTarget <= 0f)
                    distanceToTarget = Vector3.Distance(transform.position, target.transform.position);

                Vector3 targetPos = target.transform.position;

                transform.LookAt(targetPos);

                // Pitches up by 30 degrees times the remaining fraction of the start distance,
                // e.g. 15 at halfway, so the arc flattens near the boss.
                float normalizedPosition = Mathf.Min(1.0f, Vector3.Distance(transform.position, targetPos) / distanceToTarget);
                var angle = normalizedPosition * arcAngle;
                transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42.0f, 42.0f), 0, 0);
                float distance = Vector3.Distance(transform.position, target.transform.position);
                // The step is capped at the remaining distance, so it never overshoots.
                _trans.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, distance));
            }
            else
            {
                target.GetComponent<BossMoveCtrl>().UnderAttack(damage);
                isAttack = false;
                Global.HideOrAppear(_trans, false);
            }
        }
    }
    //玩家攻击boss
    public void PlayerAttack(int amount)
    {
        isAttack = true;
        damage = amount;
        distanceToTarget = 0f; // measured again from where this attack starts
    }
    /// <summary>
    /// Without an argument it looks up the object tagged Boss.
    /// </summary>
    public void SetTarget(GameObject go=null)
    {
        if (go != null)
        {
            target = go;
        }
        else
        {
            target = GameObject.FindGameObjectWithTag("Boss");
        }
    }
}
