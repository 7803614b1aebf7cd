/*
 * Drives one level door on the level-select screen. Start shows the stars earned for the level
 * whose index is the last three characters of the object's name. It locks or lights the door from
 * earlier progress and the 25-star total, tints the path points, and routes clicks to EnterGame. A
 * click either opens the shared UI_MakeSure dialog, with IntoGame as its confirm callback, or
 * calls IntoGame directly, which starts mission index + 1. Update runs the countdown label and
 * keeps the dialog's card tips hidden while its plain tips show.
 */
using UnityEngine;
using System;
using SonicBloom.Koreo;

/// <summary>
/// 是关卡选择界面创建初始场景的组件
/// </summary>
public class StartCaculate : MonoBehaviour {
	/// <summary>
	/// 星星数
	/// </summary>
	protected UISprite[] stars = new UISprite[3];

	/// <summary>
	/// 背景
	/// </summary>
	protected UISprite background;

	/// <summary>
	/// 门票
	/// </summary>
	private GameObject ticket;

	/// <summary>
	/// sprite闪光
	/// </summary>
	private GameObject _texture;

	/// <summary>
	/// Parent whose child sprites turn white once this level has any stars and grey otherwise.
	/// </summary>
	private Transform points; 
	
	private Color pointGray;

	private UILabel label_countTime;
	/// <summary>
	/// Shared confirmation dialog, looked up again in EnterGame and Update if it was not available
	/// at Start.
	/// </summary>
	private UI_MakeSure makesure;
	
	// Use this for initialization
	void Start () {
		background = Global.FindChild<UISprite>(gameObject.transform, "BG_Open_Normal");

		// All three stars start hidden; ShowStars then re-enables only the first N.
		stars[0] = Global.FindChild<UISprite>(gameObject.transform,"start1");
		stars[0].gameObject.SetActive(false);
		stars[1] = Global.FindChild<UISprite>(gameObject.transform,"start2");
		stars[1].gameObject.SetActive(false);
		stars[2] = Global.FindChild<UISprite>(gameObject.transform,"start3");
		stars[2].gameObject.SetActive(false);

		// The ticket child is optional; when absent, the countdown label stays null and Update
		// never draws it.
		ticket = Global.FindChild(transform,"CardModeTicket");
		if(ticket != null){
			label_countTime = Global.FindChild<UILabel>(ticket.transform, "Label");
			if(label_countTime != null){
				label_countTime.gameObject.SetActive(false);
			}
		}

		_texture = Global.FindChild(gameObject.transform,"Texture");
		if(_texture != null){
			_texture.SetActive(false);
		}

		// Must run after the ticket label lookup above, because ShowStars toggles label_countTime.
		ShowStars(GetStarNum());

		// Relies on background and _texture found above; it may disable the collider, which stops
		// clicks from ever reaching EnterGame.
		SetSelfVisable ();
		//设置回调函数
		GetComponent<UISceneWidget>().OnMouseClick = EnterGame;

		points = Global.FindChild(transform, "Points").transform;
		SetPointsColor();

		// Puts the shared dialog into its plain state by hiding the card-specific parts.
		makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
		if(makesure != null){
			Global.FindChild(makesure.transform, "tips_card").SetActive(false);
			Global.FindChild(makesure.transform, "Sprite_CardTips").SetActive(false);
		}
	}
	
	//when the user click on the object, invoke this event
	protected void EnterGame(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.MISSION_CHOOSE);

		// Called for its side effect of setting m_index from the name; the star count itself is
		// discarded.
		int gameStar = GetStarNum(out m_index);
		// Mission numbers for GetTicket and setCurrentMission are m_index + 1, while
		// getMissionStar takes m_index itself; for a name ending in "005" this asks about 6.
		if(Account.instance.GetTicket(m_index + 1)){
			if(makesure == null){
				makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			}
			// Switches the dialog to its card layout before showing it, so entering the level
			// waits for the confirm button.
			Global.FindChild(makesure.transform, "tips_card").SetActive(true);
			Global.FindChild(makesure.transform, "Sprite_CardTips").SetActive(true);
			Global.FindChild(makesure.transform, "tips").SetActive(false);
			makesure.SetVisible(true);
			makesure.callback = IntoGame;
			makesure.Set(string.Empty, null, null, "确 定");
		}
		else{
			IntoGame();
		}
	}

	/// <summary>
	/// 选好关卡执行的方法
	/// </summary>
	public void IntoGame()
	{
		// m_index is written only in EnterGame; if this runs before any click it is still 0 and
		// mission 1 is started.
		MissionManager.instance.setCurrentMission(m_index + 1, true);

		MonoSingleton<UIManager>.Instance.SetVisible("UI_Settlement_Button", true);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_MissonButton", false);
		MonoSingleton<UIManager>.Instance.GetUI<UISettlementButton>("UI_Settlement_Button").SetMissionName();
	}

	private int m_index;

	//获得星星的数目
	protected int GetStarNum(out int missIndex)
	{
		//获得关卡的下标
		string indexText = gameObject.name[gameObject.name.Length - 3].ToString() + gameObject.name[gameObject.name.Length - 2].ToString() + gameObject.name[gameObject.name.Length - 1].ToString();
		// The index is parsed by Misc.toInt from the last three characters of the name, so the
		// name must be at least three characters long.
		missIndex = Misc.toInt(indexText);
		return Account.instance.getMissionStar(Misc.toInt(indexText));
	}

	/// <summary>
	/// Same name parse as the overload above, without handing back the index.
	/// </summary>
	protected int GetStarNum()
	{
		//获得关卡的下标
		string indexText = gameObject.name[gameObject.name.Length - 3].ToString() + gameObject.name[gameObject.name.Length - 2].ToString() + gameObject.name[gameObject.name.Length - 1].ToString();
		return Account.instance.getMissionStar(Misc.toInt(indexText));
	}

	/// <summary>
	/// 展示星星的数目
	/// </summary>
	/// <param name="num">Number.</param>
	protected void ShowStars(int num)
	{
		// Valid only for num from 0 to 3, since stars holds three sprites.
		for(int i = 0; i < num; ++i)
		{
			stars[i].gameObject.SetActive(true);
		}


		if(ticket != null){
			string missIndex = gameObject.name[gameObject.name.Length - 3].ToString() + gameObject.name[gameObject.name.Length - 2].ToString() + gameObject.name[gameObject.name.Length - 1].ToString();
			// When GetTicket is true, the ticket sprite is white and the countdown is hidden;
			// otherwise it is grey and Update keeps the countdown ticking.
			if(Account.instance.GetTicket(Misc.toInt(missIndex)+1))
			{
				Global.FindChild<UISprite>(ticket.gameObject.transform, "Sprite").color = Color.white;
				label_countTime.gameObject.SetActive(false);
			}
			else
			{
				Global.FindChild<UISprite>(ticket.gameObject.transform, "Sprite").color = Color.gray;
				label_countTime.gameObject.SetActive(true);
			}
		}
	}

	//UI默认设置
	protected void SetSelfVisable()
	{
		int missIndex;
		GetStarNum(out missIndex);
		// Index 0, the first door, skips the unlock checks and only lights its glow while it has
		// no stars.
		if(missIndex -1 >= 0)
		{
			// Doors 1 to 9 unlock only from the previous level's stars.
			if(missIndex < 10)
			{
				//检查前一关的星星数，如果是零那么背景设置成置灰，且不能进入游戏，反之开启进入游戏功能
				int previousStars = Account.instance.getMissionStar(missIndex-1);
				// With no stars on the previous level, the door gets the grey sprite, loses its
				// collider so it can't be clicked, and drops its glow.
				if(previousStars == 0)
				{
					background.spriteName = "door03";
					collider.enabled = false;
					_texture.SetActive(false);
				}

				//检查前一关的星星数和此关的星星数，如果前一关的星星数不为0此关为0，则显示光
				int starsCount = Account.instance.getMissionStar(missIndex);

				// The glow marks the next door to play: this one unstarred after a starred one, or
				// door 9 already starred while door 10 has none and the total is below 25, e.g. 20
				// stars total.
				if((starsCount == 0 && previousStars != 0) || (missIndex == 9 && starsCount != 0 && Account.instance.getMissionStar(missIndex+1) == 0 && Account.instance.getStarCount()<25))
				{
					_texture.SetActive(true);
				}
			}
			else
			{
				// From index 10 on, a total under 25 locks every door and returns early, so no
				// glow is set.
				if(Account.instance.getStarCount()<25)
				{
					// Only door 10 raises the 25-star tip, and only once door 9 has stars, so the
					// tip appears when the gate is actually reached.
					if(missIndex == 10 && Account.instance.getMissionStar(9) != 0)
					{
						MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").SetVisible(true);
						MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips").NivicePopUpTips("您当前还未获得25颗星，无法开启下一关");
					}
					background.spriteName = "door03";
					collider.enabled = false;
					return;
				}

				//检查前一关的星星数，如果是零那么背景设置成置灰，且不能进入游戏，反之开启进入游戏功能
				int previousStars = Account.instance.getMissionStar(missIndex-1);
				if(previousStars == 0)
				{
					background.spriteName = "door03";
					collider.enabled = false;
				}
				
				//检查前一关的星星数和此关的星星数，如果前一关的星星数不为0此关为0，则显示光
				int starsCount = Account.instance.getMissionStar(missIndex);
				if(starsCount == 0 && previousStars != 0)
				{
					_texture.SetActive(true);
				}
			}
		}
		else
		{
			// The first door glows while it still has no stars.
			if(Account.instance.getMissionStar(missIndex)==0)
			{
				_texture.SetActive(true);
			}
		}
	}

	private void SetPointsColor()
	{
		if(points == null)
			return;
		int count = points.childCount;
		pointGray = new Color(0.4f,0.4f,0.4f);
		// Any star on this level turns all points white; none leaves them at 0.4 grey.
		if(GetStarNum() > 0)
		{
			for(int i = 0;i < count;i++)
			{
				points.GetChild(i).GetComponent<UISprite>().color = Color.white;
			}
		}
		else
		{
			for(int i = 0;i < count;i++)
			{
				points.GetChild(i).GetComponent<UISprite>().color = pointGray;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//倒计时轮循
		if(label_countTime != null && label_countTime.gameObject.activeSelf)
		{
			string countdown = "";
			// Counts down to the next local midnight; at 13:45:20 this gives 10, 14 and 39, shown
			// as "10:14:39" with each part padded to two digits.
			int hour = 24 - 1 - DateTime.Now.Hour;
			int minute = 60 - 1 - DateTime.Now.Minute;
			int second = 60 - 1 - DateTime.Now.Second;
			if(hour < 10)
			{
				countdown = "0" + hour + ":";
			}
			else
			{
				countdown = hour + ":";
			}
			if(minute < 10)
			{
				countdown = countdown + "0" + minute + ":";
			}
			else
			{
				countdown = countdown + minute + ":";
			}
			if(second < 10)
			{
				countdown = countdown + "0" + second;
			}
			else
			{
				countdown = countdown + second;
			}
			label_countTime.text = countdown;
		}

		// The dialog may be created after Start, so it is fetched again each frame until found.
		if(makesure == null){
			makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
		}
		// While the dialog shows its plain tips, the card tips are forced off, so a plain use of
		// the dialog never carries them over.
		if(makesure != null && Global.FindChild(makesure.transform, "tips").activeSelf){
			Global.FindChild(makesure.transform, "tips_card").SetActive(false);
			Global.FindChild(makesure.transform, "Sprite_CardTips").SetActive(false);
		}
	}
}
