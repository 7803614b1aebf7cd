/*
 * On entering, activates CameraFollowPlayer and then switches it into its fly-with-item mode.
 */
using UnityEngine;
using Prime31.StateKit;


public class CameraFlyWithIeamState : SKState<PlayerCamera> {

	public override void begin()
	{
		_context.Views.GetView<CameraFollowPlayer>().Activate();

		_context.Views.GetView<CameraFollowPlayer>().SetFlyWithIteamMode();
	}
}
