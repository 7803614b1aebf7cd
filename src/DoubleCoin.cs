/*
 * Pickup that a living player triggers by touch. It starts the coin multiplier for (getAttr(5) +
 * 1) × item 3's duration and hides itself; for example, 0 and 10 s give 10 s.
 */
using UnityEngine;

public class DoubleCoin : PlayerTriggerable {
    /// <summary>
    /// 2倍金币效果脚本
    /// </summary>
    protected override void OnPlayerEnterTrigger(Player player)
    {
        ItemDef itemdef = ItemDefManager.instance.getDef(3);
        ActorInfo info = Account.instance.getCurrentPlayer();

        if(!player.IsDead && info != null && itemdef != null)
        {
            player.LevelModel.StartCoinMultiplier((info.getAttr(5) + 1) * itemdef.m_duration_time);

        gameObject.SetActive(false);
        }
    }
}
