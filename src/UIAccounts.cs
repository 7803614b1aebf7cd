/*
 * Results screen. Start wires the replay, level-up and close buttons and finds the three labels;
 * ShowScore fills those labels from the current player's level model, so it only works after Start
 * has run. Replay and close both revive the current player. Replay also resets the mission's
 * in-game star count and loads the UILoading scene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class UIAccounts : UIScene
{
    private UISceneWidget m_Button_Replay;
	private UISceneWidget m_Button_Close;
    private UISceneWidget m_Button_LevelUp;
    private UILabel m_Label_Score;
    private UILabel m_Label_Coin;
    private UILabel m_Label_CoinEx;
	
	protected override void Start()
    {
		base.Start ();
       
        m_Button_Replay = GetWidget("Button_Replay");

        if (m_Button_Replay != null)
        {
            m_Button_Replay.OnMouseClick = ButtonReplayOnClick;
        }

        m_Button_LevelUp = GetWidget("Button_LevelUp");

        if (m_Button_LevelUp != null)
        {
            m_Button_LevelUp.OnMouseClick = ButtonLevelUpOnClick;
        }
		
		m_Button_Close = GetWidget("Button_Close");
		if (m_Button_Close != null)
           	m_Button_Close.OnMouseClick = ButtonCloseOnClick;

		m_Label_Score = Global.FindChild<UILabel>(gameObject.transform, "Label_Score");
        m_Label_Coin = Global.FindChild<UILabel>(gameObject.transform, "Label_Coin");
        m_Label_CoinEx = Global.FindChild<UILabel>(gameObject.transform, "Label_CoinEx");
    }
    public void ShowScore()
    {
        m_Label_Score.text = MissionManager.instance.inGame.Player.LevelModel.score().ToString();
        m_Label_Coin.text = MissionManager.instance.inGame.Player.LevelModel.coinCount().ToString();
        // Bonus coins are coinCount times the BounsCoin attribute, truncated to int, e.g. 120
        // coins at 1.5 gives 180.
        m_Label_CoinEx.text = ((int)(MissionManager.instance.inGame.Player.LevelModel.coinCount() * Account.instance.getAttr(AttName.BounsCoin))).ToString();
    }

    protected void ButtonLevelUpOnClick(UISceneWidget eventObj)
    {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Panels are swapped through UIManager by name: this screen is hidden before the level-up
        // panel is shown.
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Accounts", false);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_LevelUpInGame", true);
    }
	
    protected void ButtonReplayOnClick(UISceneWidget eventObj)
    {        
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        Account.instance.getCurrentPlayer().relive();
        MissionManager.instance.getCurrentMissionInfo().setInGameStarNum(0);
        // Started by name, so LodingScene runs as a coroutine and yields until the async level
        // load completes.
        StartCoroutine("LodingScene");
    }

    protected IEnumerator LodingScene()
    {
        yield return Application.LoadLevelAsync("UILoading");
    }

    protected void ButtonCloseOnClick(UISceneWidget eventObj)
    {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        Account.instance.getCurrentPlayer().relive();
        // After reviving, starts the coroutine named ActorChoose by string.
        StartCoroutine("ActorChoose");
    }
}
