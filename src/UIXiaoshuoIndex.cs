/*
 * Drives the novel index screen: twenty section buttons, a chip counter and a first-run novice
 * overlay. Start wires the overlay and calls Reflash, which looks up the labels, the shared
 * UI_MakeSure dialog and the UIXiaoshuoText viewer. OpenText first spends chips through CheckChips
 * to unlock sections, then recolours and marks each button and assigns its click handler. Open
 * sections lead to OnTextClick, which fills the viewer; locked ones open the dialog through
 * UnlockStory or unlockTip. The dialog's callbacks lead back into AddChipsCount, buyChips or
 * LoadToChoose, and the fields count, index and nextTextNeedMaps carry values between these
 * handlers.
 */
using UnityEngine;
using System.Collections;

public class UIXiaoshuoIndex : UIScene
{
    private UISceneWidget mClose_Button;

    private UISceneWidget btn_GetChips;
    private UILabel label_Count;
    private UILabel lab_chipCount;
    private UILabel lab_chip;
    private UI_MakeSure ui_makesure;
    private UIXiaoshuoText xiaoshuoText;
    public GameObject newGO;
    public GameObject oldGo;
    private int currentTextID;

    /// <summary>
    /// Reflash fills these twenty slots, and the array length sets the loop bounds in OpenText and
    /// CheckChips.
    /// </summary>
    private UISceneWidget[] texts = new UISceneWidget[20];

	private GameObject obj_Novice;
	private UISceneWidget novice_button01;
	private UISceneWidget novice_button02;

    /// <summary>
    /// Chip cost of section count + 1, stored by OpenText and shown in the purchase prompt built by
    /// AddChipsCount.
    /// </summary>
    int nextTextNeedMaps;
    /// <summary>
    /// Number of sections that the latest OpenText pass counted as open; it is reset at the start
    /// of each pass.
    /// </summary>
    int count;

    /// <summary>
    /// Section number that UnlockStory parses from the clicked button's name, read later by
    /// CheckChipsCount().
    /// </summary>
    int index;

    /// <summary>
    /// Holds only the last load started by EnterMissionGame.
    /// </summary>
    private AsyncOperation async;

    protected override void Start()
    {
        base.Start();

		obj_Novice = Global.FindChild(transform, "Novice");
		novice_button01 = Global.FindChild<UISceneWidget>(obj_Novice.transform, "Button_Text01");
		novice_button01.OnMouseClick = OnTextClick;
		novice_button02 = Global.FindChild<UISceneWidget>(obj_Novice.transform, "Button_Text02");
		novice_button02.OnMouseClick = UnlockStory;

        // While the "kanxiaoshuo" preference is still 0, the overlay shows only the first novice
        // button.
        if (PlayerPrefs.GetInt("kanxiaoshuo", 0) == 0)
		{
            novice_button01.gameObject.SetActive(true);
            novice_button02.gameObject.SetActive(false);
			obj_Novice.SetActive(true);
		}
        else
        {
			obj_Novice.SetActive(false);
        }
        Reflash();
    }

	public void SetNoviceVisibel()
	{
		obj_Novice.SetActive(false);
	}

    public void SetNoviceButtonVisibel()
    {
        novice_button01.gameObject.SetActive(false);
        novice_button02.gameObject.SetActive(true);
    }

    /// <summary>
    /// Every lookup runs again on each call, and OpenText also calls this. Each call adds a further
    /// random tilt of up to 0.1 to the x component of every button sprite's rotation, so repeated
    /// calls build on the previous value.
    /// </summary>
    void Reflash()
    {
        label_Count = Global.FindChild<UILabel>(transform, "Label_Count");
        lab_chipCount = Global.FindChild<UILabel>(transform, "Chips_label");
        lab_chip = Global.FindChild<UILabel>(transform, "Chips_label_count");

        ui_makesure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
        mClose_Button = GetWidget("Button_Close");
        mClose_Button.OnMouseClick = ButtonClose;
        xiaoshuoText = MonoSingleton<UIManager>.Instance.GetUI<UIXiaoshuoText>("UI_XiaoshuoText");
        for (int i = 1; i <= texts.Length; i++)
        {
            // "D2" pads to two digits, so i = 3 gives "Button_Text03"; OpenText and OnTextClick
            // parse those two digits back into a section number.
            texts[i-1] = GetWidget("Button_Text" + i.ToString("D2"));
            texts[i - 1].GetComponentInChildren<UISprite>().gameObject.transform.rotation = new Quaternion(texts[i - 1].GetComponentInChildren<UISprite>().gameObject.transform.rotation.x + Random.Range(-0.1f, 0.1f), texts[i - 1].GetComponentInChildren<UISprite>().gameObject.transform.rotation.y, texts[i - 1].GetComponentInChildren<UISprite>().gameObject.transform.rotation.z, texts[i - 1].GetComponentInChildren<UISprite>().gameObject.transform.rotation.w);
        }
        btn_GetChips = Global.FindChild<UISceneWidget>(transform, "Chips_button");

        // Without a "Chips_button" child, no chip-purchase handler is attached.
        if (btn_GetChips != null)
        {
            btn_GetChips.OnMouseClick = OnGetChipsClick;
        }
    }

    private void ButtonClose(UISceneWidget eventObj)
    {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		// Restores the earlier music state before hiding the index through UIManager.
		AudioManager.instance.CloseMusic(AudioManager.instance.getLastMusicState());

        MonoSingleton<UIManager>.Instance.SetVisible("UI_XiaoshuoIndex", false);
    }
	

    public void OpenText()
    {
        Reflash();
        // CheckChips spends chips before the buttons are counted, so sections it buys are already
        // shown as open in this pass.
        CheckChips();
        count = 0;
        for (int i = 1; i <= texts.Length; i++)
        {
            // Takes the last two characters of the button name, e.g. "Button_Text07" gives 7.
            int section = int.Parse(texts[i-1].gameObject.name.Substring(texts[i - 1].gameObject.name.Length - 2, 2));
            // If the account's open-section count is above NovelDefManager's current chapter,
            // every button only gets OnTextClick, with no marker or count change. If it is below,
            // the buttons are left untouched.
            if (Account.instance.getCurrentSectionOpenCount()>NovelDefManager.instance.getCurrentChapter())
            {
                texts[i - 1].OnMouseClick = OnTextClick;		//chapter is open
            }
            else if (Account.instance.getCurrentSectionOpenCount() == NovelDefManager.instance.getCurrentChapter())
            {
                // Only a suffix below 1 takes this branch, which treats the button as open without
                // checking GetStory.
                if (section < 1)
                {
                    texts[i - 1].OnMouseClick = OnTextClick;		//chapter is open
                    count++;
                    Destroy(Global.FindChild(texts[i - 1].gameObject.transform, "SpriteTextOld(Clone)"));
                    // The read flag uses the zero-based slot i - 1, while GetStory and the section
                    // numbers start at 1.
                    if (!Account.instance.getStoryRead((i-1)))
                    {
                        // This name check keeps repeated OpenText calls from adding a second "new"
                        // marker.
                        if (Global.FindChild(texts[i - 1].gameObject.transform, "SpriteTextNew(Clone)") == null)
                        {
                            GameObject mark = Instantiate(newGO);
                            mark.transform.parent = Global.FindChild(texts[i - 1].gameObject.transform, "Background").transform;
                            mark.transform.localPosition = Vector3.zero;
                            mark.transform.localScale = Vector3.one;
                        }
                    }
                    else
                    {
                        Destroy(Global.FindChild(texts[i - 1].gameObject.transform, "SpriteTextNew(Clone)"));
                    }
                }
                else if (Account.instance.GetStory(i))
                {
                    Global.FindChild<UISprite>(texts[i - 1].gameObject.transform, "Background").color = Color.white;
                    texts[i - 1].OnMouseClick = OnTextClick;		//chapter is open
                    count++;
                    Destroy(Global.FindChild(texts[i - 1].gameObject.transform, "SpriteTextOld(Clone)"));
                    if (!Account.instance.getStoryRead((i - 1)))
                    {
                        if (Global.FindChild(texts[i - 1].gameObject.transform, "SpriteTextNew(Clone)") == null)
                        {
                            GameObject mark = Instantiate(newGO);
                            mark.transform.parent = Global.FindChild(texts[i - 1].gameObject.transform, "Background").transform;
                            mark.transform.localPosition = Vector3.zero;
                            mark.transform.localScale = Vector3.one;
                        }
                    }
                    else
                    {
                        Destroy(Global.FindChild(texts[i - 1].gameObject.transform, "SpriteTextNew(Clone)"));
                    }
                }
                else
                {
                    // A locked section gets a grey background and at most one "old" marker.
                    Global.FindChild<UISprite>(texts[i - 1].gameObject.transform, "Background").color = Color.gray;
                    if (Global.FindChild(texts[i - 1].gameObject.transform, "SpriteTextOld(Clone)") == null)
                    {
                        GameObject mark = Instantiate(oldGo);
                        mark.transform.parent = Global.FindChild(texts[i - 1].gameObject.transform, "Background").transform;
                        mark.transform.localPosition = Vector3.zero;
                        mark.transform.localScale = Vector3.one;
                    }
                    // Only the first four slots (i = 1..4) offer unlocking; later slots show the
                    // not-yet-available notice.
                    if (i - 1 < 4)
                    {
                        texts[i - 1].OnMouseClick = UnlockStory;
                    }
                    else
                    {
                        texts[i - 1].OnMouseClick = unlockTip;
                    }
                }
            }
            
            // This is rewritten on each pass of the loop, so the label ends up with the final
            // count out of 20.
            label_Count.text = count.ToString() + "/20";
        }
        // The next section to buy is count + 1; with 3 sections open, the label names section 4.
        lab_chipCount.text = ("开启第 " + (count + 1).ToString() + " 节需要碎片 ");
        lab_chip.text = Account.instance.getMapCount().ToString() + "/" + CheckNeedMapCounts(count + 1);
        nextTextNeedMaps = CheckNeedMapCounts(count + 1);
    }

    void unlockTip(UISceneWidget btn)
    {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

		// Both callbacks are cleared so that neither dialog button runs an action left over from
		// an earlier prompt.
		ui_makesure.callback = null;
		ui_makesure.cacelCallBack = null;
        ui_makesure.Set("此章节未正式上线，敬请期待", "取 消", "确 定","确 定");
        ui_makesure.SetVisible(true);
    }

	private void OnGetChipsClick(UISceneWidget ue)
	{
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        // Confirming leads to AddChipsCount.
        ui_makesure.callback = AddChipsCount;
		ui_makesure.SetVisible(true);
		ui_makesure.Set("使用99元即可获得99碎片!", "取 消", "确 定", null);
	}

    private void UnlockStory(UISceneWidget ue)
    {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        // Characters 11 and 12 of a name such as "Button_Text07" are its two digits, giving 7; if
        // they don't parse, TryParse sets index to 0.
        int.TryParse(ue.name.Substring(11, 2),out index);

        ui_makesure.callback = AddChipsCount;
        // The confirm button leads to a chip purchase, and the cancel button leaves for the
        // mission game through LoadToChoose.
        ui_makesure.cacelCallBack = LoadToChoose;
        ui_makesure.SetVisible(true);
        ui_makesure.Set("您没有足够碎片开启最新章节", "冒险", "直接开启", null);

        if (PlayerPrefs.GetInt("kanxiaoshuo", 0) == 0)
        {
            ui_makesure.SetNoviceVisible();
        }
    }
	
    void LoadToChoose()
    {
        // The game mode is set before the scene changes.
        MonoSingleton<UIManager>.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_MISSION;
        AudioManager.instance.CloseMusic(AudioManager.instance.getLastMusicState());
        StartCoroutine(EnterMissionGame());
    }

    /// <summary>
    /// The additive "TempLoading" load starts first, but only the "UIChoose" operation is kept.
    /// With allowSceneActivation off, Unity holds progress at 0.9, so the loop waits for the scene
    /// to finish loading and then lets it activate.
    /// </summary>
    IEnumerator EnterMissionGame()
    {
        AudioManager.instance.CloseMusic(false);
        async = Application.LoadLevelAdditiveAsync("TempLoading");
        async = Application.LoadLevelAsync("UIChoose");
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
    }

    public void CheckChipsCount()
    {
        // Uses the index stored by UnlockStory and ignores the result; OpenText then redraws the
        // buttons.
        CheckChipsCount(index);
        OpenText();
    }

    /// <summary>
    /// When the chip balance covers the section's cost, it deducts the cost, records the section
    /// and sets the save flag. Otherwise it shows the purchase dialog and returns false.
    /// </summary>
    public bool CheckChipsCount(int index)
    {
        if (Account.instance.getMapCount() >= CheckNeedMapCounts(index))
        {
            Account.instance.addMapCount(-CheckNeedMapCounts(index));
            Account.instance.AddStory(index);
            Account.instance.setM_save_f(true);
            return true;
        }
        else
        {
            ui_makesure.callback = AddChipsCount;
            ui_makesure.SetVisible(true);
            ui_makesure.Set("使用99元即可获得99碎片!", "取 消", "确 定", null);
            return false;
        }
    }

    /// <summary>
    /// Cost rises with section number, and section 1 costs nothing. With no online value, the cost
    /// is (i-1)*1000, so i = 4 gives 3000. With an online value v, the product is truncated before
    /// multiplying: i = 2 gives (int)1.5 = 1, so v; i = 3 gives 3v.
    /// </summary>
    int CheckNeedMapCounts(int i)
    {
        if (MonoSingleton<UmengAnalytics>.Instance.GetOnlineBookPieceCountByUmeng() != 0)
        {
            return MonoSingleton<UmengAnalytics>.Instance.GetOnlineBookPieceCountByUmeng() * (int)((i - 1) * 1.5f);
        }
        else
        {
            return (int)((i - 1) * 1000f);
        }
    }

    /// <summary>
    /// Walks sections 1 to 19 in order and buys each unowned one the current balance covers, so
    /// chips go to the lowest sections first. The analytics event name is "5" plus the three-digit
    /// section, e.g. "5007".
    /// </summary>
    void CheckChips()
    {
        for (int i = 1; i < texts.Length; i++)
        {
            if (!Account.instance.GetStory(i))
            {
                if (Account.instance.getMapCount() >= CheckNeedMapCounts(i))
                {
                    Account.instance.addMapCount(-CheckNeedMapCounts(i));
                    Account.instance.AddStory(i);
					Umeng.Analytics.Event("5" + string.Format("{0:D3}", i));
                    Account.instance.setM_save_f(true);
                }
            }
        }
    }





    /// <summary>
    /// Keeps the dialog open and rebinds its cancel button, while the confirm callback keeps its
    /// earlier value. With the payment SDK, cancel leads to Pay.PayItem; otherwise it leads to
    /// buyChips. The prompt shows nextTextNeedMaps from the last OpenText call.
    /// </summary>
    void AddChipsCount()
    {
        ui_makesure.SetVisible(true);

        if (Pay.instance.sdk)
        {
            Pay.instance.itemIndex = "碎片";
            ui_makesure.cacelCallBack = Pay.instance.PayItem; ;
        }else
        {
            ui_makesure.cacelCallBack = buyChips;
        }
        ui_makesure.Set("是否花费2元购买" + nextTextNeedMaps.ToString() + "碎片？", "购买", "取消", null);
    }

    public void buyChips()
    {
        // Adds exactly the cost of section count + 1; the CheckChips call inside OpenText then
        // spends it to unlock that section.
        Account.instance.addMapCount(CheckNeedMapCounts(count + 1));
        Account.instance.setM_save_f(true);
        OpenText();
    }

    private void OnTextClick(UISceneWidget eventObj)
    {
		Umeng.Analytics.Event("1302");

		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        // The section number comes from the button name's two-digit suffix.
        int section = int.Parse(eventObj.gameObject.name.Substring(eventObj.gameObject.name.Length - 2, 2));
        if (xiaoshuoText != null)
        {
            MonoSingleton<UIManager>.Instance.SetVisible("UI_XiaoshuoText", true);
            string str = NovelDefManager.instance.getNovel(section);
            // The viewer is filled only when NovelDefManager returns non-empty text.
            if (str != null && str != string.Empty)
            {
                xiaoshuoText.setSelectionNum(section);
                xiaoshuoText.SetText(str);
                xiaoshuoText.SetText(str);
            }
        }
        
        if (!Account.instance.getStoryRead(section-1))
        {
            Account.instance.setStoryRead(section - 1, true);
        }
        // Removes both marker kinds under the clicked button's Background.
        if (eventObj.transform.Find("Background/SpriteTextNew(Clone)") != null)
        {
            Destroy(eventObj.transform.Find("Background/SpriteTextNew(Clone)").gameObject);
        }
        if (eventObj.transform.Find("Background/SpriteTextOld(Clone)") != null)
        {
            Destroy(eventObj.transform.Find("Background/SpriteTextOld(Clone)").gameObject);
        }
    }
}
