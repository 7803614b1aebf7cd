/*
 * Once the player has run more than 50 units past outerPoint, Update shows the hidden in-game fly
 * button, provided the skill control allows it.
 */
using UnityEngine;

public class PlatfromControl2709 : MonoBehaviour
{
    [SerializeField]
    private Transform innerPoint;

    [SerializeField]
    private Transform outerPoint;
    private Player player;

    void Start()
    {
        player = MissionManager.instance.inGame.Player;
    }

    void Update()
    {
        if (player != null && outerPoint != null)
        {
            // Positive while outerPoint is still ahead along the player's facing and negative once
            // passed; 60 units past gives -60, which clears the -50 threshold.
            var posDotDir = Vector3.Dot(outerPoint.position - player.transform.position, player.transform.forward);
            if (posDotDir < -50.0f) 
            {
                if (!MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").skillFlyButton.gameObject.activeSelf && player.m_skill_control.flyWithHorseButtonDisplay) 
                {
                    MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").skillFlyButton.gameObject.SetActive(true);
                }
            }
        }
    }
}
