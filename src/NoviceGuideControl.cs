/*
 * Runs the tutorial level as a chain of distance checkpoints. Each frame GameControl reads the
 * player's distance. Inside a checkpoint's range it raises the manager's pause flag, sets up the
 * PlayerRun view for the move or item being taught, shows a guide label with an arrow or button
 * highlight, and sends that step's analytics event. The isTrigger flag flips at every step, so a
 * checkpoint fires once per pass through its range. The last checkpoint shows the finish mark
 * instead of a prompt.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 新手指引类进度条
/// </summary>
public class NoviceGuideControl : IMissionControl
{
    /// <summary>
    ///	 新手指引类
    /// </summary>
    public NoviceGuideControl() { }

    /// <summary>
    /// 控制 
    /// </summary>
    public void initial() { }



    private UI_Guide ui_guide;
    /// <summary>
    /// Alternates from step to step. The first, third, fifth and later odd checkpoints need false
    /// and set it true; even ones need true and set it false. Because of this, a checkpoint doesn't
    /// fire again on later frames inside its range.
    /// </summary>
    bool isTrigger = false;

    public void GameControl()
    {
        // Fetched on the first call and cached for every later frame.
        if (ui_guide == null)
            ui_guide = UIManager.Instance.GetUI<UI_Guide>("UI_Guide");

         
        // Every range below is inclusive at both ends, and the else-if chain lets at most one
        // branch run per frame.
        float distance = MissionManager.instance.inGame.Player.LevelModel.Distance;
      
        // Example: at distance 85 with isTrigger false this step fires and sets the flag true, so
        // at 86 it is skipped. At 145 the true flag lets the next step run, and that step resets
        // the flag to false.
        if (distance >= 80 && distance <= 90)
        {
            if (!isTrigger)
            {
                // Raises the manager's static pause flag while the prompt is up. PlayerRun is
                // given the direction being taught and has its input enabled.
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                isTrigger = true;
                ui_guide.SetLabel("现在我帮您完成新手关卡\n手指向左拖拽，控制人物向左移动躲避障碍物", true);
                ui_guide.SetVisible(true);
                ui_guide.ArrowGuide(0);
                Umeng.Analytics.Event("1001");

            }
        }
        else if (distance >= 140 && distance <= 150)
        {
            if (isTrigger)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Right;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                ui_guide.SetLabel("手指向右拖拽，控制人物向右移动躲避障碍物", true);
                isTrigger = false;
                ui_guide.SetVisible(true);
                ui_guide.ArrowGuide(ArrowGuide.ArrowRight);
                Umeng.Analytics.Event("1002");

            }
        }
        else if (distance >= 205 && distance <= 215)
        {
            if (!isTrigger)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Up;

                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                isTrigger = true;
                ui_guide.SetLabel("手指向上拖拽，控制人物向上跳跃躲避障碍物", true);


                ui_guide.SetVisible(true);
                ui_guide.ArrowGuide(1);
                Umeng.Analytics.Event("1003");

            }
        }
        else if (distance >= 240 && distance <= 250)
        {
            if (isTrigger)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Down;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                ui_guide.SetLabel("手指向下拖拽，控制人物向下滑铲躲避障碍物", true);


                isTrigger = false;
                ui_guide.SetVisible(true);
                ui_guide.ArrowGuide(3);
                Umeng.Analytics.Event("1004");
            }
        }
        else if (distance >= 285 && distance <= 295)
        {
            if (!isTrigger)
            {
                MissionManager.m_pause = true;
                // The only move step that teaches two directions; it uses the guide's UpAndDown
                // highlight instead of an arrow.
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.UpAndDown;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                isTrigger = true;
                ui_guide.SetLabel("手指向下/向上拖拽，控制人物向下滑铲/向上跳跃躲避障碍物", true);

                ui_guide.SetVisible(true);
                ui_guide.UpAndDown();
                Umeng.Analytics.Event("1005");
            }
        }
        else if (distance >= 330 && distance <= 340)
        {
            if (isTrigger)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Right;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                isTrigger = false;
                ui_guide.SetLabel("手指向右拖拽，控制人物跳上墙壁躲避障碍物", true);


                ui_guide.SetVisible(true);
                ui_guide.ArrowGuide(ArrowGuide.ArrowRight);
                Umeng.Analytics.Event("1006");
            }
        }
        else if (distance >= 420 && distance <= 440)
        {
            if (!isTrigger)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().InputEnabled = true;
                isTrigger = true;
                ui_guide.SetLabel("手指向左拖拽，控制人物拾取道具", true);

                ui_guide.SetVisible(true);
                ui_guide.ArrowGuide(0);
                Umeng.Analytics.Event("1007");
            }
        }
        else if (distance >= 665 && distance <= 675)
        {
            if (isTrigger)
            {
                MissionManager.m_pause = true;
                // The item steps set the matching use flag on PlayerRun instead of a move
                // direction, and they highlight a guide button rather than an arrow.
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useDoubleCoin = true;
                isTrigger = false;
                ui_guide.SetVisible(true);
                ui_guide.SetLabel("使用双倍金币可以在一定时间内使获得的金币数量翻倍", true);
                ui_guide.GuideButton(0);
                Umeng.Analytics.Event("1008");
            }
        }
        else if (distance >= 960 && distance <= 970)
        {
            if (!isTrigger)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useMagnet = true;
                isTrigger = true;
                ui_guide.SetLabel("使用吸铁石可以轻松获取不同路径上的金币", true);

                ui_guide.SetVisible(true);
                ui_guide.GuideButton(1);
                Umeng.Analytics.Event("1009");
            }
        }
        else if (distance >= 1100 && distance <= 1140)
        {
            if (isTrigger)
            {
                MissionManager.m_pause = true;
                MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().useShield = true;
                ui_guide.SetVisible(true);
                ui_guide.SetLabel("使用护盾可以抵挡一次障碍物对角色造成的伤害", true);
                ui_guide.GuideButton(2);
                isTrigger = false;
                Umeng.Analytics.Event("1010");
            }
        }
        else if (distance >= 1160 && distance <= 1170)
        {
            if (!isTrigger)
            {
                // Final checkpoint: no pause or prompt, only the finish mark, with 150 passed to
                // the manager.
                MissionManager.instance.showFinishMark(150);
                isTrigger = true;
            }
        }
    }

    /// <summary>
    /// Waits the given seconds, then polls once per frame while the mission is paused. It hides the
    /// guide only after the pause flag clears.
    /// </summary>
    IEnumerator SetLabelVisible(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        while (MissionManager.m_pause)
        {
            yield return null;
        }
        ui_guide.SetVisible(false);
    }
}
