/*
 * Loads the skill CSV into SkillDef records keyed by id on initial and serves them through getDef,
 * which returns null when the id is unknown.
 */
using UnityEngine;

using System.Collections.Generic;

public class SkillDefManager
{	
	protected Dictionary<int, SkillDef> m_defs = new Dictionary<int, SkillDef>();
	
	private static SkillDefManager _instance = null;
	
	public static SkillDefManager instance {
		get {
			if( _instance == null ){
				_instance = new SkillDefManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Initials the skill def.
	/// </summary>
	public void initial(){
		CsvFile tCsvFile = new CsvFile();
		
		if( tCsvFile != null ){
			if( tCsvFile.load("skill", false)){
				int tSum = tCsvFile.GetRowCount();
				for( int ii = 0; ii < tSum; ii++ ){
					SkillDef tDef = new SkillDef();
					if( tDef != null && tDef.parse( tCsvFile, ii )){
						// A repeated id keeps the first row; later rows with that id are ignored.
						if( !m_defs.ContainsKey(tDef.m_id)){

							m_defs.Add( tDef.m_id, tDef );
						}
					}
				}
			}
		}
	}
	
	public SkillDef getDef(int _id){
		if( m_defs.ContainsKey(_id)){
			return m_defs[_id];
		}
		
		return null;
	}
}
