/*
 * Holds one row of the skill CSV, read by parse in the order id, name, explanation, trigger type,
 * skill type, distance, time, cooldown, height and speed, which are columns 0 to 9.
 */
using UnityEngine;


public class SkillDef
{
	public int m_id = 0;							// 编号
	
	public string m_skill_name;						// 技能名称
	public string m_skill_explain;					// 技能说明

	public int m_trigger_type;						// 技能触发类型（1：飞起来之后 2 发起跳之后）
	public int m_skill_type;						// 技能类型（1：钢铁侠自动游弋炮艇 ，2：月之女神反方向攻击 ，3：战场猎手正后方攻击 ）不同技能表现不同

	public float m_distance;						// 技能的作用距离		

	public float m_time;							// 作用时间
	public float m_cd;								// 作用冷却时间（单位：秒）

	public float m_height;							// 技能作用的高度
	public float m_speed;							// 技能作用的移动速度（水平速度，单位：）

	//*********************************************************

	public SkillDef ()
	{

	}

	/// <summary>
	/// Parse the specified _file and _row.
	/// </summary>

	public bool parse( CsvFile _file, int _row)
	{
		string tStrTmp;
		
		// Incremented after each read, so inserting a column here shifts every later field by one.
		int tColIdx = 0;
		
		//编号
		tStrTmp = _file.GetDataByRowAndCol( _row, tColIdx++ );
		m_id = Misc.toInt( tStrTmp );
		// A non-positive id rejects the row, leaving the other fields unread, and SkillDefManager
		// then drops it.
		if( m_id > 0 ){
			//名称
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_skill_name = Misc.toString( tStrTmp );

			//技能说明
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_skill_explain = Misc.toString( tStrTmp );

			//技能触发类型
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_trigger_type = Misc.toInt( tStrTmp );

			//技能类型
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_skill_type = Misc.toInt( tStrTmp );

			//技能作用距离
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_distance = Misc.toFloat( tStrTmp );

			//作用时间
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_time = Misc.toFloat( tStrTmp );

			//冷却时间
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_cd = Misc.toFloat( tStrTmp );

			//作用高度
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_height = Misc.toFloat( tStrTmp );
			
			//移动速度
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_speed = Misc.toFloat( tStrTmp );
			
			return true;
		}
		
		return false;
	}
}
