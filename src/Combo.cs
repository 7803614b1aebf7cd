/*
 * Counts hits into a combo. setComboCount raises the count, shows the combo UI from the second hit
 * on, and passes count − 1 to the level model's ghost score. Update drops the combo after 5
 * unpaused seconds.
 */
using UnityEngine;

/// <summary>
/// 此类用于处理敲打敌人的combo
/// </summary>
public class Combo : MonoBehaviour
{	
	/// <summary>
	/// 是否进入到敲打状态
	/// </summary>
	private bool isCombo = false;
	
	/// <summary>
	/// 计时器
	/// </summary>
	private float timer = 0;

	/// <summary>
	/// 敲击的数量
	/// </summary>
	private int combonum = 0;
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{

	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
		if(isCombo)
		{
			// Time spent while MissionManager.m_pause is set does not count toward the 5-second
			// reset.
			if (!MissionManager.m_pause)
				timer += Time.deltaTime;
			if(timer > 5)
			{
				isCombo = false;
				timer = 0;
				combonum = 0;
			}
		}
	}
	
	/// <summary>
	/// 判断是否能显示combo
	/// </summary>
	public void combo()
	{
		if(!isCombo)
		{
			isCombo = true;
		}

		// The second hit shows 1; the 5-second window restarts only when a combo is shown, so it
		// opens on the first hit.
		if(combonum > 1 && isCombo)
		{
			MonoSingleton<UIManager>.Instance.ShowCombo(combonum - 1, COMBO_TYPE.COMBO_KICKMOUSE);
			timer = 0;
		}
	}
	
	/// <summary>
	/// 播放combo进行计时器统计
	/// </summary>
	public void setComboCount()
	{
		//统计相应的计时器和结果
		combonum++;
		
		combo();
		MissionManager.instance.inGame.Player.LevelModel.ComboGhostScore(combonum - 1);
	}
}
