/*
 * Keeps one ActorInfo per actor id, built from the ActorDef dictionary passed to initial, and
 * answers lookups by id or by type.
 */
using UnityEngine;

using System.Collections.Generic;

public class ActorInfoManager
{
	protected Dictionary<int, ActorInfo> m_actor_infos = new Dictionary<int, ActorInfo>();

	//*********************************************************

	private static ActorInfoManager _instance = null;
	public static ActorInfoManager instance {
		get {
			if( _instance == null ){
				_instance = new ActorInfoManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Casts the actor's short type to ACTOR_TYPE; an unknown id maps to ACTOR_UNKOWN.
	/// </summary>
	public static ACTOR_TYPE typeOf( int _id ){
		ActorInfo info = instance.getActorInfo( _id );
		if( info != null ){
			return (ACTOR_TYPE) info.getType();
		}

		return ACTOR_TYPE.ACTOR_UNKOWN;
	}

	public ActorInfo getActorInfo( int _id ){
		if( m_actor_infos.ContainsKey(_id) ){
			return m_actor_infos[_id];
		}
		return null;
	}

	/// <summary>
	/// Ids already present are skipped, so calling initial again does not reset existing actors'
	/// levels or HP.
	/// </summary>
	public void initial( Dictionary<int, ActorDef> _defs ){
		foreach(KeyValuePair<int, ActorDef> kvp in _defs)
		{
			if( !m_actor_infos.ContainsKey(kvp.Key) ){

				ActorInfo info = new ActorInfo();
				if( info != null ){
					info.initial( kvp.Value );

					m_actor_infos.Add( info.Id(), info );
				}
			}
		}
	}

	/// <summary>
	/// Gets the actor list by type.
	/// </summary>

	public List<int> getActorListByType( int _type ){
		// Collects the ids whose type equals _type, in dictionary enumeration order; the list is
		// empty when none match.
		List<int> list = new List<int>();

		foreach(KeyValuePair<int, ActorInfo> kvp in m_actor_infos) {
			if( kvp.Value.getType() == _type ){
				list.Add(kvp.Key);
			}
		}
		return list;
	}
}
