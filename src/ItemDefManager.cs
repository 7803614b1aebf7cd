/*
 * Loads the item CSV once into ItemDef records keyed by id, and getDef returns the record or null
 * when the id is unknown.
 */
using UnityEngine;

using System.Collections.Generic;

public class ItemDefManager
{	
	protected Dictionary<int, ItemDef> m_defs = new Dictionary<int, ItemDef>();

	private static ItemDefManager _instance = null;
	
	public static ItemDefManager instance {
		get {
			if( _instance == null ){
				_instance = new ItemDefManager();
			}
			return _instance;
		}
	}
	
	public void initial(){
		CsvFile tCsvFile = new CsvFile();
		
		if( tCsvFile != null ){
			if( tCsvFile.load("item", false)){
				int tSum = tCsvFile.GetRowCount();
				for( int ii = 0; ii < tSum; ii++ ){
					ItemDef tDef = new ItemDef();
					if( tDef != null && tDef.parse( tCsvFile, ii )){
						// Only rows that ItemDef.parse accepts (positive id) are stored, and a
						// repeated id keeps its first row while later rows are ignored.
						if( !m_defs.ContainsKey(tDef.m_id)){
							m_defs.Add( tDef.m_id, tDef );
						}
					}
				}
			}
		}
	}
	
	public ItemDef getDef(int _id){
		if( m_defs.ContainsKey(_id)){
			return m_defs[_id];
		}
		return null;
	}
}
