/*
 * Sits on the finish marker of a mission. win stays set until the chest (Open) takes the ending
 * over and clears it. runTimeOver is set once the Player-tagged collider reaches the marker; from
 * then on PlayerLevelModel adds no more distance score.
 */
using UnityEngine;

public class Win : MonoBehaviour {

	public bool win = true;
	public bool runTimeOver;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			runTimeOver = true;
		}
	}
}
