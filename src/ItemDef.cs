using UnityEngine;


/// <summary>
/// <item id="1" type="0" cost_coins="60" duration_time="10.0" duration_distance="100.0" icon_name="item_1" useratio="5%" atk="1" acceleration="1" describe="" />
/// </summary>

public class ItemDef
{
	public int m_id = 0;							// 编号
	
	public string m_name;							// 名称
	public short m_type;							// 使用道具类型
	
	public int m_cost_coins;						// 花销金币数量
	public int m_cost_gems;							// 花销钻石数量

	public string m_icon_name;						// 图标              

	public float m_duration_time;					// 作用时间
	public float m_duration_distance;				// 作用距离

	public float m_atk;								// 加成攻击力
	public float m_acceleration;					// 加成赛车加速度

	//*********************************************************

	public ItemDef ()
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
			
			//道具类型
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_type = Misc.toShort( tStrTmp );

			//花费金币
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_cost_coins = Misc.toInt( tStrTmp );

			//花费钻石
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_cost_gems = Misc.toInt( tStrTmp );

			//图标名称
			m_icon_name = _file.GetDataByRowAndCol (_row, tColIdx++);
			
			//作用时间
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_duration_time = Misc.toFloat( tStrTmp );
			
			//作用距离
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_duration_distance = Misc.toFloat( tStrTmp );
			
			//加成攻击力
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_atk = Misc.toFloat( tStrTmp );
			
			//加成赛车加速度
			tStrTmp = _file.GetDataByRowAndCol (_row, tColIdx++);
			m_acceleration = Misc.toFloat( tStrTmp );
			
			return true;
		}
		
		return false;
	}
}
