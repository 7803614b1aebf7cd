/// <summary>
/// A尝试Shooting
/// </summary>	
using UnityEngine;

public class ShootingState : PlayerTriggerable {

	protected override void OnPlayerEnterTrigger (Player player)
	{
        //被玩家吃到
        AudioManager.instance.OnGetProp();

        // When touched by the player, switches to PlayerShotState, disables SkillControl and hides
        // this pickup.
        player.StateMachine.changeState<PlayerShotState>();

        player.GetComponent<SkillControl>().enabled = false;

        //自删
        this.gameObject.SetActive(false);
	}
}
