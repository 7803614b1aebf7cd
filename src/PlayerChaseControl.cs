/*
 * Sits on the player for chase missions; computer1 and computer2 are the chasers that
 * MissionChaseItemControl shows.
 */
using UnityEngine;

public class PlayerChaseControl : MonoBehaviour {

	public GameObject computer1;
	public GameObject computer2;
}
