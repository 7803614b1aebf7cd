/*
 * Gives the player a temporary forward-speed boost on entering this trigger. A speed-change flag
 * on the player's PlayerSpeedControl gates the boost, so no pad fires while one is marked. The
 * SpeedUpTime coroutine ends the effect after three seconds. Speed is read and written through
 * MissionManager's current in-game player.
 */
using UnityEngine;
using System.Collections;
using DevelopEngine;

public class SpeedUpRoad : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        // Only the Player tag counts, and only while no speed change is already marked.
        if (other.collider.tag == "Player" && !MissionManager.instance.inGame.Player.Views.GetView<PlayerSpeedControl>().getSpeedChange())
        {
            MissionManager.instance.inGame.Player.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
            MissionManager.instance.inGame.Player.Views.GetView<PlayerSpeedControl>().setLastSpeed(MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed);

            // Card and boss modes cap the boosted speed at 55: from 40 it becomes 50, and from 50
            // it becomes 55 rather than 60. Other modes add 10 with no cap.
            if (UIManager.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE||UIManager.Instance.m_Game_Type==GAME_MODE_TYPE.GAME_MODE_BOSS)
            {
                if (MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed + 10.0f<=55.0f)
                    MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed = MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed + 10.0f;
                else
                {
                    MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed = 55.0f;
                }
            }
            else
                MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed = MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed + 10.0f;

            AudioManager.instance.OnGetSpeedUp();
            MissionManager.instance.inGame.Player.Views.GetView<PlayerEffects>().setSpeedEiffVisible(true);

            // Started by name after the speed has changed, so the coroutine records the boosted
            // speed.
            StartCoroutine("SpeedUpTime");
        }
    }

    IEnumerator SpeedUpTime()
    {
        float speedAtStart = MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed;
        MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().speedUp = true;
        yield return new WaitForSeconds(3f);
        // If anything changed the speed during the wait, the speed-change flag is left set here;
        // only an unchanged speed clears it. The effect is hidden either way.
        if (speedAtStart!=MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed)
        {
            MissionManager.instance.inGame.Player.Views.GetView<PlayerEffects>().setSpeedEiffVisible(false);
        }
        else
        {
            MissionManager.instance.inGame.Player.Views.GetView<PlayerEffects>().setSpeedEiffVisible(false);
            MissionManager.instance.inGame.Player.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
        }
        MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().speedUp = false;
    }
}
