using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <actor_exp>
/// 	<!--id,等级,消耗类型,金币消耗,钻石消耗,称号,品质,插画,技能,技能类型,攻击力,初始血量,技能ICON图标,技能1ICON,技能1说明-->
/// 	<!--技能2ICON,技能2说明,技能3ICON,技能3说明,技能4ICON,技能4说明,标控复盖时间,跳跃力(单位：倍),下滑力(单位：倍),技能cd,技能时间-->
/// 	<actor id="1" level="0" cost_type="2" coin_cost="0"	gems_cost="0" title="无双量子无人机" quality="a" illustration="" skillIcon1="skill_06" skill1="无目行者" skillExplain1="召唤【战损克蟹】对血量较多的妖精进行冲撞，伤害【除三叶妖、土蛇妖】类妖精以外。"  skillIcon2="skill_02" skill2="机械精灵" skillExplain2="召唤【小宠物】对最近妖精进行发射子弹，伤害【除甲壳妖、毒蝎妖】类妖精以外。"  skillIcon3="skill_05" skill3="光帜行者" skillExplain3="在指挥官身后召唤【小宠物】，对指挥官周围妖精两次射击。子弹到达的4个散射范围均有伤害"  skillIcon4="skill_01" skill4="愈疗行者" skillExplain4="转变成【工程师】瞬间移动到血量最多的【战损克蟹】身上，顺着爬行轨迹追击指挥官，同时释放【触手】，对触手周边的【妖精】进行拉伸缠绕，【触手】结束后 ，解除所有限制住指挥官的【妖精】，【战损克蟹】会重新进入【无目行者】。"  skill_type="0" attr_add_time="15" atk="200" hp="1000" hp_factor="100" fire_speed="500" jump_factor="1.5" slide_factor="1.5" skill_cd="5" skill_time="3" />
/// </actor_exp>
/// </summary>

public class ActorExpDef
{
	public Dictionary<int, ActorUpgradeInfo> m_infos = new Dictionary<int, ActorUpgradeInfo>();
	
	//*********************************************************

	public ActorExpDef (){
	}

	/// <summary>
	/// Get upgrade information depend on level.
	/// </summary>
	private ActorUpgradeInfo getUpgradeInfo( int _level ){
		if( _level >= 0 && m_infos.ContainsKey(_level)){
			return m_infos[_level];
		}

		return null;
	}

}
