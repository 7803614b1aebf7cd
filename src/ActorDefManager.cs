/*
 * Loads the actor_info CSV into ActorDef records keyed by id, then passes the whole dictionary to
 * ActorInfoManager, which builds each actor's runtime state from it. getDef serves lookups
 * afterwards and returns null for an unknown id.
 */
using UnityEngine;


using System.Collections.Generic;

public class ActorDefManager
{	
	protected Dictionary<int, ActorDef> m_defs = new Dictionary<int, ActorDef>();

	//*********************************************************

	private static ActorDefManager _instance = null;
	public static ActorDefManager instance {
		get {
			if( _instance == null ){
				_instance = new ActorDefManager();
			}
			return _instance;
		}
	}

	//*********************************************************

	public ActorDefManager(){
	}

	/// <summary>
	/// Initial Actor Define.
	/// </summary>
	public void initial(){
		CsvFile tCsvFile = new CsvFile();

		if( tCsvFile != null ){
			//加载Csv文件并解析
			if( tCsvFile.load("actor_info", false)){
				int tSum = tCsvFile.GetRowCount();
				for( int ii = 0; ii < tSum; ii++ ){
					ActorDef tDef = new ActorDef();
					if( tDef != null && tDef.parse( tCsvFile, ii )){
						// A row is kept only when ActorDef.parse accepts it (positive id); for a
						// repeated id the first row wins and later rows are dropped.
						if( !m_defs.ContainsKey(tDef.m_id)){
							m_defs.Add( tDef.m_id, tDef );
						}
					}
				}

				ActorInfoManager.instance.initial(m_defs);
			}
		}
	}

	public ActorDef getDef( int _id ){
		if( m_defs.ContainsKey(_id)){
			return m_defs[_id];
		}
		return null;
	}
}
