/*
 * Exposes its own transform and a list of functional units set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using Fennerel.InfiniteRunner;

public class PlatformSpawnPoint : MonoBehaviour
{
	[SerializeField]
	public List<FunctionalUnit> Units;

	//-----------------------------
	// Properties
	public Transform ThisTransform { get { return transform; } }

	//-----------------------------
}
