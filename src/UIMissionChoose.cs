/*
 * Drives the first-time guide on the mission selection screen. Start first hides each guide
 * element it finds under NoviceUI. If the oneMission preference is still 0, it then shows the drag
 * hint. If instead kanxiaoshuo is 0 and mission 0 has a star, it shows a pointer to the second
 * mission button. The drag handler sums vertical movement. Releasing after any drag swaps the
 * arrows for the first-mission pointer, and only then is the click wired that opens mission 1's
 * settlement panel.
 */
using UnityEngine;

public class UIMissionChoose : UIScene
{
	GameObject obj_Novice;
	UILabel bel_label;
	UISceneWidget button_ground;
	UISprite spr_up;
	UISprite spr_down;
	GameObject spr_button_mission0;
	GameObject spr_button_mission1;
	GameObject spr_button_mission2;
	protected override void Start()
	{
		base.Start();
		obj_Novice = Global.FindChild(transform, "NoviceUI");
		if (obj_Novice != null)
		{
			bel_label = Global.FindChild<UILabel>(obj_Novice.transform, "Label_novice");
			if (bel_label != null)
			{
				bel_label.transform.parent.gameObject.SetActive(false);
			}

			button_ground = Global.FindChild<UISceneWidget>(obj_Novice.transform, "Button_Ground");
			if (button_ground != null)
			{
				button_ground.OnMousePress = OnPress;
				button_ground.OnMouseDrag = DragBookEffect;
				button_ground.gameObject.SetActive(false);
			}
			spr_up = Global.FindChild<UISprite>(obj_Novice.transform, "Sprite_Up");
			if (spr_up != null)
			{
				spr_up.gameObject.SetActive(false);
			}
			spr_down = Global.FindChild<UISprite>(obj_Novice.transform, "Sprite_Down");
			if (spr_down != null)
			{
				spr_down.gameObject.SetActive(false);
			}
			spr_button_mission0 = Global.FindChild(obj_Novice.transform, "Sprite_Button_Misson000");
			if (spr_button_mission0 != null)
			{
				spr_button_mission0.gameObject.SetActive(false);
			}
			spr_button_mission1 = Global.FindChild(obj_Novice.transform, "Sprite_Button_Misson001");
			if (spr_button_mission1 != null)
			{
				spr_button_mission1.gameObject.SetActive(false);
			}
			spr_button_mission2 = Global.FindChild(obj_Novice.transform, "Sprite_Button_Misson002");
			if (spr_button_mission2 != null)
			{
				spr_button_mission2.gameObject.SetActive(false);
			}
		}

		// A zero here means the guide has not been done, so the mission button UI's close button
		// is hidden while it runs.
		if (PlayerPrefs.GetInt("oneMission", 0) == 0)
		{
			MonoSingleton<UIManager>.Instance.GetUI<UIMissonButton>("UI_MissonButton").m_BottonClose.gameObject.SetActive(false);
			if (button_ground != null)
			{
				button_ground.gameObject.SetActive(true);
			}
			if (spr_up != null)
			{
				spr_up.gameObject.SetActive(true);
			}
			if (spr_down != null)
			{
				spr_down.gameObject.SetActive(true);
			}
			if (bel_label != null)
			{
				bel_label.transform.parent.gameObject.SetActive(true);
				bel_label.text = "向上/向下拖拽，可以查看地图";
				bel_label.pivot = UIWidget.Pivot.Center;
				Umeng.Analytics.Event("1110");
			}


		}
		else if (PlayerPrefs.GetInt("kanxiaoshuo", 0) == 0 && Account.instance.getMissionStar(0) > 0)
		{
			// Reached when oneMission is set but kanxiaoshuo is still 0 and the first mission has
			// at least one star. Only the ground button and the second-mission pointer are shown.
			if (button_ground != null)
			{
				button_ground.gameObject.SetActive(true);
			}
			if (spr_button_mission1 != null)
			{
				spr_button_mission1.gameObject.SetActive(true);
			}
		}
	}


	//当引导点击到故事时执行 
	void OnButtonGroundClick(UISceneWidget obj)
	{
		Umeng.Analytics.Event("1111");
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		// Clicks count only while the first-mission pointer is showing, which OnPress turns on
		// after a drag. The pointer is hidden by the first click, so later clicks do nothing.
		if (spr_button_mission0.activeSelf)
		{
			obj_Novice.SetActive(false);
			MissionManager.instance.setCurrentMission(1, true);
			spr_button_mission0.SetActive(false);
			MonoSingleton<UIManager>.Instance.SetVisible("UI_Settlement_Button", true);
			MonoSingleton<UIManager>.Instance.SetVisible("UI_MissonButton", false);
			MonoSingleton<UIManager>.Instance.GetUI<UISettlementButton>("UI_Settlement_Button").SetMissionName();
		}
	}
	/// <summary>
	/// Running sum of the negated vertical drag deltas. It starts at 0 and is never reset, so any
	/// drag with a nonzero y satisfies OnPress on release.
	/// </summary>
	float moveDelta;
	void OnPress(UISceneWidget eventObj, bool isPress)
	{
		// Acts on release only after a drag and while both arrows still show, so the swap runs
		// once; later releases find the arrows hidden.
		if (!isPress && moveDelta != 0 && spr_up.gameObject.activeSelf && spr_down.gameObject.activeSelf)
		{
			spr_up.gameObject.SetActive(false);
			spr_down.gameObject.SetActive(false);
			spr_button_mission0.SetActive(true);
			bel_label.transform.parent.gameObject.SetActive(false);

			button_ground.OnMouseClick = OnButtonGroundClick;
		}
	}
	void DragBookEffect(UISceneWidget eventObj, Vector2 delta)
	{
		moveDelta -= delta.y;
		delta.x = 0;
	}
}
