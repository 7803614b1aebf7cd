/*
 * End screen for card mode. CradCounts writes the level model's RechargeableCard value into two
 * labels and scales the slider by 0.01. The prize button hides this screen and opens UI_Turntable.
 * EnterMissionGame loads UIChoose asynchronously and holds activation until loading is done.
 */
using UnityEngine;
using System.Collections;

public class UICardModeEnd : UIScene
{
    private UILabel label_titleCounts;//标题累计刷卡数  40等

    private UILabel lab_cardCounts;//刷卡数 4个字体
    private UISceneWidget btn_prize;//抽奖

    private Mission    m_mission;
	UISlider cardSlider;
    private AsyncOperation async = null;
    protected override void Awake()
    {
        label_titleCounts = Global.FindChild<UILabel>(transform, "Label_TitlecardCounts");
        lab_cardCounts = Global.FindChild<UILabel>(transform, "Label_cardCount");
        btn_prize = Global.FindChild<UISceneWidget>(transform, "Button_Prize");
        btn_prize.OnMouseClick = OnPrizeClick;
		cardSlider=Global.FindChild<UISlider>(transform, "slider");
        
    }
    public void CradCounts()
    {
		
		label_titleCounts.text=MissionManager.instance.inGame.Player.LevelModel.RechargeableCard.ToString()+"元";
		lab_cardCounts.text=MissionManager.instance.inGame.Player.LevelModel.RechargeableCard.ToString()+"元";
		// The slider value runs from 0 to 1, so 40 fills it to 0.4 and 100 fills it completely.
		cardSlider.value=MissionManager.instance.inGame.Player.LevelModel.RechargeableCard*0.01f;
    }
    private void OnCloseClick(UISceneWidget sceneWidgetevent)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        
       
    
        StartCoroutine(EnterMissionGame());
    }
    IEnumerator EnterMissionGame()
    {
        AudioManager.instance.CloseMusic(false);
        async = Application.LoadLevelAdditiveAsync("TempLoading");
        async = Application.LoadLevelAsync("UIChoose");

        async.allowSceneActivation = false;

        // While allowSceneActivation is false, Unity stops progress at 0.9, so this loop waits for
        // loading to finish before it lets the scene switch.
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
    }
    private void OnPrizeClick(UISceneWidget ue)
    {
        SetVisible(false);
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Turntable", true);

    }
    private void OnAgainClick()
    {
    }
    
}
