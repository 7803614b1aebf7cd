/*
 * Shows a cycling set of red overlay sprites. Each Shoted call turns the next sprite on at full
 * alpha and starts CloseThis, which resets that sprite's alpha tween, waits 0.5 s, plays the tween
 * and hides the whole panel 1.2 s later. The sprite and tween arrays are paired by child order.
 */
using UnityEngine;
using System.Collections;

public class UIBreakGlass : UIScene {
    UISprite[] m_red;
    TweenAlpha[] red_tweenAlp;
    int index = 0;
    protected override void Start()
    {
        base.Start();
        m_red = GetComponentsInChildren<UISprite>();
        red_tweenAlp = GetComponentsInChildren<TweenAlpha>();
    }
    public void Shoted()
    {
        m_red[index].gameObject.SetActive(true);
        m_red[index].alpha=1;
        StartCoroutine(CloseThis(index));
        // With three sprites, successive calls use indexes 0, 1, 2 and then 0 again.
        if (++index >= m_red.Length)
        {
            index = 0;
        }
    }

    public IEnumerator CloseThis(int shown)
    {
        red_tweenAlp[shown].ResetToBeginning();
        yield return new WaitForSeconds(0.5f);
        red_tweenAlp[shown].PlayForward();
        yield return new WaitForSeconds(1.2f);
        gameObject.SetActive(false);
    }
}
