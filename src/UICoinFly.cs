/*
 * Plays pickup animations on the HUD. Start gathers pooled sprites for coins, chests and boss-hit
 * labels plus one map-chip object, hides them all, and subscribes to the player's level-model
 * pickup events. Each event activates the next pooled object and plays its animation, cycling an
 * index so later pickups reuse earlier slots.
 */
using UnityEngine;

public class UICoinFly : UIScene {
    int m_index = 0;
	int m_boxIndex=0;
	int bossHitIndex=0;
    GameObject m_chips;
    GameObject[] m_icons = new GameObject[10];
    GameObject[] m_boxs=new GameObject[5];
	GameObject[] bossHit=new GameObject[3];

    protected override void Start()
    {
        base.Start();
        for (int i = 0; i < 10; i++)
        {
            m_icons[i] = Global.FindChild<UISprite>(transform, "Coin0" + i.ToString()).gameObject;
            m_icons[i].SetActive(false);
            if (i < 5)
            {
                m_boxs[i]=Global.FindChild<UISprite>(transform, "Box0" + i.ToString()).gameObject;
                // This lookup repeats on each of the first five passes and always finds the same
                // Chip00 object.
                m_chips=Global.FindChild(transform, "Chip00");
				m_boxs[i].SetActive(false);
				m_chips.SetActive(false);
            }
			if(i<3)
			{
				bossHit[i]=Global.FindChild<UISprite>(transform, "BossHit0" + i.ToString()).gameObject;
				bossHit[i].SetActive (false);
			}
        }

        MissionManager.instance.inGame.Player.LevelModel.OnPickupCoin += FlyCoin;
        MissionManager.instance.inGame.Player.LevelModel.OnPickupChest += FlyBox;
        MissionManager.instance.inGame.Player.LevelModel.OnPickMapItem += FlyChip;
    }
    /// <summary>
    /// 金币飞行
    /// </summary>
    public void FlyCoin()
    {
        m_icons[m_index].SetActive(true);
        m_icons[m_index].animation.Play("cionanim");
        // m_index returns to 0 once it reaches 9, so coins cycle through slots 0 to 8.
        if (++m_index == 9)
            m_index = 0;
    }
    /// <summary>
    /// 宝箱飞行
    /// </summary>
    public void FlyBox()
    {
        m_boxs[m_boxIndex].SetActive(true);
        m_boxs[m_boxIndex].animation.Play("BoxAnim");
        if (++m_boxIndex == 5)
            m_boxIndex = 0;
        
    }
    /// <summary>
    /// 地图碎片飞行
    /// </summary>
    public void FlyChip()
    {
        // There is only one chip object, so a new pickup replays its animation.
        m_chips.SetActive(true);
        m_chips.animation.Play("UI_ChipFlyAni");

    }
	/// <summary>
	/// Sets the next boss-hit object's sprite name to _str before playing its animation, cycling
	/// through slots 0, 1 and 2.
	/// </summary>
	public void FlyBossHitLabel(string _str)
	{
		bossHit[bossHitIndex].GetComponent<UISprite>().spriteName=_str;
		bossHit[bossHitIndex].SetActive (true);
		bossHit[bossHitIndex].animation.Play ("booshit");
		if (++bossHitIndex == 3)
			bossHitIndex = 0;
	}
}
