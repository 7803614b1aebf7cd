/*
 * Shows a tip on the loading screen. The first Update after Start fills the label by game mode: in
 * mission mode a line for the current mission comes from the MissionInfo text resource, and other
 * modes get a fixed text. It then replays the label's alpha tween once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILoadingInfo : UIScene
{
	UILabel m_Label;
	TweenAlpha labelTweAlp;

	/// <summary>
	/// Stays false until InputMyInfo has run, so the text and the fade are applied only once per
	/// instance.
	/// </summary>
	bool isLoading;
	Dictionary<int, string> m_LoadingInfo = new Dictionary<int, string>();
	protected override void Start()
	{
		base.Start();
		m_Label = Global.FindChild<UILabel>(transform, "Label");
		labelTweAlp = m_Label.GetComponent<TweenAlpha>();
	}
	void InputMyInfo()
	{
		if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MISSION)
		{
			m_Label.text = LoadInfo();
		}
		else if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_ENDLSS)
		{
			m_Label.text = "在无尽模式中，需要巧妙的躲避各种障碍物获得更高的积分和奖励，随着跑动距离越来越远，速度也会越来越快。巧妙的拾取道路中的飞行器以及火箭可以更安全的度过障碍！关键时刻使用护盾也是一个很好的方法，护盾可以避免一次碰撞造成的伤害。合理的使用道具，巧妙的躲避障碍，一定可以在无尽模式中获得高积分进入排行榜！";
		}
		else
		{
			m_Label.text = "百万大放送，玩游戏送话费！收集足够的入场券可以进入话费酷跑模式，收集散落的话费卡达到100元后，就可以兑换百元充值卡，机会多多不容错过！更有神秘转盘保底行动，没收集满还可以通过转盘赚取话费！玩游戏送话费，探险人生没有遗憾！";
		}
		labelTweAlp.ResetToBeginning();
		labelTweAlp.PlayForward();
		isLoading = true;
	}
	protected override void Update()
	{
		if (!isLoading)
		{
			InputMyInfo();
		}
	}
	string LoadInfo()
	{
		string info = "错误";
		// The table is parsed only on the first call. Each entry is split on a double quote, so an
		// entry 3"Jump early maps id 3 to Jump early. A repeated id throws from Add.
		if (m_LoadingInfo.Count == 0)
		{
			string text = Resources.Load("MissionInfo").ToString();
			string[] entries = text.Split('#');
			foreach (string entry in entries)
			{
				m_LoadingInfo.Add(int.Parse(entry.Split('"')[0]), entry.Split('"')[1]);
			}
		}
		// An id missing from the table falls back to the same error text the method started with.
		if (!m_LoadingInfo.TryGetValue(MissionManager.instance.getCurrentMissionId(), out info))
		{
			info = "错误";
		}
		return info;
	}
}
