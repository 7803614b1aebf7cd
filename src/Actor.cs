using UnityEngine;

/// <summary>
/// 图鉴一页显示的实体数据
/// </summary>
public class Actor
{
	public string _name;			// 实体编号
	public GameObject modle;		// 界面模型
	public int level;				// 等级
	public int actorstate;			// 状态（ActorState）
	public int costtype;			// 购买消耗类型（COST_TYPE）
	public string nowAttr;			// 当前称号
	public string skillicon1;		// 技能ICON图标
	public string skillicon2;
	public string skillicon3;
	public string skillicon4;
}
