/*
 * On entering the level-end state, hides the StandbyUI view of the InGame context.
 */
using UnityEngine;
using Prime31.StateKit;

/// <summary>
/// 游戏关卡结束
/// </summary>
public class InGameLevelEndState : SKState<InGame> {

	public override void begin()
	{
		_context.Views.GetView<StandbyUI>().gameObject.SetActive(false);
    }
}
