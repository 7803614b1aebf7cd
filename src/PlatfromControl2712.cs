/*
 * The first time the player comes within 10 units of innerPoint, ahead or behind, re-enables the
 * skill control and shows the fly button if the skill control asks for it.
 */
using UnityEngine;

public class PlatfromControl2712 : MonoBehaviour
{
    [SerializeField]
    private Transform innerPoint;
    private Player player;
    private bool isTrigger;
    void Start()
    {
        player = MissionManager.instance.inGame.Player;
        isTrigger = false;
    }


    void Update()
    {
        if (player != null && innerPoint != null && !isTrigger)
        {
            var posDotDir = Vector3.Dot(innerPoint.position - player.transform.position, player.transform.forward);

            // The absolute value makes a band from 10 ahead to 10 behind, so the check still fires
            // if a frame's movement carries the player just past the point.
            if (Mathf.Abs(posDotDir) < 10) 
            {
                isTrigger = true;
                player.m_skill_control.enabled = true;
                if (player.m_skill_control.flyWithHorseButtonDisplay) 
                {
                    MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").skillFlyButton.gameObject.SetActive(true);
                }
            }
        }
    }
}
