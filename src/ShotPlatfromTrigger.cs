/*
 * Switches the player into the shooting state when they come within 5 units of innerPos, or back
 * to running within 5 units of outerPos, measured along their facing.
 */
using UnityEngine;

public class ShotPlatfromTrigger : MonoBehaviour
{

    [SerializeField]
    private Transform innerPos;

    [SerializeField]
    private Transform outerPos;
    private Player player;
    private bool isTrigger;
    void Start()
    {
        player = MissionManager.instance.inGame.Player;
        isTrigger = false;
    }

    void Update()
    {
        // 进入打靶
        if (innerPos != null && !isTrigger)
        {
            // Both checks share isTrigger, so the first point reached fires and the other then
            // stays inactive for this instance.
            var posDotDir = Vector3.Dot(player.transform.position - innerPos.position, player.transform.forward);
            if (Mathf.Abs(posDotDir) < 5)
            {
                player.StateMachine.changeState<PlayerShotState>();
                isTrigger = true;
            }
        }

        if (outerPos != null && !isTrigger)
        {
            var posDotDir = Vector3.Dot(player.transform.position - outerPos.position, player.transform.forward);
            if (Mathf.Abs(posDotDir) < 5)
            {
                player.StateMachine.changeState<PlayerRunState>();
                isTrigger = true;
            }
        }

    }
}
