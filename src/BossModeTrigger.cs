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

	public BossModeTrigger()
		:base()
	{}

	protected override void OnPlayerEnterTrigger(Player player)
	{
		if(!appeared)
		{
			this.appeared = true;
			GameObject obj = Instantiate(bossObj, Vector3.zero, Quaternion.identity) as GameObject;
			if(this.bossCtrl == null)
			{
				this.bossCtrl = obj.GetComponent<BossMoveCtrl>();
			}
			this.bossCtrl.BossShow();
		}
	}
}
