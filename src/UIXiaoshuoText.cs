/*
 * Shows one novel section as pages and animates page turns. SetText splits the section's text into
 * pages with the label's Wrap and shows the first page. Presses and drags on the full-screen
 * sprite, or on the novice sprite, slide an "effect" overlay page; after release, Update completes
 * the slide and moves index by one page. The next-section button appears on the last page and
 * either loads the next owned section or offers a purchase through the shared dialog. Closing
 * hides the viewer and calls UIXiaoshuoIndex.OpenText so the index reflects what was read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIXiaoshuoText : UIScene {
    private UILabel mLabel_Text;
    private UISceneWidget mClose_Button;


    Transform effect;

	UISceneWidget fullScreen;
	UILabel label_effectText;
    private UILabel label_effect_foot;
    private UILabel label_effect_head;

    UILabel label_foot;
    UILabel label_head;

    /// <summary>
    /// Set by DragBookEffect when a turn starts and cleared by Update when it ends, so only one
    /// turn runs at a time.
    /// </summary>
    bool truning = false;
	/// <summary>
	/// Set true on release and false on press, so Update animates only after the finger lifts.
	/// </summary>
	bool pressed = false;

    /// <summary>
    /// Zero-based page currently shown.
    /// </summary>
    int index;

	/// <summary>
	/// Number of pages produced by the last SetText call.
	/// </summary>
	int selctionCount;

	/// <summary>
	/// Start position of the overlay for a backward turn.
	/// </summary>
	Vector3 V3_trunback = new Vector3(-350f, 0f, 0f);
	/// <summary>
	/// Sum of the negated drag x since the last release; OnPress uses it to tell a tap from a drag.
	/// </summary>
	float moveDelta = 0f;

    bool isNext = false;

    public List<string> List_textTemp = new List<string>();

    protected int selctionNum;

    public void setSelectionNum(int _num) {
        selctionNum = _num;
    }

    private UISceneWidget btn_left;
	private UI_MakeSure makeSure;

	private UISceneWidget button_novice_ground;
	GameObject obj_novice;
    GameObject obj_novice2;

    protected override void Awake()
    {
        base.Start();

        // Section 1 is shown until setSelectionNum sets another.
        selctionNum = 1;
        mLabel_Text= Global.FindChild<UILabel>(transform, "Label_Text");
        mLabel_Text.spacingX = 3;
        mLabel_Text.spacingY= 3;

        effect = Global.FindChild<Transform>(transform, "effect");
        label_effect_foot = Global.FindChild<UILabel>(effect.transform, "Label_foot");
        label_effect_head = Global.FindChild<UILabel>(effect.transform, "Label_head");
		label_effectText = effect.GetComponentInChildren<UILabel>();
        label_effectText.spacingX = 3;
        label_effectText.spacingY = 3;

		fullScreen = Global.FindChild<UISceneWidget>(transform, "Sprite_Black");

        label_foot= Global.FindChild<UILabel>(transform, "Label_foot");
        label_head = Global.FindChild<UILabel>(transform, "Label_head");

		if (fullScreen != null)
		{
			fullScreen.OnMousePress = OnPress;
			fullScreen.OnMouseDrag = DragBookEffect;
		}

        mClose_Button = GetWidget("Button_Close");
        mClose_Button.OnMouseClick = ButtonClose;

		// The overlay stays parked at Global.HidePos until a drag starts a turn.
		effect.localPosition = Global.HidePos;




        btn_left = Global.FindChild<UISceneWidget>(transform, "Button_Next");
        if (btn_left!=null)
        {
            btn_left.OnMouseClick = OnNextClick;
        }
		

		makeSure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");



		obj_novice = Global.FindChild(transform, "Novice");
        obj_novice2 = Global.FindChild(transform, "Novice2");



        if (obj_novice != null)
        {
			button_novice_ground = Global.FindChild<UISceneWidget>(obj_novice.transform, "Sprite_button");

			button_novice_ground.OnMousePress = OnPress;
			button_novice_ground.OnMouseDrag = DragBookEffect;


			if (PlayerPrefs.GetInt("kanxiaoshuo", 0) == 0)
			{
				obj_novice.SetActive(true);
                obj_novice2.SetActive(false);
			}
			else
			{
				obj_novice.SetActive(false);
                obj_novice2.SetActive(false);
            }
        }
       
    }

    /// <summary>
    /// On each pass, Wrap fits as much remaining text as the label's height allows into page. The
    /// loop then counts the source characters that page used: a '\n' not at position 0 and not
    /// preceded by '\r' is not counted. For example, page "ab\ncd" counts 4, so the first 4
    /// characters are dropped from text. The loop repeats until no text remains.
    /// </summary>
    public void SetText(string text)
    {
        index = 0;

		List_textTemp.Clear();
		while (text.Length > 0)
		{
            string page = string.Empty;
            mLabel_Text.Wrap(text, out page, mLabel_Text.height);

            int count = 0;
            for (int i = 0; i < page.Length; i++)
            {
                if (page[i] == '\n' && i != 0 && page[i-1]!='\r')
                {
                    continue;
                }
                count++;
            }

            text = text.Substring(count);
			List_textTemp.Add(page);
		}
		selctionCount = List_textTemp.Count;
		SetLabel(List_textTemp[0],List_textTemp[0],0,0);
	}



	/// <summary>
	/// text goes to the main label and text2 to the overlay, with 1-based page numbers in each
	/// footer. The next button appears only when the index field is on the last page and
	/// selctionNum is not the maximum chapter.
	/// </summary>
	void SetLabel(string text, string text2,int _cur_page,int _next_page)
	{
		mLabel_Text.text = text;
		label_effectText.text = text2;
		label_foot.text = (_cur_page + 1) + " / " + List_textTemp.Count;
		label_head.text = "第" + selctionNum + "节";

        label_effect_foot.text = (_next_page + 1) + " / " + List_textTemp.Count;
        label_effect_head.text = "第" + selctionNum + "节";
        if (index + 1 == List_textTemp.Count && !NovelDefManager.instance.isMaxChapter(selctionNum))
		{
			btn_left.gameObject.SetActive(true);
		}
		else
		{
			btn_left.gameObject.SetActive(false);
		}

    }

	private void ButtonClose(UISceneWidget eventObj)
	{
        // Analytics event 1304 fires only when the second novice overlay is showing.
        if (obj_novice2.activeSelf)
        {
            Umeng.Analytics.Event("1304");
        }

		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        SetVisible(false);

        // While the tutorial flag is still 0, the index screen switches to its second novice
        // button.
        if (PlayerPrefs.GetInt("kanxiaoshuo", 0) == 0)
        {
            MonoSingleton<UIManager>.Instance.GetUI<UIXiaoshuoIndex>("UI_XiaoshuoIndex").SetNoviceButtonVisibel();
            obj_novice2.SetActive(false);
        }

        MonoSingleton<UIManager>.Instance.GetUI<UIXiaoshuoIndex>("UI_XiaoshuoIndex").OpenText();
    }

	void OnPress(UISceneWidget eventObj, bool isPress)
	{
		// On release, if a drag moved the page, moveDelta is reset and Update finishes the turn. A
		// tap instead redraws the current page and hides the overlay.
		if (isPress == false)
		{
			if (obj_novice.activeSelf)
			{
				obj_novice.SetActive(false);
			}

            if (moveDelta != 0)
            {
                moveDelta = 0;
            }
            else
            { 
                SetLabel(List_textTemp[index], List_textTemp[index], index, index);
                effect.localPosition = Global.HidePos;
            }

            pressed = true;
		}
		else
		{
			pressed = false;
		}
	}

	/// <summary>
	/// A rightward drag of more than 20 units, away from the first page, starts a backward turn:
	/// the overlay starts at -350 showing the previous page. A leftward drag of 20 or more, with a
	/// page still ahead, starts a forward turn: the overlay at 0 shows the current page while the
	/// main label already shows the next. After that, the overlay follows the horizontal drag while
	/// its x is not above 0.
	/// </summary>
	void DragBookEffect(UISceneWidget eventObj , Vector2 delta)
	{
		if (delta.x > 20f && index != 0 && truning == false)
		{
			isNext = false;
			effect.localPosition = V3_trunback;
			truning = true;

			SetLabel(List_textTemp[index], List_textTemp[index - 1],index,index-1);
		}
		else if (delta.x <= -20f && index <= selctionCount - 2 && truning == false)
		{
			isNext = true;
			effect.localPosition = Vector3.zero;
			truning = true;
			SetLabel(List_textTemp[index + 1], List_textTemp[index],index+1,index);
		}

		if (effect.localPosition.x > 0 || index > List_textTemp.Count)
			return;

		moveDelta -= delta.x;
		delta.y = 0f;
		effect.localPosition += (Vector3)delta;

		if (eventObj.transform.parent.name == "Novice" && truning == true)
		{
			Umeng.Analytics.Event("1303");
		}
    }

	IEnumerator IE_Trunning()
	{
		if (isNext && index < selctionCount - 1)
		{
			while (effect.localPosition.x > -400)
			{
				effect.localPosition -= Vector3.right * 100;
				yield return null;
			}
		}
		else
		{
			while (effect.localPosition.x <= -10)
			{
				effect.localPosition = Vector3.Lerp(effect.localPosition, Vector3.zero, 0.3f);
				yield return null;
			}
		}
		CalculateSelction();

        SetLabel(List_textTemp[index], List_textTemp[index],index,index);
        effect.localPosition = Global.HidePos;

		if (PlayerPrefs.GetInt("kanxiaoshuo",0) == 0)
		{
			obj_novice2.SetActive(true);
			var button = Global.FindChild<UISceneWidget>(obj_novice2.transform, "Sprite_button");
			if (button != null)
			{
				button.OnMouseClick = ButtonClose;
			}
		}
		truning = false;
	}
    
    void Update()
    {
		// Nothing happens until a turn has started and the press has been released.
		if (truning == false || pressed == false)
            return;

        if (isNext && index < selctionCount - 1)
        {
            // A forward turn slides 50 units per frame until x reaches -400, which takes 8 frames
            // from 0.
            if (effect.localPosition.x > -400)
            {
                effect.localPosition -= Vector3.right * 50;
                return;
            }
            truning = false;

			if (PlayerPrefs.GetInt("kanxiaoshuo", 0) == 0)
			{
				obj_novice2.SetActive(true);
			}
        }
        else
        {
            // A backward turn moves 30% of the way toward zero each frame until x is above -10.
            if (effect.localPosition.x <= -10)
            {
                effect.localPosition = Vector3.Lerp(effect.localPosition, Vector3.zero, 0.3f);
                return;
            }
            truning = false;
        }

        CalculateSelction();

		SetLabel(List_textTemp[index] , List_textTemp[index],index,index);
		effect.localPosition = Global.HidePos;


		truning = false;
    }

    void CalculateSelction()
    {
        index += isNext ? 1 : -1;

        // Clamping keeps index within 0 to selctionCount - 1.
        index = Mathf.Clamp(index, 0, selctionCount - 1);
    }


    void OnNextClick(UISceneWidget ue)
    {
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        int wantSelectionNum = selctionNum + 1;

        // An owned next section loads directly and is marked read.
        if (Account.instance.GetStory(wantSelectionNum))
		{
            SetText(NovelDefManager.instance.getNovel(wantSelectionNum));
            selctionNum = wantSelectionNum;
            label_head.text = "第" + wantSelectionNum + "节";
            if (!Account.instance.getStoryRead(wantSelectionNum-1))
            {
                Account.instance.setStoryRead(wantSelectionNum-1, true);
            }
        }
        else
        {
			if (makeSure == null)
			{
				makeSure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
			}
           // When the UmengAnalytics mode flag is on, with the SDK the cancel button is bound to
           // PayItem without showing the dialog; without the SDK, Next unlocks the section
           // immediately.
           if (MonoSingleton<UmengAnalytics>.Instance.GetMode())
	        {
				if (Pay.instance.sdk)
				{
					Pay.instance.itemIndex = "碎片";
					makeSure.cacelCallBack = Pay.instance.PayItem;
				}
				else
				{
					Next();
				}
			}
			else
			{
				makeSure.SetVisible(true);
				// The price prompt appears only for section numbers below 5. It shows
				// (wantSelectionNum-1)*1000, e.g. 2000 for section 3, which matches the fallback
				// cost in CheckNeedMapCounts.
				if (selctionNum + 1 < 5)
			{
				    makeSure.Set("是否花费2元购买" + ((wantSelectionNum - 1) * 1000).ToString() + "碎片？", "购 买", "取 消", null);
				    if (Pay.instance.sdk)
				    {
						Pay.instance.itemIndex = "碎片";
					    makeSure.cacelCallBack = Pay.instance.PayItem;
				    }
				    else
				    {
					    makeSure.cacelCallBack = Next;
				    }
			    }
			else
			{
				makeSure.callback = null;
				makeSure.cacelCallBack = null;
				makeSure.Set("此章节未正式上线，敬请期待", "取 消", "确 定", "确 定");
			}
		}
		}
	}

	public void Next()
	{
		Umeng.Analytics.Event("4013");
		Umeng.GA.Pay(2, Account.instance.UmengPaySource, "碎片临时购买", 1, 2);
		// Increments selctionNum in place and uses the new value to record, save, load and mark
		// the section as read.
		int curSelction = selctionNum += 1;
		label_head.text = "第" + curSelction + "节";

		Account.instance.AddStory(curSelction);
		Account.instance.setM_save_f(true);
		SetText(NovelDefManager.instance.getNovel(curSelction));
		if (!Account.instance.getStoryRead(curSelction - 1))
		{
			Account.instance.setStoryRead(curSelction - 1, true);
		}
	}
}
