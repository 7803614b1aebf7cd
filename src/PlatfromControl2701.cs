/*
 * Drives a landslide section. Within 50 units before innerPoint it shows a one-time warning and
 * stops a horse skill, and up to 10 units past innerPoint it switches the player into the
 * landslide state. Past outerPoint while sliding, it counts one more underground visit, returns to
 * running and re-enables the skill control.
 */
using UnityEngine;

public class PlatfromControl2701 : MonoBehaviour {
	
	[SerializeField]
	private Transform innerPoint;
	
	[SerializeField]
	private Transform outerPoint;

	private bool isTrigger;
	
	void Update ()
	{
		Player player = MissionManager.instance.inGame.Player;
		if(player != null)
		{
			if(innerPoint != null && player.MoveModel.MoveState != PlayerMoveModel.State.Landslide)
			{
				// A positive distance means innerPoint is still ahead of the player.
				float distance = Vector3.Dot(innerPoint.position-player.transform.position,player.transform.forward);
				if(distance <= 50.0f && distance > 0.0f)
				{
					if(PlayerPrefs.GetInt("one2071",0) == 0)
					{
						MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowLablePetPrompt("前方塌陷请注意安全");
						PlayerPrefs.SetInt("one2071", 1);
					}
					// isTrigger limits the skill stop to once per approach; it is cleared when the
					// slide starts.
					if(Account.instance.getCurentHorse() != null && !isTrigger)
					{
						MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").skillFlyButton.gameObject.SetActive(false);
						player.m_skill_control.StopSkill();
						isTrigger = true;
					}
				}
				if(distance <= 0.0f && !player.StateMachine.IsInState<PlayerLandSlideState>() && distance >= -10.0f)
				{
					player.StateMachine.changeState<PlayerLandSlideState>();
					isTrigger = false;
				}
			}
			if(outerPoint != null)
			{
				float distance = Vector3.Dot(outerPoint.position-player.transform.position,player.transform.forward);
				if(distance <= 0.0f && player.StateMachine.IsInState<PlayerLandSlideState>())
				{
					player.Views.GetView<PlayerRun>().SetUndergroundCount(player.Views.GetView<PlayerRun>().GetUndergroundCount()+1);
					player.StateMachine.changeState<PlayerRunState>();
					player.m_skill_control.enabled = true;
				}
			}
		}
	}
}
