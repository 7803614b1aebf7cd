/*
 * Pickup that a living player triggers by touch. It starts special protection lasting (getAttr(4)
 * + 1) × item 2's duration, then hides itself.
 */
using UnityEngine;

public class ShieldPowerup : PlayerTriggerable {
    /// <summary>
    /// 防护罩效果脚本
    /// </summary>

    protected override void OnPlayerEnterTrigger(Player player)
    {
        ItemDef itemdef = ItemDefManager.instance.getDef(2);
        ActorInfo info = Account.instance.getCurrentPlayer();

        if(!player.IsDead && info != null && itemdef != null)
        {
            player.LevelModel.StartSpecialProtection((info.getAttr(4) + 1) * itemdef.m_duration_time);

        gameObject.SetActive(false);
    }
}
}
