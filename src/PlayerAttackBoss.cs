using UnityEngine;

public class PlayerAttackBoss : MonoBehaviour
{
    private GameObject obj;
    Transform _trans;
    bool isAttack = false;
    private float distanceToTarget;
    float speed = 50;
    float angelmodu = 30;
    int damge = 1;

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
        if (obj != null)
        {
            if (transform.position.z - obj.transform.position.z > 5)
            {

                if (distanceToTarget <= 0f)
                    distanceToTarget = Vector3.Distance(transform.position, obj.transform.position);

                Vector3 targetPos = obj.transform.position;

                transform.LookAt(targetPos);

                float normalizedPosition = Mathf.Min(1.0f, Vector3.Distance(transform.position, targetPos) / distanceToTarget);
                var angle = normalizedPosition * angelmodu;
                transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42.0f, 42.0f), 0, 0);
                float distance = Vector3.Distance(transform.position, obj.transform.position);
                _trans.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, distance));
            }
            else
            {
                obj.GetComponent<BossMoveCtrl>().UnderAttack(damge);
                isAttack = false;
                Global.HideOrAppear(_trans, false);
            }
        }
    }
    //玩家攻击boss
    public void PlayerAttack(int da)
    {
        isAttack = true;
        damge = da;
        distanceToTarget = 0f; // measured again from where this attack starts
    }
    public void SetTarget(GameObject go=null)
    {
        if (go != null)
        {
            obj = go;
        }
        else
        {
            obj = GameObject.FindGameObjectWithTag("Boss");
        }
    }
}
