/*
 * Builds per-actor upgrade tables from the actor_exp CSV: column 0 of each row is an actor id, and
 * rows sharing an id are grouped into one ActorExpDef whose m_infos maps level to
 * ActorUpgradeInfo. getUpgradeInfo answers (id, level) lookups and is what ActorInfo uses when
 * upgrading.
 */
using UnityEngine;


using System.Collections.Generic;

public class ActorExpDefManager
{	
	protected Dictionary<int, ActorExpDef> m_defs = new Dictionary<int, ActorExpDef>();

	//*********************************************************

	private static ActorExpDefManager _instance = null;
	public static ActorExpDefManager instance {
		get {
			if( _instance == null ){
				_instance = new ActorExpDefManager();
			}
			return _instance;
		}
	}


	//*********************************************************

	public ActorExpDefManager(){
	}

	/// <summary>
	/// Initial Actor Define.
	/// </summary>
	public void initial(){
		CsvFile tCsvFile = new CsvFile();
		
		if( tCsvFile != null ){
			//加载Csv文件并解析
			if( tCsvFile.load("actor_exp", false)){
				int tSum = tCsvFile.GetRowCount();

				for( int ii = 0; ii < tSum; ii++ ){
					ActorExpDef tDef = null;

					string tStrTmp = tCsvFile.GetDataByRowAndCol( ii, 0 );
					int id = Misc.toInt( tStrTmp );
					// Rows whose id is not positive are skipped; the first row with a new id
					// creates its ActorExpDef, and later rows add to it.
					if( id > 0 ){
						if( !m_defs.ContainsKey(id)){
							tDef = new ActorExpDef();
							m_defs.Add( id, tDef );
						} else {
							tDef = m_defs[id];
						}

						if( tDef != null ){
							ActorUpgradeInfo info = new ActorUpgradeInfo();
							if( info != null && info.parse( tCsvFile, ii ) ){
								// If two rows give the same id and level, the earlier row is kept.
								if( !tDef.m_infos.ContainsKey(info.m_level)){
									tDef.m_infos.Add( info.m_level, info );
								}
							}
						}
					}
				}
			}
		}
	}

	public ActorUpgradeInfo getUpgradeInfo( int _id, int _level ){
		if( m_defs.ContainsKey(_id) && m_defs[_id].m_infos.ContainsKey(_level) ){
			return m_defs[_id].m_infos[_level];
		}
		
		return null;
	}

}
