/*
 * Plays the chest-opening sequence as a singleton. Awake caches the chest Animation and the
 * UIAward object and hides itself. ChestOpenAnimation shows the chest and turns off the parent
 * UICamera to block input. The coroutine waits half a second, plays "Open" to its end, then swaps
 * the chest for the award and turns input back on.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 玩家获得道具，宝箱打开动画
/// </summary>
public class UIChestOpen : MonoSingleton<UIChestOpen>
{
	private Animation chestAni;
	private Transform _trans;
	private Transform go_uiaward;

	private UICamera uicam;
	
	public float timer = 0.05f;

	void Awake ()
	{
		_trans = transform;

		chestAni = Global.FindChild<Animation>(_trans, "Mod_Collect_00");

		go_uiaward = FindObjectOfType<UIAward>().transform;

		Global.HideOrAppear(_trans, false);

		uicam = GetComponentInParent<UICamera>();
	}

	/// <summary>
	/// 播放开始动画
	/// </summary>
	public void ChestOpenAnimation()
	{
		Global.HideOrAppear(_trans, true);
		uicam.enabled = false;
		StartCoroutine("IEChestOpen");
	}

	/// <summary>
	/// 延时播放开始动画
	/// </summary>
	/// <returns>The chest open.</returns>
	IEnumerator IEChestOpen()
	{
		//等待
		yield return new WaitForSeconds(0.5f);
		//播放开始动画
		chestAni.Play("Open");
		//等待直到动画播放完毕
		while(chestAni.isPlaying){yield return null;}
		//隐藏宝箱
		Global.HideOrAppear(_trans, false);
		Global.HideOrAppear(go_uiaward, true);
		//动画防止退出
		chestAni.Play("Open");
		uicam.enabled = true;
		yield return null;
		chestAni.Stop();
	}

	void OnDisable()
	{
		// Turns input back on if the object is disabled mid-sequence.
		uicam.enabled = true;
	}
}
