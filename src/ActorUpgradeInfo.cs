/*
 * Holds one level's row of the actor_exp CSV: costs, display fields, skill texts and the 11
 * attribute values that ActorInfo.upgrade copies in. parse reads the columns in a fixed order, so
 * the CSV layout and this method must change together.
 */
using UnityEngine;

/// <summary>
/// <actor_exp>
/// 	<!--id,等级,消耗类型,金币消耗,钻石消耗,称号,品质,插画,技能,技能类型,攻击力,初始血量,技能ICON图标,技能1ICON,技能1说明-->
/// 	<!--技能2ICON,技能2说明,技能3ICON,技能3说明,技能4ICON,技能4说明,标控复盖时间,跳跃力(单位：倍),下滑力(单位：倍),技能cd,技能时间-->
/// 	<actor id="1" level="0" cost_type="2" coin_cost="0"	gems_cost="0" title="无双量子无人机" quality="a" illustration="" skillIcon1="skill_06" skill1="无目行者" skillExplain1="召唤【战损克蟹】对血量较多的妖精进行冲撞，伤害【除三叶妖、土蛇妖】类妖精以外。"  skillIcon2="skill_02" skill2="机械精灵" skillExplain2="召唤【小宠物】对最近妖精进行发射子弹，伤害【除甲壳妖、毒蝎妖】类妖精以外。"  skillIcon3="skill_05" skill3="光帜行者" skillExplain3="在指挥官身后召唤【小宠物】，对指挥官周围妖精两次射击。子弹到达的4个散射范围均有伤害"  skillIcon4="skill_01" skill4="愈疗行者" skillExplain4="转变成【工程师】瞬间移动到血量最多的【战损克蟹】身上，顺着爬行轨迹追击指挥官，同时释放【触手】，对触手周边的【妖精】进行拉伸缠绕，【触手】结束后 ，解除所有限制住指挥官的【妖精】，【战损克蟹】会重新进入【无目行者】。"  skill_type="0" attr_add_time="15" atk="200" hp="1000" hp_factor="100" fire_speed="500" jump_factor="1.5" slide_factor="1.5" skill_cd="5" skill_time="3" />
/// </actor_exp>
/// </summary>

public class ActorUpgradeInfo
{
	/// <summary>
	/// Key under which ActorExpDefManager stores this row for the actor; it also becomes the
	/// actor's level after an upgrade.
	/// </summary>
	public int m_level;
	public string m_title;
	public string m_illustration;
	/// <summary>
	/// Bit flags read by ActorInfo.upgrade: 1 charges m_coin_cost, 2 charges m_gems_cost, and 3
	/// charges both.
	/// </summary>
	public short m_cost_type;
	public int m_coin_cost;
	public int m_gems_cost;
	public string m_quality;
	/// <summary>
	/// Kept as the raw column text; nothing here converts it to a number.
	/// </summary>
	public string m_prop_add_time;
	public float[] m_attrs = new float[11];			// 描述实体的属性（下标参考 Const.def.csv）

	//*********************************************************

	public ActorUpgradeInfo (){
	}

	/// <summary>
	/// Parse the specified _file and _row.
	/// </summary>

	public bool parse( CsvFile _file, int _row )
	{
		string tStrTmp;
		
		// Starts at column 1 because column 0 is the actor id, which ActorExpDefManager reads
		// itself to group rows. The layout is 1 level, 2 cost type, 3 coins, 4 gems, 5 title, 6
		// quality, 7 illustration, 8 to 15 the skill icon and name pairs, and 16 the attribute add
		// time.
		int tColIdx = 1;
		
		//等级
		tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
		m_level = Misc.toInt( tStrTmp );

		tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
		m_cost_type = Misc.toShort( tStrTmp );

		tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
		m_coin_cost = Misc.toInt( tStrTmp );

		tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
		m_gems_cost = Misc.toInt( tStrTmp );

		//称号
		m_title = _file.GetDataByRowAndCol (_row, tColIdx++);

		//品质
		m_quality = _file.GetDataByRowAndCol (_row, tColIdx++);
		
		//插画
		m_illustration = _file.GetDataByRowAndCol (_row, tColIdx++);

		//ICON1
		skillIcon1 = _file.GetDataByRowAndCol (_row, tColIdx++);
		//Skill1 
		skill1 = _file.GetDataByRowAndCol (_row, tColIdx++);

		//ICON2
		skillIcon2 = _file.GetDataByRowAndCol (_row, tColIdx++);
		//Skill2
		skill2 = _file.GetDataByRowAndCol (_row, tColIdx++);

		//ICON3 
		skillIcon3 = _file.GetDataByRowAndCol (_row, tColIdx++);
		//Skill3 
		skill3 = _file.GetDataByRowAndCol (_row, tColIdx++);

		//ICON4
		skillIcon4 = _file.GetDataByRowAndCol (_row, tColIdx++);
		//Skill4 
		skill4 = _file.GetDataByRowAndCol (_row, tColIdx++);

		//属性增量时间
		m_prop_add_time = _file.GetDataByRowAndCol (_row, tColIdx++);

		//属性列表
		for( int ii = 0, sum = 11; ii < sum; ii++ ){
			// The 11 attributes fill columns 17 to 27 in index order.
			tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
			m_attrs[ii] = Misc.toFloat( tStrTmp );
		}

		//Skill1
		skill1explain = _file.GetDataByRowAndCol (_row, tColIdx++);
		// The explanation and content pairs for skills 1 to 4 take columns 28 to 35.
		skill1content = _file.GetDataByRowAndCol (_row, tColIdx++);

		//Skill2
		skill2explain = _file.GetDataByRowAndCol (_row, tColIdx++);
		skill2content = _file.GetDataByRowAndCol (_row, tColIdx++);

		//Skill3
		skill3explain = _file.GetDataByRowAndCol (_row, tColIdx++);
		skill3content = _file.GetDataByRowAndCol (_row, tColIdx++);

		//Skill4
		skill4explain = _file.GetDataByRowAndCol (_row, tColIdx++);
		skill4content = _file.GetDataByRowAndCol (_row, tColIdx++);

		// Returns true whenever it gets this far, with no check on the level value, so the caller
		// keeps every row that reaches here.
		return true;
	}

	//skillIcon1
	public string skillIcon1{ get; private set;}
	//Skill1
	public string skill1{ get; private set;}
	//skill1explain
	public string skill1explain{ get; private set;}
	public string skill1content{ get; private set;}

	//skillIcon2
	public string skillIcon2{ get; private set;}
	//Skill2
	public string skill2{ get; private set;}
	//Skill2Explain
	public string skill2explain{ get; private set;}
	public string skill2content{ get; private set;}

	//skillIcon3
	public string skillIcon3{ get; private set;}
	//Skill3
	public string skill3{ get; private set;}
	//Skill3Explain
	public string skill3explain{ get; private set;}
	public string skill3content{ get; private set;}

	//skillIcon4
	public string skillIcon4{ get; private set;}
	//Skill4
	public string skill4{ get; private set;}
	//Skill4Explain
	public string skill4explain{ get; private set;}
	public string skill4content{ get; private set;}
}
