/*
 * Lowers a platform as the player nears innerPoint, then hands the player over to gliding at
 * targetTransform. Start plays the UP clip. In Update, coming within 25 units of innerPoint plays
 * Down, shows the particle, turns off vertical movement and sets isTrigger. The targetTransform
 * check only acts while isTrigger is set, so the two steps always run in that order.
 */
using UnityEngine;

public class PlatfromControl2709anim : MonoBehaviour
{
    [SerializeField]
    private GameObject particle;


    [SerializeField]
    private Transform innerPoint;

    [SerializeField]
    private Animation anim;

    private Player player;
    /// <summary>
    /// Set when the drop starts and cleared at targetTransform; it decides which of the two Update
    /// blocks can act.
    /// </summary>
    private bool isTrigger;

    [SerializeField]
    private Transform targetTransform;
    private bool drop;
    void Start()
    {
        player = MissionManager.instance.inGame.Player;
        isTrigger = false;

        anim.Play("UP");
        particle.SetActive(false);
    }


    void Update()
    {
        if (player != null)
        {
            if (innerPoint != null && !isTrigger)
            {
                var posDotDir = Vector3.Dot(innerPoint.position - player.transform.position, player.transform.forward);
                // Only the band just above 0 up to 25 units ahead counts; a point already behind
                // the player gives a negative value and is ignored.
                if (posDotDir <= 25 && posDotDir > 0)
                {
                    anim.Play("Down");
                    particle.SetActive(true);
                    isTrigger = true;
                    player.Views.GetView<PlayerRun>().SetVerticalMove(false);
                }

                // Between 30 and 50 units ahead, before the drop band is reached, an active horse
                // skill is stopped and the fly button is hidden.
                if (Account.instance.getCurentHorse() != null && player.m_skill_control.getHorseSee() && posDotDir <= 50 && posDotDir >= 30)
                {
                    MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").skillFlyButton.gameObject.SetActive(false);
                    player.m_skill_control.StopSkill();
                }
            }
            // Skipped while already gliding, so the handover below does not repeat every frame.
            if (targetTransform != null && player.MoveModel.MoveState != PlayerMoveModel.State.Glide)
            {
                var posDotDir = Vector3.Dot(targetTransform.position - player.transform.position, player.transform.forward);
                if (posDotDir < 5.0f && isTrigger)
                {
                    // The cave counter is raised by one by reading it back through PlayerRun and
                    // writing it again.
                    player.Views.GetView<PlayerRun>().SetInCaveCount(player.Views.GetView<PlayerRun>().GetInCaveCount() + 1);
                    isTrigger = false;
                    player.Views.GetView<PlayerRun>().SetVerticalMove(true);
                    player.MoveModel.MoveState = PlayerMoveModel.State.Glide;
                    player.m_skill_control.enabled = true;
                }
            }
        }
    }
}
