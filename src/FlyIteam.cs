/*
 * Within 1.5 units of the player, plays a sound, switches to the fly-with-item state, sets fly
 * height and distance from item definition 7, then destroys itself.
 */
using UnityEngine;

public class FlyIteam : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance(this.transform.position,
		                                  MissionManager.instance.inGame.Player.transform.position);
		Player player = MissionManager.instance.inGame.Player;
		if(this.gameObject.activeSelf == true && distance < 1.5f)
		{
			//添加音效
			AudioManager.instance.OnGetAir();

			player.StateMachine.changeState<PlayerFlyWithIteamState>();

			player.Views.GetView<PlayerRun>().setFlyWithIteam(true);

			ItemDef itemDef = ItemDefManager.instance.getDef(7);
			if(itemDef != null)
			{
				// Fly height drops by fixed amounts per underground and in-cave count. One
				// underground and zero caves gives -154.86 + 20 = -134.86.
				float down_height = -154.86f*
					player.Views.GetView<PlayerRun>().GetUndergroundCount() - 24.288f*
					player.Views.GetView<PlayerRun>().GetInCaveCount();
				player.Views.GetView<PlayerRun>().setFlyHeight(down_height + 20.0f);
				player.Views.GetView<PlayerRun>().setFlyDistance(itemDef.m_duration_distance);
			}
			Destroy(this.gameObject);
		}
	}
}
