/*
 * Keeps the follow camera's on-top-platform flag set while the player is on this platform, and
 * clears it after the player has left. Entering sets the flag and marks inner; leaving marks
 * outer. Once both are marked, Update clears the flag when the player is grounded or when its
 * height differs too far from the last ground height.
 */
using UnityEngine;


public class ChangeCameraModel :PlayerTriggerable {

	private bool outer;

	private bool inner;

	private Player _player;

	#region implemented abstract members of PlayerTriggerable

	protected override void OnPlayerEnterTrigger (Player  player)
	{
		player.FollowCamera.Views.GetView<CameraFollowPlayer>().SetOnTopPlatfrom(true);
		if(player.m_skill_control.getHorseSee()){
			player.Views.GetView<PlayerGravity>().setGravity(40);
		}
		_player = player;
		inner = true;
	}

	#endregion

	#region implemented abstract members of PlayerTriggerable

	protected override void OnAwake ()
	{
		outer = false;
		inner = false;
	}

	#endregion

	private void OnTriggerExit(Collider other)
	{
		if (other.collider.tag == "Player")
		{
			outer = true;
		}
	}
	// Update is called once per frame
	void Update () {

		if (inner == true && outer == true && _player != null) {
			if (_player.MoveModel.Grounded) {
				_player.FollowCamera.GetComponent<CameraFollowPlayer> ().SetOnTopPlatfrom (false);
				outer = false;
				inner = false;
				return;
			} else {
				// For example, a last ground height of 3 and a player y of 2.4 give 0.6, which is
				// above 0.5, so the flag clears. A player more than 10 above the last ground
				// height also clears it.
				if (_player.MoveModel.LastGroundHeight - _player.transform.position.y > 0.5f) {
					_player.FollowCamera.GetComponent<CameraFollowPlayer> ().SetOnTopPlatfrom (false);
					outer = false;
					inner = false;
				} else if (_player.MoveModel.LastGroundHeight - _player.transform.position.y < -10f) {
					_player.FollowCamera.GetComponent<CameraFollowPlayer> ().SetOnTopPlatfrom (false);
					outer = false;
					inner = false;
				}
			}
		}
	}
}
