/*
 * Lets the player jump onto a right-hand wall near intoPoint and leave it near outerPoint, and
 * shows a tutorial prompt. Each Update, unless the horse skill is showing, canOnWall measures the
 * player's distance to intoPoint along their facing. Inside a speed-dependent window it arms
 * PlayerRun's right-wall trigger with tartgetPosition when the player is off the centre lane. Once
 * armed, coming within 5 units of outerPoint returns the player to the right lane and resets wall
 * running.
 */
using UnityEngine;

public class RightWall : MonoBehaviour
{
    private UI_Guide ui_guide;
    private bool isTrigger;

    [SerializeField]
    private Transform tartgetPosition;

    [SerializeField]
    private Transform intoPoint;

    [SerializeField]
    private Transform outerPoint;
    private Player player;

    void Start()
    {
        player = MissionManager.instance.inGame.Player;
        isTrigger = false;
    }
    /// <summary>
    /// Called from Update every frame; it needs player from Start, and ui_guide is fetched lazily
    /// on first use.
    /// </summary>
    public void canOnWall()
    {
        bool isCanOnRightWall = false;
        if (ui_guide == null)
        {
            ui_guide = MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide");
        }
        // Positive once the player is past intoPoint and negative before it; only the 25-unit band
        // on either side is examined.
        var posDotDir = Vector3.Dot(player.transform.position - intoPoint.position, player.transform.forward);

        if (Mathf.Abs(posDotDir) <= 25)
        {

            // The window widens with speed: 7 units up to speed 25, 8 up to 30, 9 up to 35 and 10
            // beyond. At speed 32, for example, the player must be within 9 units.
            if (player.MoveModel.CurrentForwardSpeed <= 25.0f)
            {
                if (Mathf.Abs(posDotDir) <= 7)
                    isCanOnRightWall = true;
            }
            else if (player.MoveModel.CurrentForwardSpeed <= 30.0f)
            {
                if (Mathf.Abs(posDotDir) <= 8)
                    isCanOnRightWall = true;
            }
            else if (player.MoveModel.CurrentForwardSpeed <= 35.0f)
            {
                if (Mathf.Abs(posDotDir) <= 9)
                    isCanOnRightWall = true;
            }
            else if (player.MoveModel.CurrentForwardSpeed <= 40.0f)
            {
                if (Mathf.Abs(posDotDir) <= 10)
                    isCanOnRightWall = true;
            }
            else
            {
                if (Mathf.Abs(posDotDir) <= 10)
                    isCanOnRightWall = true;
            }

            if (isCanOnRightWall)
            {
                // Any lane other than Center arms the wall with the landing position; in the
                // centre lane the trigger is explicitly cleared.
                if(player.MoveModel.TargetLane != ObjectLocation.Center)
                {
                    player.Views.GetView<PlayerRun>().SetRightWallTrigger(true);
                    player.Views.GetView<PlayerRun>().setTargetPosition(tartgetPosition.position);
                }else
                {
                    player.Views.GetView<PlayerRun>().SetRightWallTrigger(false);
                }

                // The guide needs a SideGuide count below 3, the account's first play already
                // done, and a distance within 5 units. It then pauses the mission, forces a
                // rightward move and sets isTrigger, which blocks it until the player leaves the
                // wall.
                if (PlayerPrefs.GetInt("SideGuide", 0) < 3 && !Account.instance.getIsFristPlay()
                && !isTrigger && ui_guide != null && Mathf.Abs(posDotDir) <= 5)
                {
                    MissionManager.m_pause = true;
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
                
                    MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Right;
                    isTrigger = true;

                    ui_guide.SetLabel("手指向右拖拽，控制人物向右移动跳上墙壁", true);
                    ui_guide.SetVisible(true);
                    ui_guide.ArrowGuide(ArrowGuide.ArrowRight);
                }
            }

            // A player still in the centre lane within 15 units gets the same paused prompt; this
            // branch ignores isTrigger, so it repeats each frame while its conditions hold.
            if (PlayerPrefs.GetInt("SideGuide", 0) < 3 && !Account.instance.getIsFristPlay()
                && ui_guide != null && MissionManager.instance.inGame.Player.MoveModel.TargetLane == ObjectLocation.Center
                    && Mathf.Abs(posDotDir) <= 15)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Right;
                ui_guide.SetLabel("手指向右拖拽，控制人物向右移动跳上墙壁", true);
                ui_guide.SetVisible(true);
                ui_guide.ArrowGuide(ArrowGuide.ArrowRight);
            }
        }
    }

    void Update()
    {
        // Both entering and leaving the wall are skipped while the horse skill is visible.
        if (player != null && !player.m_skill_control.getHorseSee())
        {
            canOnWall();

            if (player.Views.GetView<PlayerRun>().GetRightWallTrigger())
            {
                // Same measure as for intoPoint, taken against outerPoint; clearing isTrigger lets
                // the guide appear again.
                var posDotDir = Vector3.Dot(player.transform.position - outerPoint.position, player.transform.forward);
                if (Mathf.Abs(posDotDir) <= 5)
                {
                    isTrigger = false;
                    player.Views.GetView<PlayerRun>().RightWallToRightLane();
                    player.Views.GetView<PlayerRun>().RunOnTheWallRest();
                }
            }

        }
    }
}
