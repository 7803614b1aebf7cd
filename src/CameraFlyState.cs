/*
 * On entering, this camera state turns on the CameraFollowPlayer view.
 */
using UnityEngine;
using Prime31.StateKit;


public class CameraFlyState : SKState<PlayerCamera> {

	public override void begin()
	{
		_context.Views.GetView<CameraFollowPlayer>().Activate();
	}
}
