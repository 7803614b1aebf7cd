/*
 * Controls a camera parented to the boss: while isRun is set, each LateUpdate follows the target's
 * z position from a fixed offset and angle. BossShow and BossQTE stop following and play camera
 * animations. BossDeath, also raised by the target's BossMoveCtrl once subscribed, eases the
 * camera toward a fixed local point while it looks at the boss head for three seconds. LateUpdate
 * reads target, so SetTarget must run before isRun is set.
 */
using UnityEngine;
using System.Collections;

public class BossCam : MonoBehaviour
{
    Transform target;
    Transform bossTrans;
    Transform bossHead;
    Transform _trans;
    BossMoveCtrl bossMoveCtrl;
    public bool isRun;

    Vector3 runPos = new Vector3(-6f, 7, 20);
    Vector3 shakeAngle;
    Vector3 runEulerAngles = new Vector3(12f, 165.59f, 0);             
    private void Awake()
    {
        _trans = transform;
        bossTrans = _trans.parent;
        bossHead = bossTrans.FindChild("BossHead");

    }
    private void LateUpdate()
    {
        if (isRun)
        {
            Vector3 runTarget = runPos;
            // Only z tracks the target; x and y stay at the runPos values.
            runTarget.z = target.position.z + runPos.z;
            // The factor 2 / distance moves about 2 units per frame: 10 units away gives t = 0.2,
            // and within 2 units t reaches 1 so the camera lands on runTarget.
            _trans.position = Vector3.Lerp(_trans.position, runTarget, 2 / Vector3.Distance(_trans.position, runTarget));
            _trans.localEulerAngles = runEulerAngles;
        }
    }
    public void SetTarget(Transform tr)
    {
        // Returning on the same transform keeps BossDeath from being subscribed twice.
        if (tr == target)
        {
            return;
        }
        target = tr;
        if (target.GetComponent<BossMoveCtrl>())
        {
            bossMoveCtrl = target.GetComponent<BossMoveCtrl>();
            bossMoveCtrl.BossDeath += BossDeath;
        }
    }
    public void BossShow()
    {
        Show();
        isRun = false;
    }
    //测试启用
    public void SetEnable(bool enable = true)
    {

        camera.enabled = enable;
        if (enable)
        {
            _trans.localPosition = Camera.main.transform.localPosition;
        }
    }
    private void Show()
    {
        animation.Play("BossCameAnim");
        animation["BossCameAnim"].speed = 2f;
    }
    public void BossQTE()
    {
        isRun = false;
        animation.Play("BossCameAnim02");
    }
    public void BossDeath()
    {

        isRun = false;
        StartCoroutine(IE_BossDeath());
    }
    IEnumerator IE_BossDeath()
    {
        _trans.localEulerAngles = new Vector3(0, 180, 0);
        float timer = 3;
        while (timer > 0)
        {
            _trans.localPosition = Vector3.Lerp(_trans.localPosition, new Vector3(0f, 3, 20), Time.deltaTime);
            _trans.LookAt(bossHead);
            timer -= Time.deltaTime;
            yield return null;
        }
    }
}
