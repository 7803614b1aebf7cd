/*
 * Decides whether a scene may be placed with a given platform, once the base rule agrees. Awake
 * flags each listed platform as needing a linked scene. A scene with an empty list then accepts
 * only unflagged platforms, and a scene with a list accepts only platforms whose LevelComponent ID
 * matches an entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneApperanceRules : AppearanceRules {
	[SerializeField]
	public List<Platform>	_linkedPlatforms;
	
	public override bool CanSpawn (InfiniteLevelModel infinitLevel, UnityEngine.Component targetComponent)
	{
		if (!base.CanSpawn(infinitLevel, targetComponent))
		{
			return false;
		}
		if (_linkedPlatforms.Count == 0)
		{
			return !targetComponent.GetComponent<Platform>().RequireLinkedScene;
		}
		for (int i = 0; i < _linkedPlatforms.Count; i++) 
		{
			if (_linkedPlatforms[i].LevelComponent.ID == (targetComponent.GetComponent<LevelComponent>().ID))
			{
				return true;
			}
		}
		return false;
	}
	
	void Awake(){
		for (int i = 0; i < _linkedPlatforms.Count; i++) 
		{
			_linkedPlatforms[i].RequireLinkedScene = true;	
		}
	}
}
