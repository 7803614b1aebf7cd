/// <summary>
/// Rechargeable card.
/// </summary>
using UnityEngine;

public class RechargeableCard : MonoBehaviour {
    /// <summary>
    /// False until the card passes its spawn check; it is reset on pickup so a reused object checks
    /// again.
    /// </summary>
    private bool isInstance;
	
	// Update is called once per frame
	void Update () {
        // Spawn check on the first active frame. Outside card mode the card hides; otherwise, the
        // higher the player's RechargeableCard count, the likelier it hides: above 90 always,
        // above 80 with 700 in 1000 odds, and above 60 with 500 in 1000.
        if (!isInstance)
        {
            if (MonoSingleton<UIManager>.Instance.m_Game_Type != GAME_MODE_TYPE.GAME_MODE_CARDMODE)
            {
                gameObject.SetActive(false);
                return;
            }

            if (MissionManager.instance.inGame.Player.LevelModel.RechargeableCard > 90)
            {
                gameObject.SetActive(false);
                return;
            }
            else if (MissionManager.instance.inGame.Player.LevelModel.RechargeableCard > 80)
            {
                if (Random.Range(0, 1000) < 700)
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
            else if (MissionManager.instance.inGame.Player.LevelModel.RechargeableCard > 60)
            {
                if (Random.Range(0, 1000) < 500)
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
            isInstance = true;
        }
        Vector3 dirvec = transform.position - MissionManager.instance.inGame.Player.transform.position;
        float sqrDistance = Vector3.SqrMagnitude(dirvec);
        // Picks up within 1.5 units, since 2.25 is 1.5 squared; comparing squared distance avoids
        // a square root.
        if (sqrDistance < 2.25f)
        {
            //声音处理
            AudioManager.instance.OnGetCard();

            PlayerLevelModel _playerLevelModel = MissionManager.instance.inGame.Player.LevelModel;

            int rechargeableCard = _playerLevelModel.RechargeableCard;
            // The lower the current count, the larger the random gain; integer Random.Range
            // excludes the top, so at 20 or below the gain is 8 to 13. Above 90 nothing is added.
            if (rechargeableCard <= 20)
            {
                _playerLevelModel.PickupRechargeableCard(Random.Range(8, 14));
            }
            else if (rechargeableCard <= 40)
            {
                _playerLevelModel.PickupRechargeableCard(Random.Range(6, 12));
            }
            else if (rechargeableCard <= 60)
            {
                _playerLevelModel.PickupRechargeableCard(Random.Range(5, 8));
            }
            else if (rechargeableCard <= 80)
            {
                _playerLevelModel.PickupRechargeableCard(Random.Range(1, 4));
            }
            else if (rechargeableCard <= 90)
            {
                _playerLevelModel.PickupRechargeableCard(Random.Range(1, 3));
            }
            isInstance = false;
            this.gameObject.SetActive(false);
        }
	}
}
