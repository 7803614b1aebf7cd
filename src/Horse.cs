/*
 * Sits on a horse model; point is where the rider is attached.
 */
using UnityEngine;

public class Horse : MonoBehaviour {

	public Transform point;
}
