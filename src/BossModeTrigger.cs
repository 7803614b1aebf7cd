/*
 * On the first player entry only, spawns bossObj at the world origin and calls BossShow on its
 * BossMoveCtrl; appeared blocks every later entry.
 */
using UnityEngine;

public class BossModeTrigger : PlayerTriggerable
{
	private bool appeared;

	public GameObject bossObj;

	private BossMoveCtrl bossCtrl;

	protected override void OnPlayerEnterTrigger(Player player)
	{
		if(!appeared)
		{
			appeared = true;
			GameObject boss = Instantiate(bossObj, Vector3.zero, Quaternion.identity);
			if(bossCtrl == null)
			{
				bossCtrl = boss.GetComponent<BossMoveCtrl>();
			}
			bossCtrl.BossShow();
		}
	}
}
