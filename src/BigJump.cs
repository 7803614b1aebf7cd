/*
 * When the runner comes within 1.5 units and getHorseSee() is false, switches the player to the
 * BigJump move state with gravity 15, updates its views, plays the pickup sound and removes
 * itself.
 */
using UnityEngine;

public class BigJump : MonoBehaviour 
{
	void Update()
	{
		float distance = Vector3.Distance(this.transform.position, MissionManager.instance.inGame.Player.transform.position);
		Player player = MissionManager.instance.inGame.Player;
		if(distance < 1.5f && !player.GetComponent<SkillControl>().getHorseSee())
		{
			AudioManager.instance.OnGetBigJump();
			player.MoveModel.MoveState = PlayerMoveModel.State.BigJump;
			player.Views.GetView<PlayerExtend>().HorseDispear();
			player.Views.GetView<PlayerGravity>().setGravity(15);
			player.Views.GetView<PlayerWithItem>().Activate();
			Destroy(this.gameObject);
		}
	}
}
