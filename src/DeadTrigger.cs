/*
 * Kills the player on contact unless the horse check or respawn flag is set: shakes the camera,
 * zeroes HP, refreshes hearts and resets wall running, then enters the dead state and, without
 * relive, fires OnDead.
 */
using UnityEngine;

public class DeadTrigger : PlayerTriggerable
{
	protected override void OnPlayerEnterTrigger(Player player)
	{
		if( player.m_skill_control.getHorseSee()==false && player.respawn_yes_or_no_f==false )
		{
			player.FollowCamera.Views.GetView<CameraFollowPlayer>().Shake();
			Account.instance.getCurrentPlayer().setHp(0.0f);
			MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ResetHearts();
			player.Views.GetView<PlayerRun>().RunOnTheWallRest();
			if(Account.instance.getCurrentPlayer().getHP()<=0.0f)
			{
				player.StateMachine.changeState<PlayerDeadState>();
				if(player.m_skill_control.getRelive()==false)
				{
					player.MoveModel.OnDead.Invoke();
					MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ResetHearts();
				}
			}
			// The death position and flag are recorded even when the HP check does not pass.
			player.m_player_dead_position = player.transform.position;
			player.m_deadTrigger = true;
		}
	}
}
