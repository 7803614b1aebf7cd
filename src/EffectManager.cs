/*
 * Keeps one object pool per configured effect ID and hands out or takes back pooled objects by ID.
 * The pools are built once in OnAwake, each parented under a child object named after its ID.
 * Calls with an unknown ID return null or do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectPoolInfo
{
	public string ID;
	public GameObject Prefab;
	public int InitialCapacity;
}

public class EffectManager : MonoSingleton<EffectManager>
{
	[SerializeField]
	private List<ObjectPoolInfo> _poolInfos;

	private Dictionary<string, ObjectRecycler> _pools;


	public GameObject CreateObject(string id)
	{
		if(_pools.ContainsKey(id))
			return _pools[id].GetNextFree(false);
		else
			return null;
	}

	public void FreeObject(string id, GameObject gameObject)
	{
		if(_pools.ContainsKey(id))
			_pools[id].FreeObject(gameObject);
	}

	public void FreeAllOfID(string id)
	{
		if(_pools.ContainsKey(id))
			_pools[id].FreeAllObjects();
	}

	public void FreeAll()
	{
		foreach(ObjectRecycler recycler in _pools.Values)
			recycler.FreeAllObjects();
	}

	protected override void  OnAwake ()
	{
		_pools = new Dictionary<string, ObjectRecycler>();

		for(int i = 0; i < _poolInfos.Count; i++)
		{
			ObjectPoolInfo info = _poolInfos[i];
			// Entries with no prefab are skipped, so their ID gets no pool; a repeated ID makes
			// Dictionary.Add throw.
			if(info.Prefab != null)
			{
				GameObject newGO = new GameObject(info.ID);
				newGO.transform.parent = transform;
				ObjectRecycler newPool = new ObjectRecycler(info.Prefab, info.InitialCapacity, newGO);
				_pools.Add(info.ID, newPool);
			}
		}
	}
}
