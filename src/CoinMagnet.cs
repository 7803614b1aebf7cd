/*
 * Pickup that checks the player's distance every frame. Within 1.5 units of a living player it
 * plays the prop sound, starts coin-magnet absorbing and hides itself. The duration is (getAttr(3)
 * + 1) × item 1's duration; for example, 2 and 5 s give 15 s.
 */
using UnityEngine;

public class CoinMagnet : MonoBehaviour {
    /// <summary>
    /// 磁铁道具效果脚本
    /// </summary>

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        float distance = Vector3.Distance(transform.position, MissionManager.instance.inGame.Player.transform.position);
        Player player = MissionManager.instance.inGame.Player;
        ItemDef itemdef = ItemDefManager.instance.getDef(1);
        ActorInfo info = Account.instance.getCurrentPlayer();

        if (transform.gameObject.activeSelf && distance < 1.5f && !player.IsDead && info != null && itemdef != null)
        {
            AudioManager.instance.OnGetProp();

            player.LevelModel.StartAbsorbingWithCoinMagnet((info.getAttr(3) + 1) * itemdef.m_duration_time);

            transform.gameObject.SetActive(false);
        }
    }
}
