/*
 * Sets up a prop's scale tween. Start caches both required tweens and makes the scale tween run
 * once, over half a second, from three times unit scale.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TweenScale))]
[RequireComponent(typeof(TweenPosition))]
public class PropsAction : MonoBehaviour
{

    TweenPosition tweenPosition;
    TweenScale tweenScale;
    // Use this for initialization
    void Start()
    {
        tweenPosition = GetComponent<TweenPosition>();
        tweenScale = GetComponent<TweenScale>();
        tweenScale.from = Vector3.one * 3;
        tweenScale.duration = 0.5f;
        tweenScale.style = UITweener.Style.Once;

    }

    IEnumerator DoPropsAction()
    {
        yield return new WaitForSeconds(0.5f);
    }

}
