using UnityEngine;

/// <summary>
/// <actor_info>
/// 	<!--id,名称,图标,模型,类型,等级,称号,品质,插画,技能,技能类型,攻击力,初始血量,血量计算公式,标控复盖时间,跳跃力(单位：倍),下滑力(单位：倍),技能cd,技能时间-->
/// 	<actor id="1" name="指挥官" icon="role_icon_4" modle="role_4" type="0" level="0" title="无双量子无人机" quality="a" illustration="" skillIcon1="skill_06" skill1="无目行者" skillIcon2="skill_02" skill2="机械精灵" skillIcon3="skill_05" skill3="光帜行者" skillIcon4="skill_01" skill4="愈疗行者" skill_type="0" atk="200" hp="1000" hp_factor="100" superpose_time="0.5" jump_factor="1.0" slide_factor="1.0" skill_cd="5" skill_time="3" />
/// 	<actor id="2" name="机械犬娜奇" icon="role_icon_2" modle="role_2" type="1" level="0" title="近战无人机" quality="b" illustration="" skillIcon1="skill_04" skill1="智能攻击" skillIcon2="skill_07" skill2="小炮艇" skillIcon3="skill_08" skill3="机械核心" skillIcon4="" skill4="" skill_type="0" atk="130" hp="650" hp_factor="100" superpose_time="3" fire_speed="500" jump_factor="1.5" slide_factor="1.5" skill_cd="5" skill_time="3" />
/// 	<actor id="3" name="狙击师白" icon="role_icon_1" modle="role_1" type="1" level="1" title="远程无人机" quality="c" illustration="" skillIcon1="skill_03" skill1="冰冻子弹" skillIcon2="skill_07" skill2="小炮艇" skillIcon3="skill_08" skill3="机械核心" skillIcon4="" skill4="" skill_type="1" atk="70" hp="350" hp_factor="100" superpose_time="3" fire_speed="500" jump_factor="1.5" slide_factor="1.5" skill_cd="5" skill_time="3" />
/// 	<actor id="4" name="破坏者芙洛斯" icon="role_icon_3" modle="role_3" type="1" level="1" title="多维度无人机" quality="b" illustration="" skillIcon1="skill_07" skill1="小炮艇" skillIcon2="skill_08" skill2="机械核心" skillIcon3="skill_09" skill3="奥术支配" skillIcon4="skill_10" skill4="奥术核心" skill_type="2" atk="110" hp="550" hp_factor="100" superpose_time="3" fire_speed="500" jump_factor="1.5" slide_factor="1.5" skill_cd="5" skill_time="3" />
/// </actor_info>
/// </summary>

public class ActorDef {

	public int m_id = 0;								// 实体编号
	public string m_name;								// 实体名称

	public string m_icon_name;							// 实体ICON名称
	public string m_modle_name;							// 实体模型名称

	public string m_quality;							// 赛车品质，爱（白色、绿色、蓝色、紫色、橙色、红色）

	public short m_type;								// 鱼人类型
	public int m_level;									// 鱼人等级

	public string m_title;								// 实体称号
	public string m_illustration;						// 插画（图片名称）

	public string skillIcon1;							// 技能ICON图标
	public string skill1;								// 技能1
	public string skillIcon2;							// 技能ICON图标
	public string skill2;								// 技能2
	public string skillIcon3;							// 技能ICON图标
	public string skill3;								// 技能3
	public string skillIcon4;							// 技能ICON图标
	public string skill4;								// 技能4

	public int m_skill_type = 0;						// 技能类型（0：钢铁侠自动游弋炮艇 ，1：月之女神反方向攻击 ，2：战场猎手正后方攻击 ）不同技能表现不同

	public int m_max_level = 5;							// 最大等级

	//**********属性列表************

	public float[] m_attrs = new float[11];			// 描述实体的属性（下标参考 Const.def.csv）

	//**********属性列表************

	/// <summary>
	/// Initializes a new instance of the <see cref="ActorDef"/> class.
	/// </summary>

	public ActorDef ()
	{

	}

	/// <summary>
	/// Parse the specified _file and _row.
	/// </summary>

	public bool parse( CsvFile _file, int _row)
	{
		string tStrTmp;

		int tColIdx = 0;
		
		//编号
		tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
		m_id = Misc.toInt( tStrTmp );
		if( m_id > 0 ){
			//名称
			m_name = _file.GetDataByRowAndCol (_row, tColIdx++);

			//类型
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_type = Misc.toShort( tStrTmp );

			//等级
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_level = Misc.toInt( tStrTmp );

			//ICON名称
			m_icon_name = _file.GetDataByRowAndCol (_row, tColIdx++);

			//模型名称
			m_modle_name = _file.GetDataByRowAndCol (_row, tColIdx++);

			//称号
			m_title = _file.GetDataByRowAndCol (_row, tColIdx++);

			//品质
			m_quality = _file.GetDataByRowAndCol (_row, tColIdx++);

			//插画
			m_illustration = _file.GetDataByRowAndCol (_row, tColIdx++);

			//技能1ICON
			skillIcon1 = _file.GetDataByRowAndCol (_row, tColIdx++);
			//技能1说明
			skill1 = _file.GetDataByRowAndCol (_row, tColIdx++);
			
			//技能2ICON
			skillIcon2 = _file.GetDataByRowAndCol (_row, tColIdx++);
			//技能2说明
			skill2 = _file.GetDataByRowAndCol (_row, tColIdx++);
			
			//技能3ICON
			skillIcon3 = _file.GetDataByRowAndCol (_row, tColIdx++);
			//技能3说明
			skill3 = _file.GetDataByRowAndCol (_row, tColIdx++);
			
			//技能4ICON
			skillIcon4 = _file.GetDataByRowAndCol (_row, tColIdx++);
			//技能4说明
			skill4 = _file.GetDataByRowAndCol (_row, tColIdx++);
			
			//技能类型
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_skill_type = Misc.toInt( tStrTmp);

			//属性列表
			for( int ii = 0, sum = 11; ii < sum; ii++ ){
				tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
				m_attrs[ii] = Misc.toFloat( tStrTmp );
			}

			return true;
		}

		return false;
	}
}
