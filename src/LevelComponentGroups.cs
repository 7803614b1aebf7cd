/*
 * Resolves a component ID against one of three serialized groups (platform, scene or functional
 * unit) and returns null when that group has no match. Each getter searches only its own group, so
 * an ID is never looked up across groups, and callers must null-check the result.
 */
using UnityEngine;

/// <summary>
/// All the group of different levelComponent
/// </summary>
public class LevelComponentGroups : ScriptableSingleton<LevelComponentGroups>
{
	static LevelComponentGroups _instance;

	[SerializeField]
	public LevelComponentGroup PlatformGroup;

	[SerializeField]
	public LevelComponentGroup SceneGroup;

	[SerializeField]
	public LevelComponentGroup FunctionalUnitGroup;


	/// <summary>
	/// Get the level component of the platform.
	/// NOTE: It's designed to render as the platform for the motion preset.
	/// </summary>
	/// <returns>The platform component.</returns>
	public LevelComponent GetPlatformComponent(string componentID)
	{
		LevelComponent lc;
		if(PlatformGroup.TryGetLevelComponent(componentID, out lc))
		{
			return lc;
		}
		// A miss is reported as null rather than as an exception.
		return null;
	}

	public LevelComponent GetSceneComponent(string componentID)
	{
		LevelComponent lc;
		if(SceneGroup.TryGetLevelComponent(componentID, out lc))
		{
			return lc;
		}
		return null;
	}

	public LevelComponent GetFunctionalUnitComponent(string componentID)
	{
		LevelComponent lc;
		if(FunctionalUnitGroup.TryGetLevelComponent(componentID, out lc))
		{
			return lc;
		}

		return null;
	}
}
