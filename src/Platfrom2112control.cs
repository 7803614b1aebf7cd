/*
 * Tracks the player crossing from innerPoint to outerPoint along their forward axis. Entering the
 * span tells the camera the player is on a top platform, raising gravity to 40 in one horse case.
 * Passing outerPoint ends the span. Once both have happened, the camera flag clears when the
 * player lands, drops over 0.5 below, or rises over 10 above the last ground height.
 */
using UnityEngine;

public class Platfrom2112control : MonoBehaviour {

	private bool outer;
	private bool inner;
	
	[SerializeField]
	private Transform innerPoint;
	
	[SerializeField]
	private Transform outerPoint;

	private bool onTopPlatform;
	
	// Update is called once per frame
	void Update () {
		Player player = MissionManager.instance.inGame.Player;
		if(player != null)
		{
			float innerTriggerDistance = Vector3.Dot(player.transform.position - innerPoint.position,
			                                         player.transform.forward);
		
			float outerTriggerDistance = Vector3.Dot(player.transform.position - outerPoint.position,
			                                         player.transform.forward);
			// Inner >= 0 and outer < 0 means the player is at or past innerPoint but short of
			// outerPoint.
			if(innerTriggerDistance >= 0.0f && outerTriggerDistance < 0.0f && !onTopPlatform)
			{
				player.FollowCamera.Views.GetView<CameraFollowPlayer>().SetOnTopPlatfrom(true);

				if(player.m_skill_control.getFlyWithHorse() == false && player.m_skill_control.getHorseSee() == true)
				{
					player.Views.GetView<PlayerGravity>().setGravity(40.0f);
				}
			
				onTopPlatform = true;
				inner = true;
			}
			
			if(innerTriggerDistance > 0.0f && outerTriggerDistance >= 0.0f && onTopPlatform)
			{
				onTopPlatform = false;
				outer = true;
			}

			if(inner && outer )
			{
				if(player.MoveModel.Grounded)
				{
					player.FollowCamera.GetComponent<CameraFollowPlayer>().SetOnTopPlatfrom(false);
				
					outer = false;
					inner = false;
				}
				else if( player.MoveModel.LastGroundHeight - player.transform.position.y > 0.5f )
				{
					player.FollowCamera.GetComponent<CameraFollowPlayer>().SetOnTopPlatfrom(false);
					
					outer = false;
					inner = false;
				}
				else if(player.MoveModel.LastGroundHeight - player.transform.position.y < -10f)
				{
					player.FollowCamera.GetComponent<CameraFollowPlayer>().SetOnTopPlatfrom(false);

					outer = false;
					inner = false;
				}
			}
		}
	}
}
