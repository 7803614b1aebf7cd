/*
 * One-time tutorial step: within 15 units along the player's forward axis, with the saved flag
 * unset, it pauses the game and shows a drag guide toward the other lane. At 10 units it shows a
 * downward-drag guide and saves the flag, so it never runs again. Leaving the 15-unit band turns
 * novice mode off.
 */
using UnityEngine;

public class Functional20008 : MonoBehaviour {

	private UI_Guide ui_guide;
	private bool isTrigger;
	// Use this for initialization
	void Start () {
		isTrigger = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(ui_guide==null)
		{
			ui_guide = MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide");
		}

		float dot = Vector3.Dot(this.transform.position - MissionManager.instance.inGame.Player.transform.position,
		                         MissionManager.instance.inGame.Player.transform.forward);
		// Mathf.Abs makes the band symmetric, so it also fires up to 15 units behind the player.
		if(Mathf.Abs(dot)<=15)
		{
			if(ui_guide != null && PlayerPrefs.GetInt("one20008",0) == 0)
			{
				if (MissionManager.instance.inGame.Player.MoveModel.TargetLane == ObjectLocation.Right)
				{
					MissionManager.m_pause = true;
					MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
					MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;

					isTrigger = false;
					ui_guide.SetLabel("手指向左拖拽，控制人物向左移动躲避障碍物",true);
					ui_guide.SetVisible(true);
					ui_guide.ArrowGuide(0);
				}
				else if (MissionManager.instance.inGame.Player.MoveModel.TargetLane == ObjectLocation.Left)
				{
					MissionManager.m_pause = true;
					MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
					MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Right;

					ui_guide.SetLabel("手指向右拖拽，控制人物向右移动躲避障碍物",true);
					isTrigger = false;
					ui_guide.SetVisible(true);
					ui_guide.ArrowGuide(2);
				}
				// This is checked after the lane prompts in the same frame, so at 10 units or less
				// the down prompt overwrites the lane prompt's direction, label and arrow.
				if(Mathf.Abs(dot)<=10)
				{
					MissionManager.m_pause = true;
					MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Down;
					ui_guide.SetLabel("手指向下拖拽，控制人物向下移动躲避障碍物",true);
					MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
					isTrigger = false;
					ui_guide.SetVisible(true);
					ui_guide.ArrowGuide(3);
					
					PlayerPrefs.SetInt("one20008", 1);
					Umeng.Analytics.Event("1202");
				}
			}
		}
		else
		{
			// isTrigger is cleared by any prompt, so novice mode is switched off once per exit
			// from the band.
			if(isTrigger == false)
			{
				MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(false);
				isTrigger = true;
			}
		}
	}
}
