/*
 * Lets the player jump onto a left-side wall while the horse check is off. Each frame, canOnWall
 * measures forward distance from intoPoint and, inside a speed-dependent window, arms or clears
 * the run view's left-wall trigger and sets the landing target. Tutorial prompts, limited by a
 * saved counter, pause the game and ask for a left drag. Once armed, coming within 5 units of
 * outerPoint returns the player to the left lane and resets wall running.
 */
using UnityEngine;

public class LeftWall : MonoBehaviour
{
	private UI_Guide ui_guide;
	private bool isTrigger;
	// Use this for initialization
	void Start () {
		player = MissionManager.instance.inGame.Player;
		isTrigger = false;
	}

	[SerializeField]
	private Transform tartgetPosition;

	[SerializeField]
	private Transform intoPoint;
	[SerializeField]
	private Transform outerPoint;
	private Player player;

	public void canOnWall()
	{
		bool canGetOnWall = false;
		if(ui_guide==null)
		{
			ui_guide = MonoSingleton<UIManager>.Instance.GetUI<UI_Guide>("UI_Guide");
		}
		
		float dot = Vector3.Dot(player.transform.position - intoPoint.position,
		                         player.transform.forward);
		// The 25-unit band gates everything, and the accepted window widens with speed: up to 25
		// speed 7 units, up to 30 8, up to 35 9, above 35 10. At speed 28 and 7.5 units away, the
		// second tier accepts.
		if(Mathf.Abs(dot)<=25)
		{
			if(player.MoveModel.CurrentForwardSpeed <= 25)
			{
				if(Mathf.Abs(dot)<=7)
				{
					canGetOnWall = true;
				}
			}
			else if(player.MoveModel.CurrentForwardSpeed <= 30)
			{
				if(Mathf.Abs(dot)<=8)
				{
					canGetOnWall = true;
				}
			}
			else if(player.MoveModel.CurrentForwardSpeed <= 35)
			{
				if(Mathf.Abs(dot)<=9)
				{
					canGetOnWall = true;
				}
			}
			else if(player.MoveModel.CurrentForwardSpeed <= 40)
			{
				if(Mathf.Abs(dot)<=10)
				{
					canGetOnWall = true;
				}
			}
			else
			{
				if(Mathf.Abs(dot)<=10)
				{
					canGetOnWall = true;
				}
			}

			if(canGetOnWall)
			{
				// A right-lane player gets the trigger cleared; any other lane arms it and
				// receives the wall landing point.
				if (player.MoveModel.TargetLane == ObjectLocation.Right)
				{
					player.Views.GetView<PlayerRun>().SetLeftWallTrigger(false);
				}
				else
				{
					player.Views.GetView<PlayerRun>().SetLeftWallTrigger(true);
					player.Views.GetView<PlayerRun>().setTargetPosition(tartgetPosition.position);
				}
			
				// SideGuide must be below 3, and isTrigger limits this pause to once per wall pass
				// until passing outerPoint clears it.
				if(PlayerPrefs.GetInt("SideGuide",0) < 3 && !Account.instance.getIsFristPlay() && (isTrigger==false) && ui_guide != null && Mathf.Abs(dot)<=5 )
				{	
					MissionManager.m_pause = true;
					MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
					MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;

					isTrigger = true;
					ui_guide.SetLabel("手指向左拖拽，控制人物向左移动跳上墙壁",true);
					ui_guide.SetVisible(true);
					ui_guide.ArrowGuide(0);
					
					if(PlayerPrefs.GetInt("SideGuide",0) < 1)
					{
						Umeng.Analytics.Event("1201");
					}
				}
			}

			// This prompt for a right-lane player within 15 units has no isTrigger guard, so it
			// repeats on every matching frame.
			if(PlayerPrefs.GetInt("SideGuide",0) < 3 && !Account.instance.getIsFristPlay() && ui_guide != null && MissionManager.instance.inGame.Player.MoveModel.TargetLane == ObjectLocation.Right && Mathf.Abs(dot)<=15)
			{

				MissionManager.m_pause = true;
				MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().setNovice(true);
				MissionManager.instance.inGame.Player.Views.GetView<PlayerRun>().moveDirection = MoveDirection.Left;
				ui_guide.SetLabel("手指向左拖拽，控制人物向左移动跳上墙壁",true);
				ui_guide.SetVisible(true);
				ui_guide.ArrowGuide(0);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(player != null && player.m_skill_control.getHorseSee() == false)
		{
			canOnWall();
			if(player.Views.GetView<PlayerRun>().GetLeftWallTrigger())
			{
				float distance = Vector3.Dot(player.transform.position - outerPoint.position,
				                             player.transform.forward);
				if(Mathf.Abs(distance) <= 5.0f)
				{
					isTrigger = false;
					player.Views.GetView<PlayerRun>().LeftWallToLeftLane();
					player.Views.GetView<PlayerRun>().RunOnTheWallRest();
				}
			}
		}
	}
}
