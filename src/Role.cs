/*
 * Component holding one Transform reference, serialized by Unity and set per object.
 */
using UnityEngine;

public class Role : MonoBehaviour {

	/// <summary>
	/// Unset references compare equal to null, so readers should check first.
	/// </summary>
	public Transform point;
}
