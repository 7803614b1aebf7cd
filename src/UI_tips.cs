/*
 * Plays floating reward messages over a fixed set of child labels, each paired with a position
 * tween and an alpha tween at the same index. Every PopUpTips variant first calls Reset, which
 * rewinds the tweens, moves the labels to Global.HidePos and stops any running sequence. A variant
 * then either shows one message at once or starts a coroutine that cycles through the label slots
 * at a fixed interval and finally invokes callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_tips : UIScene
{
	private UILabel[] lab_tips;
	private TweenPosition[] tp_tips;
	private TweenAlpha[] ta_tips;
	
	/// <summary>
	/// The next label slot to use. It wraps to 0 and persists across calls, so a new sequence
	/// continues from where the last one stopped.
	/// </summary>
	int index = 0;

    public CallBackDelegate callback;
    
	// Use this for initialization
	protected override void Awake()
	{
		// The three arrays are matched by index, so the hierarchy needs one TweenPosition and one
		// TweenAlpha per label, found in the same order.
		lab_tips = GetComponentsInChildren<UILabel>();
		tp_tips = GetComponentsInChildren<TweenPosition>();
		ta_tips = GetComponentsInChildren<TweenAlpha>();
	
		Reset();
	}

	public void PopUpTips(string[] str, int[] counts)
    {
		Reset();
		
		StartCoroutine(IE_popUP(str, counts));
	}
	
    public void PopUpTips(List<string> str, List<int> counts = null, bool fulltips = false)
    {
        Reset();

        if (fulltips)
        {
            // Full tips show the raw text without counts, so counts is not passed on.
            StartCoroutine(IE_popUPFullTips(str, null));
        }
        else
        {
            StartCoroutine(IE_popUP(str, counts));
        }
    }

	public void PopUpTips(string str, int counts)
	{
		string[] strs = new string[1] { str };
		int[] cs = new int[1] { counts };
		
		Reset();
		
		StartCoroutine( IE_popUP(strs, cs) );
	}
	
	public void PopUpTips(string str)
    {
        Reset();
		
		// Always uses the first slot and leaves index unchanged.
		lab_tips[0].text = str;
		
		tp_tips[0].ResetToBeginning();
		tp_tips[0].PlayForward();
		ta_tips[0].ResetToBeginning();
		ta_tips[0].PlayForward();
		
	}
	
	public void NivicePopUpTips(string str)
	{
        Reset();
		
		// Always uses the last slot and leaves index unchanged.
		lab_tips[lab_tips.Length-1].text = str;
		
		tp_tips[tp_tips.Length-1].ResetToBeginning();
		tp_tips[tp_tips.Length-1].PlayForward();
		ta_tips[ta_tips.Length-1].ResetToBeginning();
		ta_tips[ta_tips.Length-1].PlayForward();
	}
	
	/// <summary>
	/// 协程弹出提示信息.
	/// </summary>
	/// <param name="str">String.</param>
	/// <param name="counts">Counts.</param>
	IEnumerator IE_popUP(string[] str, int[] counts)
	{
		for(int i = 0; i < str.Length; ++i)
		{
			lab_tips[index].text = "恭喜获得 " + str[i] + "  X" + counts[i].ToString();
			tp_tips[index].ResetToBeginning();
			tp_tips[index].PlayForward();
			ta_tips[index].ResetToBeginning();
			ta_tips[index].PlayForward();
				
			++index;
			// With three labels, five items use slots 0, 1, 2, 0 and 1, so a message can reuse a
			// label that is still animating.
			if(index >= lab_tips.Length)
			{
				index = 0;
			}
				
			yield return new WaitForSeconds(0.4f);
		}

        if (callback != null)
        {
            callback();
        }
        // callback is cleared after it runs, so it fires once; the List overloads leave it
        // assigned.
        callback = null;
	}
	
	IEnumerator IE_popUP(List<string> str, List<int> counts)
	{
		for(int i = 0; i < str.Count; ++i)
		{
			lab_tips[index].text = "恭喜获得 " + str[i] + (counts == null ? "" : "  X" + counts[i].ToString());
			tp_tips[index].ResetToBeginning();
			tp_tips[index].PlayForward();
			ta_tips[index].ResetToBeginning();
			ta_tips[index].PlayForward();
			
			++index;
			if(index >= lab_tips.Length)
			{
				index = 0;
			}
			
			yield return new WaitForSeconds(0.4f);
			
		}

        if (callback != null)
        {
            callback();
        }
	}

    IEnumerator IE_popUPFullTips(List<string> str, List<int> counts = null)
    {
        for (int i = 0; i < str.Count; ++i)
        {
            lab_tips[index].text = str[i];
            tp_tips[index].ResetToBeginning();
            tp_tips[index].PlayForward();
            ta_tips[index].ResetToBeginning();
            ta_tips[index].PlayForward();

            ++index;
            if (index >= lab_tips.Length)
            {
                index = 0;
            }

            // The spacing is longer than the 0.4 seconds in IE_popUP, and an extra second passes
            // before the callback.
            yield return new WaitForSeconds(0.6f);

        }

        yield return new WaitForSeconds(1f);
        if (callback != null)
        {
            callback();
        }
    }
	
	
	private void Reset()
	{
		if(lab_tips != null)
		{
			for(int i = 0; i < lab_tips.Length; ++i)
			{
				tp_tips[i].ResetToBeginning();
				ta_tips[i].ResetToBeginning();
				lab_tips[i].transform.localPosition = Global.HidePos;
			}
		}
		
		// Stopping the coroutines cancels an unfinished sequence, so its callback never runs.
		StopAllCoroutines();
	}

    public delegate void CallBackDelegate();
}
