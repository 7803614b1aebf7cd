/*
 * Runs a card-flip prize screen shown after a mission. Start copies one won prize and five other
 * prizes from MissionManager, hides each card face, and wires the cards to ButtonCardOnClick. A
 * pick locks the cards and flips the chosen one in two tweened legs that reveal the won prize. The
 * remaining cards are then flipped; a tween callback raises isFinish, and Update sets their last
 * leg and faces from that flag. The screen then offers either a catch-all button or buy/cancel
 * buttons, and the close button appears three seconds later. Closing grants the won prize, while
 * catchAll grants every prize; both set the account save flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILucky : UIScene {

	private UISceneWidget m_Button_Card01;
	private UISceneWidget m_Button_Card02;
	private UISceneWidget m_Button_Card03;
	private UISceneWidget m_Button_Card04;
	private UISceneWidget m_Button_Card05;
	private UISceneWidget m_Button_CardVip;

	private UISprite m_Sprite_Card01;
	private UISprite m_Sprite_Card02;
	private UISprite m_Sprite_Card03;
	private UISprite m_Sprite_Card04;
	private UISprite m_Sprite_Card05;
	private UISprite m_sprite_CardVip;
	private UILabel m_Label_Card01;
	private UILabel m_Label_Card02;
	private UILabel m_Label_Card03;
	private UILabel m_Label_Card04;
	private UILabel m_Label_Card05;
	private UILabel m_Label_CardVip;
	private UISceneWidget m_Button_Close;
	
	/// <summary>
	/// Identifier of the won prize, kept as a string and parsed to int wherever it is used for
	/// sprites, names or granting.
	/// </summary>
	private string m_GetItem_Id;
	private int     m_GetItem_Num;

	/// <summary>
	/// Parallel to m_ElseItem_Nums, so index i of both lists describes the same other prize. Start
	/// fills each list with exactly five entries.
	/// </summary>
	private List<string> m_ElseItem_Ids = new List<string>();
	private List<int> m_ElseItem_Nums = new List<int>();

	/// <summary>
	/// Cards that can be picked. After a pick the chosen card is removed, so the list then holds
	/// only the cards still to be flipped to show the other prizes.
	/// </summary>
	private List<UISceneWidget> m_ButtonList = new List<UISceneWidget>();

	/// <summary>
	/// The card the player picked, read by RotateCurrentButton after the first flip leg finishes.
	/// </summary>
	protected UISceneWidget m_currenteventObj;

	/// <summary>
	/// Duration in seconds of each tween leg. A flip is two legs, so with the default 0.25 the
	/// chosen card turns fully in 0.5 s.
	/// </summary>
	[SerializeField]
	private float roleSpeed = 0.25f;

	/// <summary>
	/// Raised by tween callbacks and consumed by Update, which runs the second leg for the other
	/// cards.
	/// </summary>
	private bool isFinish = false;

	private UISceneWidget m_Button_CatchAll;

	private UILabel lable_con;
	private TweenAlpha conTweAlp;
	private TweenScale conTweSca;

	private UI_tips tips;
	private UILabel label_cost;

	private GameObject m_ui_buy_tips;
	private UISceneWidget m_ui_buy_all;
	private UISceneWidget m_ui_buy_cancel;

	private GameObject Guide;

	
	protected override void Start () {
		base.Start();
		// The catch-all button, buy/cancel buttons, buy tips and cost label all start hidden.
		// Update later reveals one set of them after the cards are flipped.
		m_Button_CatchAll = GetWidget ("Button_CatchAll");
		if (m_Button_CatchAll != null) {
			m_Button_CatchAll.OnMouseClick = CatchAll;
			m_Button_CatchAll.collider.enabled = true;
			m_Button_CatchAll.gameObject.SetActive(false);
		}

		m_ui_buy_all = GetWidget("Button_Left");
		if(m_ui_buy_all != null){
			m_ui_buy_all.OnMouseClick = BuyAll;
			m_ui_buy_all.gameObject.SetActive(false);
		}

		m_ui_buy_cancel = GetWidget("Button_Right");
		if(m_ui_buy_cancel != null){
			m_ui_buy_cancel.OnMouseClick = BuyCancel;
			m_ui_buy_cancel.gameObject.SetActive(false);
		}

		m_ui_buy_tips = Global.FindChild(transform,"Buy_Tips");
		if(m_ui_buy_tips != null){
			m_ui_buy_tips.SetActive(false);
		}

		lable_con = Global.FindChild(transform,"Label_Congratulation").GetComponent<UILabel>();
		conTweAlp = lable_con.GetComponent<TweenAlpha>();
		conTweSca = lable_con.GetComponent<TweenScale>();

		// Prizes are read from MissionManager here. elsePrize must hold at least five entries for
		// the loop below.
		m_GetItem_Id = MissionManager.instance.currentPrize.Id;
		m_GetItem_Num = MissionManager.instance.currentPrize.Ran;

		for (int i = 0; i < 5; ++i)
		{
			m_ElseItem_Ids.Add(MissionManager.instance.elsePrize[i].Id);
			m_ElseItem_Nums.Add(MissionManager.instance.elsePrize[i].Ran);
		}

		
		m_Button_Close = GetWidget("Button_Close");
		if( null != m_Button_Close )
		{
			m_Button_Close.OnMouseClick = ButtonCloseOnClick;
			m_Button_Close.gameObject.SetActive(false);
		}

		m_Button_Card01 = GetWidget("Button_Card01");
		if( null != m_Button_Card01 )
		{
			m_Button_Card01.OnMouseClick = ButtonCardOnClick;
		}

		// Hiding the item sprite and clearing the label keeps each card face-down until it is
		// flipped.
		m_Sprite_Card01 = Global.FindChild<UISprite>(m_Button_Card01.gameObject.transform, "Sprite_Item");
		m_Label_Card01 = Global.FindChild<UILabel>(m_Button_Card01.gameObject.transform, "Label_Item");
		m_Sprite_Card01.alpha = 0.0f;
		m_Label_Card01.text = string.Empty;

		m_ButtonList.Add(m_Button_Card01);

		m_Button_Card02 = GetWidget("Button_Card02");
		if( null != m_Button_Card02 )
		{
			m_Button_Card02.OnMouseClick = ButtonCardOnClick;
		}

		m_Sprite_Card02 = Global.FindChild<UISprite>(m_Button_Card02.gameObject.transform, "Sprite_Item");
		m_Label_Card02 = Global.FindChild<UILabel>(m_Button_Card02.gameObject.transform, "Label_Item");
		m_Sprite_Card02.alpha = 0.0f;
		m_Label_Card02.text = string.Empty;

		m_ButtonList.Add(m_Button_Card02);
		
		m_Button_Card03 = GetWidget("Button_Card03");
		if( null != m_Button_Card03 )
		{
			m_Button_Card03.OnMouseClick = ButtonCardOnClick;
		}

		m_Sprite_Card03 = Global.FindChild<UISprite>(m_Button_Card03.gameObject.transform, "Sprite_Item");
		m_Label_Card03 = Global.FindChild<UILabel>(m_Button_Card03.gameObject.transform, "Label_Item");
		m_Sprite_Card03.alpha = 0.0f;
		m_Label_Card03.text = string.Empty;

		m_ButtonList.Add(m_Button_Card03);
		
		m_Button_Card04 = GetWidget("Button_Card04");
		if( null != m_Button_Card04 )
		{
			m_Button_Card04.OnMouseClick = ButtonCardOnClick;
		}

		m_Sprite_Card04 = Global.FindChild<UISprite>(m_Button_Card04.gameObject.transform, "Sprite_Item");
		m_Label_Card04 = Global.FindChild<UILabel>(m_Button_Card04.gameObject.transform, "Label_Item");
		m_Sprite_Card04.alpha = 0.0f;
		m_Label_Card04.text = string.Empty;

		m_ButtonList.Add(m_Button_Card04);
		
		m_Button_Card05 = GetWidget("Button_Card05");
		if( null != m_Button_Card05 )
		{
			m_Button_Card05.OnMouseClick = ButtonCardOnClick;
		}

		m_Sprite_Card05 = Global.FindChild<UISprite>(m_Button_Card05.gameObject.transform, "Sprite_Item");
		m_Label_Card05 = Global.FindChild<UILabel>(m_Button_Card05.gameObject.transform, "Label_Item");
		m_Sprite_Card05.alpha = 0.0f;
		m_Label_Card05.text = string.Empty;

		m_ButtonList.Add(m_Button_Card05);

		m_Button_CardVip = Global.FindChild<UISceneWidget>(this.transform, "Button_CardVIP");
		if( null != m_Button_CardVip )
		{
			// The VIP card joins the pickable list only when the VIP level is above zero;
			// otherwise a click on it opens the VIP screen through CheckVIPClick. With VIP the
			// list holds six cards, so five remain after a pick, matching the five other prizes.
			// Without VIP four remain, and only the first four other prizes are shown.
			if(Account.instance.getVip_level()>0){
				m_ButtonList.Add(m_Button_CardVip);
				m_Button_CardVip.OnMouseClick = ButtonCardOnClick;
			}
			else{
				m_Button_CardVip.OnMouseClick = CheckVIPClick;
			}
			m_sprite_CardVip = Global.FindChild<UISprite>(m_Button_CardVip.transform, "Sprite_Item");
			m_Label_CardVip = Global.FindChild<UILabel>(m_Button_CardVip.transform, "Label_Item");
			m_sprite_CardVip.alpha = 0.0f;
			m_Label_CardVip.text = string.Empty;
		}

		label_cost = Global.FindChild<UILabel>(transform,"Label_Cost");
		if(label_cost != null){
			label_cost.gameObject.SetActive(false);
		}

		// The guide overlay stays visible only on the first play, and ButtonCardOnClick hides it
		// on any pick.
		Guide = Global.FindChild(transform,"Guide");
		if(!Account.instance.getIsFristPlay()){
			Guide.SetActive(false);
		}
	}

	/// <summary>
	/// Switches to UI_Success, adds the mission's current items to the map list, grants the won
	/// prize and marks the account for saving. The other prizes are not granted on this path.
	/// </summary>
	protected void ButtonCloseOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		MonoSingleton<UIManager>.Instance.SetVisible("UI_Lucky", false);

		MonoSingleton<UIManager>.Instance.SetVisible ("UI_Success",true);
		MonoSingleton<UIManager>.Instance.GetUI<UISuccess> ("UI_Success").ResetLabel ();
		MonoSingleton<UIManager>.Instance.GetUI<UISuccess> ("UI_Success").ShowLights ();

		if(MissionManager.instance.getCurrentMissionInfo().currentItem.Count != 0){
			foreach(int s in MissionManager.instance.getCurrentMissionInfo().currentItem){
				Account.instance.AddIntoMapList(s);
			}
		}
		
		int currentid = int.Parse(m_GetItem_Id);
		Account.instance.gavenItem(currentid,m_GetItem_Num);

		Account.instance.setM_save_f(true);

		//友盟事件统计7
		if(Account.instance.getIsFristPlay()){
			Umeng.Analytics.Event("1012");
		}
	}

	/// <summary>
	/// Starts the flip chain. The order is ButtonCardOnClick, RotateCurrentButton,
	/// RotateOtherButtons, ChangeOtherTexture and then Update, with each step linked by tween
	/// finish callbacks or the isFinish flag.
	/// </summary>
	protected void ButtonCardOnClick(UISceneWidget eventObj)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.LUCKY);

		// Clicks on the VIP card are ignored below VIP level 1, in addition to the handler choice
		// made in Start and CheckVIP.
		if(eventObj.name.Equals("Button_CardVIP")){
			if(Account.instance.getVip_level() < 1){
				return;
			}
		}

		// Colliders are disabled before the chosen card leaves the list, so every card, the chosen
		// one included, stops taking clicks and only one pick happens.
		for (int i = 0; i < m_ButtonList.Count; ++i)
		{
			m_ButtonList[i].gameObject.collider.enabled = false;
		}

		m_currenteventObj = eventObj;
		// After this removal, m_ButtonList is the set of other cards that RotateOtherButtons and
		// Update work on.
		m_ButtonList.Remove(m_currenteventObj);

		PlayConTween();

		// First leg: turn the card edge-on, at 90° about Y. Its face is swapped only when this leg
		// finishes.
		TweenRotation.Begin(eventObj.gameObject, roleSpeed, Quaternion.AngleAxis(90, Vector3.up)).AddOnFinished(new EventDelegate(this, "RotateCurrentButton"));

		Guide.SetActive(false);

		//友盟事件统计6
		if(Account.instance.getIsFristPlay()){
			Umeng.Analytics.Event("1011");
		}

	}

	/// <summary>
	/// Second leg for the picked card. While starting the turn to 180°, it switches the background
	/// and shows the won item's sprite and count.
	/// </summary>
	private void RotateCurrentButton()
	{
		TweenRotation.Begin(m_currenteventObj.gameObject, roleSpeed, Quaternion.AngleAxis(180, Vector3.up)).AddOnFinished(new EventDelegate(this, "RotateOtherButtons"));

		UISprite spriteBack = Global.FindChild<UISprite>(m_currenteventObj.gameObject.transform, "Background");		
		spriteBack.spriteName = "Ui_Reward_Btn_Card1";
	
		UISprite spriteFront = Global.FindChild<UISprite>(m_currenteventObj.gameObject.transform, "Sprite_Item");
		spriteFront.alpha = 1.0f;
		int id =int.Parse(m_GetItem_Id);
		UISprite spriteItem = Global.FindChild<UISprite>(m_currenteventObj.gameObject.transform, "Sprite_Item");
		if( null != spriteItem )
		{
			spriteItem.spriteName = UIManager.ItemIdToSpriteName(id);
		}

		UILabel labelItem = Global.FindChild<UILabel>(m_currenteventObj.gameObject.transform, "Label_Item");
		if( null != labelItem )
		{
			// A prize count of 3 is shown as x3.
			labelItem.text = "x" + m_GetItem_Num.ToString();
		}
	}

	/// <summary>
	/// Turns each other card edge-on. Each of these tweens calls ChangeOtherTexture when it
	/// finishes.
	/// </summary>
	private void RotateOtherButtons()
	{
		for (int i = 0; i < m_ButtonList.Count; ++i)
		{
			TweenRotation.Begin(m_ButtonList[i].gameObject, roleSpeed, Quaternion.AngleAxis(90, Vector3.up)).AddOnFinished(new EventDelegate(this, "ChangeOtherTexture"));
		}
	}

	/// <summary>
	/// Only sets the flag; the reveal itself runs in the next Update.
	/// </summary>
	private void ChangeOtherTexture()
	{
		isFinish = true;
	}

	protected override void Update()
	{
		if (isFinish)
		{
			// The flag is cleared first, so one raised flag leads to one reveal pass even though
			// several tweens set it.
			isFinish = false;
			for (int i = 0; i < m_ButtonList.Count; ++i)
			{
				TweenRotation.Begin(m_ButtonList[i].gameObject, roleSpeed, Quaternion.AngleAxis(180, Vector3.up));

				UISprite spriteBack = Global.FindChild<UISprite>(m_ButtonList[i].gameObject.transform, "Background");		
				spriteBack.spriteName = "Ui_Reward_Btn_Card2";
				
				UISprite spriteFront = Global.FindChild<UISprite>(m_ButtonList[i].gameObject.transform, "Sprite_Item");
				spriteFront.alpha = 1.0f;
				// Card i of the remaining list shows other prize i. For example, with four
				// remaining cards the prizes at indices 0 to 3 are shown.
				int id = System.Convert.ToInt32(m_ElseItem_Ids[i]);
					
				UISprite spriteItem = Global.FindChild<UISprite>(m_ButtonList[i].gameObject.transform, "Sprite_Item");
				if( null != spriteItem )
				{
					spriteItem.spriteName = UIManager.ItemIdToSpriteName(id);
				}

				UILabel labelItem = Global.FindChild<UILabel>(m_ButtonList[i].gameObject.transform, "Label_Item");
				if( null != labelItem )
				{
					labelItem.text = "x" + m_ElseItem_Nums[i].ToString();
				}

			}
			//   读取是否开启支付
			if(UmengAnalytics.Instance.GetMode()){
				label_cost.gameObject.SetActive(true);
				label_cost.text = "花费拾元获得全部道具";
			}

			// When GetMode returns true, the catch-all button is offered along with the cost
			// label. Otherwise the buy tips with the buy-all and cancel buttons are shown instead.
			if(UmengAnalytics.Instance.GetMode()){
				m_Button_CatchAll.gameObject.SetActive(true);
				m_Button_CatchAll.collider.enabled = true;
				m_ui_buy_all.gameObject.SetActive(false);
				m_ui_buy_cancel.gameObject.SetActive(false);
				m_ui_buy_tips.SetActive(false);
			}
			else{
				m_Button_CatchAll.gameObject.SetActive(false);
				m_ui_buy_all.gameObject.SetActive(true);
				m_ui_buy_cancel.gameObject.SetActive(true);
				m_ui_buy_tips.SetActive(true);
			}

			// The close button appears only after WaitForShow's three-second delay.
			StartCoroutine("WaitForShow");
		}
	}

	/// <summary>
	/// Shows the congratulation label, restarts its alpha and scale tweens from the beginning, and
	/// fills it with the won item's name and count.
	/// </summary>
	private void PlayConTween(){
		lable_con.gameObject.SetActive(true);

		conTweAlp.ResetToBeginning();
		conTweAlp.PlayForward();

		conTweSca.ResetToBeginning();
		conTweSca.PlayForward();

		string item = UIManager.IdToName(System.Convert.ToInt32(m_GetItem_Id));
		lable_con.text = "点击取消获得 " + item + " " + m_GetItem_Num + " 个！";
	}

	private IEnumerator WaitForShow(){
		yield return new WaitForSeconds(3.0f);
		m_Button_Close.gameObject.SetActive(true);
	}

	/// <summary>
	/// Disables the buy-all button so it cannot be pressed again. It then pays through the SDK when
	/// Pay.instance.sdk is set, or grants everything directly through catchAll.
	/// </summary>
	private void BuyAll(UISceneWidget ue){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		m_ui_buy_all.collider.enabled = false;

		if(Pay.instance.sdk){
			Pay.instance.itemIndex = "全部领取";
			Pay.instance.PayItem();
		}
		else{
			catchAll();
		}
	}

	/// <summary>
	/// Declining the purchase takes the normal close path, which grants only the won prize.
	/// </summary>
	private void BuyCancel(UISceneWidget ue){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		ButtonCloseOnClick (ue);
	}

	/// <summary>
	/// When GetMode is true, it pays or grants at once. Otherwise it opens a confirmation dialog,
	/// places the pay or grant action on its cacelCallBack, and disables the congratulation label.
	/// </summary>
	private void CatchAll(UISceneWidget ue)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		if(UmengAnalytics.Instance.GetMode()){
			if(Pay.instance.sdk){
				Pay.instance.itemIndex = "全部领取";
				Pay.instance.PayItem();
			}
			else{
				catchAll();
			}
		}
		else{
			UI_MakeSure ui_makesure = MonoSingleton<UIManager> .Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			ui_makesure.SetVisible(true);
			ui_makesure.Set("是否花费10元购买全部领取？","购 买","取 消",null);
			if(Pay.instance.sdk){
				Pay.instance.itemIndex = "全部领取";
				ui_makesure.cacelCallBack = Pay.instance.PayItem;
			}
			else{
				ui_makesure.cacelCallBack = catchAll;
			}
			Global.FindChild<UILabel>(transform,"Label_Congratulation").enabled = false;
		}
	}

	/// <summary>
	/// Opens the VIP screen and subscribes CheckVIP to its callback. Removing before adding keeps a
	/// single subscription however many times the card is clicked.
	/// </summary>
	private void CheckVIPClick(UISceneWidget ue){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_VIP",true);
		MonoSingleton<UIManager>.Instance.GetUI<UI_VIP>("UI_VIP").callback -= CheckVIP;
		MonoSingleton<UIManager>.Instance.GetUI<UI_VIP>("UI_VIP").callback += CheckVIP;
	}

	/// <summary>
	/// Re-checks the VIP card when the VIP screen reports back. Once the level is above zero, the
	/// card becomes pickable like the others.
	/// </summary>
	private void CheckVIP(){
		if(Account.instance.getVip_level()>0){
			m_ButtonList.Add(m_Button_CardVip);
			m_Button_CardVip.OnMouseClick = ButtonCardOnClick;
		}
		else{
			m_Button_CardVip.OnMouseClick = CheckVIPClick;
		}
	}

	/// <summary>
	/// Makes the same pay-or-grant choice as BuyAll, then locks the catch-all button.
	/// </summary>
	private void CatchAllSure(UISceneWidget ue){
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		if(Pay.instance.sdk){
			Pay.instance.itemIndex = "全部领取";
			Pay.instance.PayItem();
		}
		else{
			catchAll();
		}
		m_Button_CatchAll.collider.enabled = false;
	}

	/// <summary>
	/// catchAllFail and cancelCatchAll both re-enable the catch-all button that catchAll disables.
	/// </summary>
	public void catchAllFail(){
		m_Button_CatchAll.collider.enabled = true;
	}

	/// <summary>
	/// Grants everything. It reports a payment of 10 to analytics, adds all five other prizes
	/// through addOwnerItem, adds the mission items to the map list, grants the won prize, lists
	/// the other prizes in the tips popup and marks the account for saving. The popup's callback is
	/// Success.
	/// </summary>
	public void catchAll(){
		Umeng.Analytics.Event("4002");
		Umeng.GA.Pay(10, Account.instance.UmengPaySource, "全部领取", 1, 10);
		m_Button_CatchAll.collider.enabled = false;
		// The tips screen is looked up once and cached in tips.
		if(tips==null){
			tips = MonoSingleton<UIManager>.Instance.GetUI<UI_tips>("UI_Tips");
		}
		MonoSingleton<UIManager>.Instance.SetVisible("UI_CheckBuy",false);
		tips.SetVisible (true);
		tips.callback = Success;
		List<string> names = new List<string> ();

		for (int i = 0; i < m_ElseItem_Ids.Count; ++i) {
			names.Add(UIManager.IdToName(int.Parse(m_ElseItem_Ids[i])));

			int id = int.Parse(m_ElseItem_Ids[i]);
			Account.instance.addOwnerItem(id,m_ElseItem_Nums[i]);
		}
		foreach(int s in MissionManager.instance.getCurrentMissionInfo().currentItem){
			Account.instance.AddIntoMapList(s);
		}
		Account.instance.gavenItem(int.Parse(m_GetItem_Id),m_GetItem_Num);
		tips.PopUpTips (names, m_ElseItem_Nums,false);
		Account.instance.setM_save_f (true);
	}

	public void cancelCatchAll(){
		m_Button_CatchAll.collider.enabled = true;
	}

	/// <summary>
	/// Makes the same screen change as ButtonCloseOnClick without granting anything, since catchAll
	/// has already granted the prizes.
	/// </summary>
	private void Success () {
		MonoSingleton<UIManager>.Instance.SetVisible("UI_Lucky", false);
		
		MonoSingleton<UIManager>.Instance.SetVisible ("UI_Success",true);
		MonoSingleton<UIManager>.Instance.GetUI<UISuccess> ("UI_Success").ResetLabel ();
		MonoSingleton<UIManager>.Instance.GetUI<UISuccess> ("UI_Success").ShowLights ();
	}
}
