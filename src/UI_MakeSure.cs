/*
 * Reusable confirm dialog. A caller fills in the text with Set, assigns callback and optionally
 * cacelCallBack, and then makes the dialog visible. Awake wires the mask, left, mid and right
 * widgets, plus an optional Novice group's left button, to click handlers. Every handler plays a
 * click sound, hides the dialog and runs at most one stored callback. Before running it, both
 * public callback fields are cleared and the chosen delegate is copied into a private field, so
 * the callback can register new handlers or reopen the dialog without having them wiped.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_MakeSure : UIScene {
	private UISceneWidget btn_blackmask;
	private UISceneWidget btn_left;
	private UISceneWidget btn_mid;
	private UISceneWidget btn_right;
	private UILabel lab_left;
	private UILabel lab_mid;
	private UILabel lab_right;
	private UILabel lab_text;
	private GameObject obj_novice;
	private UISceneWidget noviceButton;
	//点击OK后的事件
	public CallBack callback;

	//取消事件
	public CallBack cacelCallBack;

	/// <summary>
	/// Holds the cancel delegate while it runs, after the public field has already been nulled.
	/// </summary>
	private CallBack lastCacelCallBack;

	//这个委托的作用是用来保存callback,然后回调，因为在做回调的时候为了保持callback不为空，这里做了保存

	private CallBack lastCallBack;
	/// <summary>
	/// Parameterless delegate used for both the confirm path and the cancel path.
	/// </summary>
	public delegate void CallBack();

	protected override void Awake() {
		btn_left = Global.FindChild<UISceneWidget> (this.transform, "Button_Left");
		btn_mid = Global.FindChild<UISceneWidget> (this.transform, "Button_Mid");
		btn_right = Global.FindChild<UISceneWidget> (this.transform, "Button_Right");
		btn_blackmask = Global.FindChild<UISceneWidget> (this.transform, "Sprite_blackMask");
		if (btn_blackmask != null) { 
			// Tapping the dark mask goes to OnCloseClick, which runs the confirm callback, not the
			// cancel one.
			btn_blackmask.OnMouseClick = OnCloseClick;
		}
		if (btn_left != null) {
			btn_left.OnMouseClick = OnLeftClick;
		}
		if (btn_mid != null) {
			btn_mid.OnMouseClick=OnMidClick;
		}
		if (btn_right != null) {
			btn_right.OnMouseClick=OnRightClick;
		}
		lab_left = Global.FindChild<UILabel> (this.transform,"Label_left");
		lab_right = Global.FindChild<UILabel> (this.transform,"Label_right");
		lab_mid = Global.FindChild<UILabel> (this.transform,"Label_mid");
		lab_text = Global.FindChild<UILabel>(this.transform,"Label_text");
		obj_novice = Global.FindChild (this.transform, "Novice");
		// The Novice group starts hidden, and its own left button reuses OnLeftClick. It only
		// shows after SetNoviceVisible is called.
		if (obj_novice != null) {
			noviceButton = Global.FindChild<UISceneWidget > (obj_novice.transform,"Button_Left");
			if (noviceButton != null) {
				noviceButton.OnMouseClick=OnLeftClick;
			}
			obj_novice.SetActive(false);
		}
	}
	public void SetNoviceVisible(){
		if (obj_novice != null) {
			obj_novice.SetActive(true);
		}
	}
	/// <summary>
	/// A non-null mid switches to single-button mode and ignores left and right. Otherwise the two
	/// side buttons show, with the default captions.
	/// </summary>
	public void Set(string text,string left="取 消",string right="确 定",string mid=null){
		lab_text.text = text;
		if (mid != null ) {
			btn_left.gameObject.SetActive(false);
			btn_right.gameObject.SetActive(false);
			btn_mid.gameObject.SetActive(true);
			lab_mid.text=mid;

		}else{
			btn_left.gameObject.SetActive(true);
			btn_right.gameObject.SetActive(true);
			btn_mid.gameObject.SetActive(false);
			lab_left.text=left;
			lab_right.text=right;
		}
	}
	private void OnCloseClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		// Clears MissionManager.m_pause. In the UIChoose scene it also turns BookColliderEvent
		// back on.
		MissionManager.m_pause = false;
		if (Application.loadedLevelName == "UIChoose" && MonoSingleton<BookColliderEvent>.Instance != null) {
			MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
		}
		this.SetVisible (false);
		if (callback != null) {
			// Both public fields are nulled before the call, so any callback the handler assigns
			// during the call survives.
			lastCallBack=null;
			lastCallBack=callback;
			cacelCallBack=null;
			callback=null;
			lastCallBack();
		}
	}
	private void OnLeftClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		// When the Novice group is showing, a left click also calls SetNoviceVisibel on
		// UI_XiaoshuoIndex and stores 1 under the "kanxiaoshuo" PlayerPrefs key.
		if (obj_novice != null && obj_novice.activeSelf == true) {
			MonoSingleton<UIManager>.Instance.GetUI<UIXiaoshuoIndex>("UI_XiaoshuoIndex").SetNoviceVisibel();
			PlayerPrefs.SetInt("kanxiaoshuo",1);
		}
		this.SetVisible (false);
		// The cancel path runs only cacelCallBack and also drops the pending confirm callback.
		if (cacelCallBack != null) {
			lastCacelCallBack=null;
			lastCacelCallBack=cacelCallBack;
			cacelCallBack=null;
			callback=null;
			lastCacelCallBack();
		}
	}
	/// <summary>
	/// Behaves exactly like OnRightClick, so the mid button acts as the confirm in single-button
	/// mode.
	/// </summary>
	private void OnMidClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		this.SetVisible (false);
		if (callback != null) {
			lastCallBack=null;
			lastCallBack=callback;
			cacelCallBack=null;
			callback=null;
			lastCallBack();
		}
	}
	private void OnRightClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick (BUTTON_CLICK_SOUND.NORMAL);
		this.SetVisible (false);
		if (callback != null) {
			lastCallBack=null;
			lastCallBack=callback;
			cacelCallBack=null;
			callback=null;
			lastCallBack();
		}
	}
}
