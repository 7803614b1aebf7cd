/*
 * Keeps a pet floating at an offset in the target's local space and facing a point ahead of the
 * target. It also plays a random animation clip every ten to twelve seconds. Position easing and
 * the animation timers both run in Update only while target is set. The clip list is built once in
 * Start from the Animation component.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet : MonoBehaviour {
	
	public Transform target;

    //宠物到摄像机距离参数
    public float petUp;
    public float petBack;
    public float petLeft;

    //宠物看的位置
    public float lookAt;
    
    //宠物动画
    public Animation petAnimator;

    private float period = 0f;
    private float actionPeriod = 2f;
    /// <summary>
    /// Delay before the next random clip; the inspector value sets the first delay, and after that
    /// it is re-rolled between 10 and 12 seconds.
    /// </summary>
    public float maxValue;

    private float actionElapse;
    private bool petAction;
    public float change = 0.1f;


    private List<string> m_animationClipName = new List<string>();

	// Use this for initialization
	void Start(){

        foreach (AnimationState clip in petAnimator)
        {
            m_animationClipName.Add(clip.name);
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (target != null)
        {
       
            // Working in the target's local space keeps the offsets relative to the target however
            // it moves or turns.
            Vector3 local_pos = target.InverseTransformPoint(transform.position);
      
            float x = local_pos.x;
            float y = local_pos.y;

            // Inside a ±0.2 dead band nothing moves; outside it the axis moves a fraction change
            // of the gap. Example: petLeft 1, x 2, change 0.1 gives 1.9.
            if (x > petLeft + 0.2f)
            {
                x += (petLeft - x) * change;
            }
            else if (x < petLeft - 0.2f)
            {
                x += (petLeft - x) * change;
            }

            if (y > petUp + 0.2f)
            {
                y += (petUp - y) * change;
            }
            else if (y < petUp - 0.2f)
            {
                y += (petUp - y) * change;
            }

            if (petAction == true)
            {
                actionElapse += Time.deltaTime;
                // A random clip is allowed to play for actionPeriod seconds before fading back to
                // "idle", which must exist as a clip.
                if (actionElapse > actionPeriod)
                {
                    actionElapse = 0f;
                    petAction = false;

                    petAnimator.CrossFade("idle");
                }
            }

            period += Time.deltaTime;
            if (period > maxValue)
            {
                period = 0f;

                maxValue = Random.Range(10f,12f);
                
                // The pick may land on any state found in Start, idle included.
                petAnimator.Play(m_animationClipName[Random.Range(0, m_animationClipName.Count)]);

                petAction = true;
                actionElapse = 0f;
            }

            // Depth is not eased; it snaps to petBack every frame.
            Vector3 pos = new Vector3(x, y, petBack);
            transform.position = target.TransformPoint(pos);
            transform.LookAt(target.TransformPoint(Vector3.up * lookAt + Vector3.forward * 100f));
        }
    }
}
