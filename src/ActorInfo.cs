/*
 * Holds one actor's mutable state, seeded from an ActorDef by initial, changed by upgrade and
 * restored by load. Attributes live in two 11-slot arrays, a base and a buff, which getAttr sums,
 * and relive resets HP from attribute 0. upgrade pulls the target level's values from
 * ActorExpDefManager and charges the Account, while save and load turn the state into and out of a
 * comma-separated string.
 */
using UnityEngine;


public class ActorInfo
{
	protected string m_icon_name;							// 实体ICON名称
	protected string m_modle_name;							// 实体模型名称

	protected int m_id;										// 编号
	
	protected string m_name;								// 名称
	protected short m_type;									// 类型
	
	protected float m_hp;									// 血量蜜
	
	protected string m_illustration;						// 插画（图片名称）

	protected string m_title;								// 实体称号
	protected string m_quality;								// 赛车品质，爱（白色、绿色、蓝色、紫色、橙色、红色）

	protected int m_level;									// 等级

	protected int m_skill_type = 0;							// 技能类型（0：钢铁侠自动游弋炮艇 ，1：月之女神反方向攻击 ，2：战场猎手正后方攻击 ）不同技能表现不同

	protected int m_max_level = 5;							// 最大等级

	/// <summary>
	/// Raised by setHp, and so by relive; only clearUpdateUI lowers it, so UI code polls isUpdateUI
	/// and clears it after redrawing.
	/// </summary>
	protected bool m_update_ui_flag = true;					// 是否需要刷新界面（只要属性发生变化 该变量为True）


	// attr buffer
	protected float[] m_attrs_buff = new float[11];		// 描述实体的属性增量（下标参考 Const.def.csv）
	protected float[] m_attrs = new float[11];			// 描述实体的属性（下标参考 Const.def.csv）

	//*********************************************************

	public ActorInfo(){
	}

	/// <summary>
	/// Copies the definition's values, the attributes element by element into this object's own
	/// array, then calls relive so HP starts at attribute 0.
	/// </summary>
	public void initial( ActorDef _def ){
		for( int ii = 0, sum = 11; ii < sum; ii++ ){
			m_attrs[ii] = _def.m_attrs[ii];
		}
		m_id = _def.m_id;

		m_name = _def.m_name;
		m_type = _def.m_type;
		m_level = _def.m_level;
		
		m_icon_name = _def.m_icon_name;
		m_modle_name = _def.m_modle_name;
		
		m_title = _def.m_title;
		m_illustration = _def.m_illustration;

		m_max_level = _def.m_max_level;

		m_skill_type = _def.m_skill_type;

		m_quality = _def.m_quality;

		skillIcon1 = _def.skillIcon1;
		skill1 = _def.skill1;
		
		skillIcon2 = _def.skillIcon2;
		skill2 = _def.skill2;
		
		skillIcon3 = _def.skillIcon3;
		skill3 = _def.skill3;
		
		skillIcon4 = _def.skillIcon4;
		skill4 = _def.skill4;

		relive();
	}

	/// <summary>
	/// Returns base plus buff for indexes 0 to 10 and 0 for any other index; e.g. base 1000 with
	/// buff 200 gives 1200.
	/// </summary>
	public float getAttr( int _type ){
		if( _type >=0 && _type < 11 ){
			return m_attrs[_type] + m_attrs_buff[_type];
		}

		return 0.0f;
	}

	public int getSkillType(){
		return m_skill_type;
	}

	public short getType(){
		return m_type;
	}

	public int getMaxLevel(){
		return m_max_level;
	}

	public bool isMaxLevel(){
		return ( m_level >= getMaxLevel() );
	}

	public bool setAttr( int _atype, float _value ){
		if( _atype >=0 && _atype < 11 ){
			m_attrs[_atype] = _value;

			return true;
		}

		return false;
	}

	public bool setAttrBuff( int _atype, float _value ){
		if( _atype >=0 && _atype < 11 ){
			m_attrs_buff[_atype] = _value;
			
			return true;
		}
		
		return false;
	}

	public int Id(){
		return m_id;
	}
	
	public string getName(){
		return m_name;
	}
	
	public string getIconName(){
		return m_icon_name;
	}
	
	public string getModleName(){
		return m_modle_name;
	}

	public string getTitle(){
		return m_title;
	}

	public string getIllustration(){
		return m_illustration;
	}

	public string getQuality(){
		return m_quality;
	}

	public int getLevel(){
		return m_level;
	}

	public void setLevel( int _level ){
		m_level = _level;
	}

	public float getHP(){
		return m_hp;
	}
	
	public void setHp( float _hp ){
		m_hp = _hp;
		
		m_update_ui_flag = true;
	}

	public bool isUpdateUI(){
		return m_update_ui_flag;
	}

	public void clearUpdateUI(){
		m_update_ui_flag = false;
	}

	public void relive(){
		setHp( getAttr( 0 ));
	}

	public ActorUpgradeInfo getUpgradeInfo( int _level ) {
		ActorUpgradeInfo info = null;
		
		if( _level >= 0 && _level <= getMaxLevel() ){
			info = ActorExpDefManager.instance.getUpgradeInfo( m_id, _level );
		}
		
		return info;
	}

	/// <summary>
	/// Targets level m_level + _step, or the max level when _step is 0 or negative. Returns 1 on
	/// success, 0 when the table has no such level, -1 when gems could not be paid and -2 when
	/// coins could not be paid. With _cost false nothing is charged.
	/// </summary>
	public int upgrade( int _step, bool _cost = true ){
		
		ActorUpgradeInfo info = null;
		
		if( _step > 0 ) {
			info = ActorExpDefManager.instance.getUpgradeInfo( m_id, m_level + _step );
		} else {
			info = ActorExpDefManager.instance.getUpgradeInfo( m_id, getMaxLevel() );
		}
		
		if( info != null ){
			
			bool bCanUpgrade = true;
			
			if( _cost ){
				bCanUpgrade = false;
				
				// Bit 2 of m_cost_type charges gems and bit 1 charges coins; with _cost true and
				// neither bit set, bCanUpgrade stays false and 0 is returned.
				if( (info.m_cost_type & 2) > 0 ){
					if ( Account.instance.addGems( -info.m_gems_cost ) ){
						bCanUpgrade = true;
					} else {
						return -1;
					}
				} 
				
				if( (info.m_cost_type & 1) > 0 ){

					if( Account.instance.addGoldCoin( -info.m_coin_cost ) ){
						bCanUpgrade = true;
					}else {
						// Gems were already deducted when bit 2 is set, so they are given back
						// before reporting the coin failure; e.g. cost type 3 with 10 gems and 100
						// coins refunds the 10 gems.
						if( (info.m_cost_type & 2) > 0 ){
							Account.instance.addGems( info.m_gems_cost );
						}
						return -2;
					}
				}
			}
			
			if( bCanUpgrade ){

				// Level, title, illustration, quality and all 11 base attributes are replaced by
				// the table row; buffs are left as they are.
				m_level = info.m_level;

				m_title = info.m_title;
				m_illustration = info.m_illustration;
				m_quality = info.m_quality;

				for( int ii = 0; ii < 11; ii++ ){ 
					m_attrs[ii] = info.m_attrs[ii];
				}

				relive();

				Account.instance.setM_save_f(true);
				
				return 1;
			}
		}

		return 0;
	}

	/// <summary>
	/// Writes level, icon, model, title, quality, illustration, skill type and the 11 attributes,
	/// each followed by a comma, so the string ends with a trailing comma.
	/// </summary>
	public string save(){
		string str = string.Empty;
		
		str += Misc.toString(m_level);
	    str += ",";

		str += m_icon_name;
		str += ",";
		str += m_modle_name;
		
		str += ",";
		str += m_title;

		str += ",";
		str += m_quality;
		
		str += ",";
		str += m_illustration;
		
		str += ",";
		str += m_skill_type;
		str += ",";
		
		for( int ii = 0, sum = 11; ii < sum; ii++ ){
			str += Misc.toString( m_attrs[ii] );
			str += ",";
		}
		
		return str;
	}

	/// <summary>
	/// Reads the fields back in the same order save wrote them; an empty string returns false and
	/// leaves the state unchanged.
	/// </summary>
	public bool load( string str ){

		if( str.Length > 0 ) {
			string[] temp = str.Split( ',' );

			int iTmp = 0;

			m_level = Misc.toInt( temp[iTmp] );
			++iTmp;

			m_icon_name = Misc.toString( temp[iTmp] );
			iTmp++;

			m_modle_name = Misc.toString( temp[iTmp] );
			iTmp++;

			m_title = Misc.toString( temp[iTmp] );
			iTmp++;

			m_quality = Misc.toString( temp[iTmp] );
			iTmp++;

			m_illustration = Misc.toString( temp[iTmp] );
			iTmp++;

			m_skill_type = Misc.toShort( temp[iTmp] );
			iTmp++;

			for( int ii = 0, sum = 11; ii < sum; ii++ ){
				m_attrs[ii] = Misc.toFloat( temp[iTmp] );
				iTmp++;
			}
			
			relive();

			return true;
		}
		
		return false;
	}

	public string skillIcon1{ get; private set;}
	public string skill1{ get; private set;}

	public string skillIcon2{ get; private set;}
	public string skill2{ get; private set;}

	public string skillIcon3{ get; private set;}
	public string skill3{ get; private set;}

	public string skillIcon4{ get; private set;}
	public string skill4{ get; private set;}
}
