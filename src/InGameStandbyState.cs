/*
 * State for standby; entering it takes no action.
 */
using UnityEngine;
using Prime31.StateKit;

/// <summary>
/// 待机状态
/// </summary>
public class InGameStandbyState : SKState<InGame> {

	public override void begin()
	{
	}
}
