/*
 * Within 1.5 units (compared squared), a living player gets a mushroom counted and this object
 * hides; a dead player leaves it in place.
 */
using UnityEngine;

public class Mushroom : MonoBehaviour {

	void Update()
	{
		Vector3 deltaMagnitude = transform.position - MissionManager.instance.inGame.Player.transform.position;
		float distance = deltaMagnitude.sqrMagnitude;
		if(distance < 1.5f * 1.5f)
		{
			Player player = MissionManager.instance.inGame.Player;
			if (!player.IsDead)
			{
				player.LevelModel.SetMushroomCount();
				gameObject.SetActive(false);
			}
		}
	}

}
