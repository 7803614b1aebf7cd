/*
 * Handles the level-select screen's buttons. Start looks up named widgets and hooks their click
 * handlers, each of which plays a click sound first. Close loads the "UIChoose" scene through
 * EnterMissionGame. Up scrolls the object tagged "PanelMap" down by about 100 units over several
 * frames. MapItem and Xiaoshuo open their index screens.
 */
using UnityEngine;
using System.Collections;
using SonicBloom.Koreo;


/// <summary>
/// 此类用于是关卡选择界面的功能按钮设置上下移动等一些功能
/// </summary>
public class UIMissonButton : UIScene
{

	protected UISceneWidget m_BottonUp;
	protected UISceneWidget m_BottonDown;

	public UISceneWidget m_BottonClose{ get; private set; }

	protected GameObject m_Map;

	private UISceneWidget mButton_MapItem;
	private UISceneWidget mButton_Xiaoshuo;

	public float MoveLenth;

	protected override void Start ()
	{
		base.Start ();

		// An object tagged PanelMap must exist when Start runs, since Move uses it without a
		// check.
		m_Map = GameObject.FindGameObjectWithTag("PanelMap");

		//从场景中获得对应物体的UISceneWidget 组件
		m_BottonClose = GetWidget ("Button_Close");
		// Each button is optional; a widget that is not found just gets no handler.
		if (m_BottonClose != null) {
			m_BottonClose.OnMouseClick = ButtonCloseOnClick;
		}
		m_BottonUp = GetWidget ("Button_Up");
		if (m_BottonUp != null) {
			m_BottonUp.OnMouseClick = ButtonUpOnClick;
		} 
		m_BottonDown = GetWidget ("Button_Down");
		if (m_BottonDown != null) {
			m_BottonDown.OnMouseClick = ButtonDownOnClick;
		}

		mButton_MapItem = GetWidget("Button_MapItem");
		mButton_Xiaoshuo = GetWidget("Button_Xiaoshuo");

		if(mButton_MapItem != null){
			mButton_MapItem.OnMouseClick = MapItemOnClick;
		}
		if(mButton_Xiaoshuo != null){
			mButton_Xiaoshuo.OnMouseClick = XiaoshuoOnClick;
		}
	}

	private void XiaoshuoOnClick(UISceneWidget eventObj){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_XiaoshuoIndex", true);
		MonoSingleton<UIManager>.Instance.GetUI<UIXiaoshuoIndex>("UI_XiaoshuoIndex").OpenText();
	}

	private void MapItemOnClick(UISceneWidget eventObj){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_MapItemIndex", true);

		MonoSingleton<UIManager>.Instance.GetUI<UIMapItemIndex>("UI_MapItemIndex").ShowEnabel();
	}
	
	//close CS
	protected void ButtonCloseOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		StartCoroutine(EnterMissionGame());
	}

	AsyncOperation async;

	IEnumerator EnterMissionGame(){
		AudioManager.instance.CloseMusic(false);
		// Only the UIChoose operation is kept in async; the additive TempLoading load runs
		// untracked.
		async = Application.LoadLevelAdditiveAsync("TempLoading");
		async = Application.LoadLevelAsync("UIChoose");
		// Holds back activation of UIChoose until it is set true at the end.
		async.allowSceneActivation = false;
		while(async.progress < 0.9f){
			yield return null;
		}
		async.allowSceneActivation = true;
	}
	
	//move the maps
	protected void ButtonUpOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		float currentY = m_Map.transform.localPosition.y;

		// Passes the current Y, so the scroll distance is measured from where the map stood at the
		// click.
		StartCoroutine("Move", currentY);
	}

	protected IEnumerator Move(float currentY){
		// Each frame MoveTowards caps the 20-unit target at 10 units, so a start at Y 0 takes 11
		// frames and stops at −110.
		while(m_Map.transform.localPosition.y >= currentY - 100){
			m_Map.transform.localPosition = Vector3.MoveTowards(m_Map.transform.localPosition, new Vector3(m_Map.transform.localPosition.x,m_Map.transform.localPosition.y - 20,m_Map.transform.localPosition.z),10);
			yield return null;
		}
	}

	protected void ButtonDownOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		StartCoroutine("MoveDown", m_Map.transform.localPosition.y);
	}

	// Up's move the other way: the map rises by 110.
	protected IEnumerator MoveDown(float currentY){
		while(m_Map.transform.localPosition.y <= currentY + 100){
			m_Map.transform.localPosition = Vector3.MoveTowards(m_Map.transform.localPosition, new Vector3(m_Map.transform.localPosition.x,m_Map.transform.localPosition.y + 20,m_Map.transform.localPosition.z),10);
			yield return null;
		}
	}
}
