/*
 * Loads the gift XML resource into lists of item ids and counts keyed by gift id, held by one
 * instance made on first use. initial must run before getDef, which returns the list for an id, or
 * null when no property named that id.
 */
using UnityEngine;
using System.Collections.Generic;

//<gift id="1">
//<property gift="1" itemid="1" count="16" />
//<property gift="1" itemid="2" count="16" />
//</gift>

public class GiftBagDef
{
	public int m_item_id;
	public int m_item_count;

	public GiftBagDef()
	{

	}
}

class GiftBagDefManager
{
	private Dictionary<int, List<GiftBagDef>> m_defs = new Dictionary<int, List<GiftBagDef>>();

	private static GiftBagDefManager _instance = null;
	
	public static GiftBagDefManager instance {
		get {
			if( _instance == null ){
				_instance = new GiftBagDefManager();
			}
			return _instance;
		}
	}

	public void initial()
	{
		string res = Resources.Load("gift").ToString();

		XMLParser parser = new XMLParser();
		
		XMLNode gift_node = parser.Parse( res );


		XMLNodeList giftNodeList = gift_node.GetNodeList( "root>0>gift" );

		for(int jj = 0; jj < giftNodeList.Count; jj++){
			XMLNodeList propertyNodeList = ((XMLNode) giftNodeList[jj]).GetNodeList( "property" );

			for(int ii = 0; ii < propertyNodeList.Count; ii++){
				XMLNode node = (XMLNode) propertyNodeList[ii];

				GiftBagDef def = new GiftBagDef();
				if( def != null ){
					// Each property is filed under its own gift attribute; int.Parse throws on a
					// non-numeric value, ending the load with the entries read so far kept.
					int gift_id = int.Parse( node.GetValue( "@gift" ));
					def.m_item_id =  int.Parse( node.GetValue( "@itemid" ));
					def.m_item_count = int.Parse( node.GetValue( "@count" ));

					// Properties sharing a gift id add to one list in file order, so gift 1 in the
					// sample above holds items 1 and 2, 16 of each.
					if(m_defs.ContainsKey(gift_id)){
						m_defs[gift_id].Add(def);
					}else{
						List<GiftBagDef> defs = new List<GiftBagDef>();
						defs.Add(def);
						m_defs.Add(gift_id , defs);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the stored list itself, so a caller that changes it changes the table.
	/// </summary>
	public List<GiftBagDef> getDef(int _id){
		if( m_defs.ContainsKey(_id)){
			return m_defs[_id];
		}

		return null;
	}
}
