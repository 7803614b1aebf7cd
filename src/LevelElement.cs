/*
 * Serializable record of one placed level piece: the component ID to resolve, plus the position,
 * rotation and scale to place it with.
 */
using UnityEngine;

/// <summary>
/// Every object in the level is a LevelElement. The platform is a Stackable LevelElement.
/// </summary>
[System.Serializable]
public class LevelElement
{
	public string ComponentID;
	public Vector3 Position;
	public Quaternion Rotation;
	public Vector3 Scale;
	
	/// <summary>
	/// Defaults to an identity transform at the origin; ComponentID stays null until it is
	/// assigned.
	/// </summary>
	public LevelElement()
	{
		Position = Vector3.zero;
		Rotation = Quaternion.identity;
		Scale = Vector3.one;
	}
	
	public LevelElement(string id, Vector3 position, Quaternion rotation, Vector3 scale)
	{
		ComponentID = id;
		Position = position;
		Rotation =rotation;
		Scale = scale;
	}
}
