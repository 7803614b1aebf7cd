/*
 * Resumes play after a respawn: it unpauses the mission, clears the player's relive state and
 * effect, reactivates the tween runner, and hides itself. CountDown does the same after showing
 * three number objects, one per second. It measures time with realtimeSinceStartup, so a zero time
 * scale does not stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fennerel;
using Prime31.ZestKit;

public class InGameCountDown : Fennerel.ElementViewComponent<InGame>
{
	[SerializeField]
	private List<GameObject> _countDownNumber;

	private void OnEnable()
	{
		MissionManager.m_pause = false;
		MissionManager.instance.inGame.Player.clearReliveState ();
		MissionManager.instance.inGame.Player.Views.GetView<PlayerEffects> ().setReliveEffect(false);
		Go.instance.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}
	IEnumerator CountDown()
	{
		var countDownEndTime = Time.realtimeSinceStartup + 3f;
		var number3          = Time.realtimeSinceStartup + 1f;
		var number2          = Time.realtimeSinceStartup + 2f;
		var number1          = Time.realtimeSinceStartup + 3f;
		// For example, if started at 100 s, index 2 shows until 101, index 1 until 102 and index 0
		// until 103. _countDownNumber needs at least three entries.
		while (Time.realtimeSinceStartup < countDownEndTime)
		{
			if (Time.realtimeSinceStartup <= number3)
			{
				_countDownNumber[2].SetActive(true);
				_countDownNumber[1].SetActive(false);
				_countDownNumber[0].SetActive(false);
			}
			if (Time.realtimeSinceStartup <= number2 && Time.realtimeSinceStartup > number3)
			{
				_countDownNumber[2].SetActive(false);
				_countDownNumber[1].SetActive(true);
				_countDownNumber[0].SetActive(false);
			}
			if (Time.realtimeSinceStartup <= number1 && Time.realtimeSinceStartup > number2)
			{
				_countDownNumber[2].SetActive(false);
				_countDownNumber[1].SetActive(false);
				_countDownNumber[0].SetActive(true);
			}
			yield return null;
		}
		MissionManager.m_pause = false;
		MissionManager.instance.inGame.Player.clearReliveState ();
		MissionManager.instance.inGame.Player.Views.GetView<PlayerEffects> ().setReliveEffect(false);
		Go.instance.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}
}
