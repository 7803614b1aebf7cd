using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LevelComponent))]
public class CoinGroup : MonoBehaviour
{
	// We've make it a field of editor mainly because we don't want to instantiate/destroy this block within the runtime.
	[SerializeField]
	private List<Coin> _coins;

	//重置的时候调用
	void OnEnable()
	{
		for (int i = 0; i < _coins.Count; i++)
		{
			_coins[i].gameObject.SetActive(true);
		}
	}

	void Awake()
	{
		var levelComponent = GetComponent<LevelComponent>();
		levelComponent.OnInstantiate += this.OnInstantiate;
	}

	void OnDestroy()
	{
		var levelComponent = GetComponent<LevelComponent>();
		levelComponent.OnInstantiate -= OnInstantiate;
	}
	
	void OnInstantiate(InfiniteLevel infiniteLevel)
	{
		for (int i = 0; i < _coins.Count; i++)
		{
		}
	}
}
