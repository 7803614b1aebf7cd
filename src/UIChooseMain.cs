/*
 * Runs the character-select screen: it wires arrow, start and rotate widgets to handlers, and
 * Reflash shows coin and gem counts. It also walks first-time players through a tutorial gated by
 * the PlayerPrefs key oneUInovice. While that key is 0, Start disables book collider events and
 * shows the arrow hints. Each ground-button click then advances one step (arrows, level-up, pet,
 * horse) until the last step hides the tutorial, re-enables book events and stores 1. Dragging the
 * rotate widget spins both page players around y. Releasing it starts a coroutine that eases them
 * back toward angles saved by SetTrans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Umeng;

public class UIChooseMain : UIScene
{
    UILabel Label_Coin;
    UILabel Label_Diamiond;
    UISceneWidget m_bt_left;
    UISceneWidget m_bt_right;
    UISceneWidget m_bt_start;
    UISceneWidget btn_roateModle;

    GameObject obj_NoviceUI;
    UISprite spr_button_left;
    UISprite spr_button_right;
    UISceneWidget spr_button_start;
    UISprite spr_levelup;
    UISprite spr_pet;
    UISprite spr_horse;
    UISceneWidget bt_ground;
    UILabel bel_label;

    Transform trans01;
    Transform trans02;

    UI_MakeSure _makeSure;

    public bool startButtonClick = false;
    protected override void Start()
    {
        
        base.Start();
        _makeSure = GetComponentInChildren<UI_MakeSure>();
        // The confirmation dialog starts hidden; GetMakeSure hands it to other code, or null when
        // it is absent.
        if (_makeSure != null)
        {
            _makeSure.gameObject.SetActive(false);
        }
        Label_Coin = Global.FindChild<UILabel>(transform, "Label_Coin");
        Label_Diamiond = Global.FindChild<UILabel>(transform, "Label_Diamond");

        // Each widget is optional; a handler is attached only when the child is found.
        m_bt_left = GetWidget("Button_Left");
        if (m_bt_left != null)
        {
            m_bt_left.OnMouseClick = ButtonLeftOnClick;
        }

        m_bt_right = GetWidget("Button_Right");
        if (m_bt_right != null)
        {
            m_bt_right.OnMouseClick = ButtonRightOnClick;
        }

        m_bt_start = GetWidget("Button_Start");
        if (m_bt_start != null)
        {
            m_bt_start.OnMouseClick = ButtonStartOnClick;
        }
        btn_roateModle = GetWidget("Button_RoateModel");
        if (btn_roateModle != null)
        {
            btn_roateModle.OnMouseDrag = OnRoateDrag;
            btn_roateModle.OnMousePress = OnRoatePress;
        }
        // Every tutorial part is hidden first and shown below only on a first run.
        obj_NoviceUI = Global.FindChild(this.transform, "NoviceUI");
        if (obj_NoviceUI != null)
        {
            spr_button_left = Global.FindChild<UISprite>(obj_NoviceUI.transform, "Sprite_Left");
            if (spr_button_left != null)
            {
                spr_button_left.gameObject.SetActive(false);
            }
            spr_button_right = Global.FindChild<UISprite>(obj_NoviceUI.transform, "Sprite_Right");
            if (spr_button_right != null)
            {
                spr_button_right.gameObject.SetActive(false);
            }
            bt_ground = Global.FindChild<UISceneWidget>(obj_NoviceUI.transform, "Button_Ground");
            if (bt_ground != null)
            {
                bt_ground.OnMouseClick = OnButtonGroundClick;
                bt_ground.gameObject.SetActive(false);
            }
            bel_label = Global.FindChild<UILabel>(obj_NoviceUI.transform, "UI_Novice_Label");
            if (bel_label != null)
            {
                bel_label.transform.parent.gameObject.SetActive(false);
            }
            spr_levelup = Global.FindChild<UISprite>(obj_NoviceUI.transform, "Sprite_LevelUp");
            if (spr_levelup != null)
            {
                spr_levelup.gameObject.SetActive(false);
            }
            spr_pet = Global.FindChild<UISprite>(obj_NoviceUI.transform, "Sprite_Pet");
            if (spr_pet != null)
            {
                spr_pet.gameObject.SetActive(false);
            }
            spr_horse = Global.FindChild<UISprite>(obj_NoviceUI.transform, "Sprite_Horse");
            if (spr_horse != null)
            {
                spr_horse.gameObject.SetActive(false);
            }
        }
        // A missing key reads as 0, so a fresh install starts the tutorial; book collider events
        // stay off until its last step.
        if (PlayerPrefs.GetInt("oneUInovice", 0) == 0)
        {
            MonoSingleton<BookColliderEvent>.Instance.setEnable(false);
            if (obj_NoviceUI != null)
            {
                if (spr_button_left != null)
                {
                    spr_button_left.gameObject.SetActive(true);
                }
                if (spr_button_right != null)
                {
                    spr_button_right.gameObject.SetActive(true);
                }
                if (bt_ground!= null)
                {
                    bt_ground.gameObject.SetActive(true);
                }
                if (bel_label != null)
                {
                    bel_label.transform.parent.gameObject.SetActive(true);
                    bel_label.text = "点击向左向右箭头切换人物";
                    bel_label.pivot = UIWidget.Pivot.Center;
                    // Tutorial start is logged to analytics; events 1106 to 1109 mark the later
                    // steps.
                    Umeng.Analytics.Event("1105");
                }
            }
        }
    }
    public UI_MakeSure GetMakeSure()
    {
        return _makeSure;
    }
    public void OnButtonGroundClick(UISceneWidget obj) 
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // The active sprite marks the current step, checked in the order arrows, level-up, pet,
        // horse; each click hides it and shows the next. This assumes all tutorial sprites and the
        // label were found in Start.
        if (spr_button_left.gameObject.activeSelf && spr_button_right.gameObject.activeSelf )
        {
            spr_button_left.gameObject.SetActive(false);
            spr_button_right.gameObject.SetActive(false);
            bel_label.text = "升级可以提高人物属性";
            bel_label.pivot = UIWidget.Pivot.Center;
            spr_levelup.gameObject.SetActive(true);
            Umeng.Analytics.Event("1106");
        }
        else if (spr_levelup.gameObject.activeSelf)
        {
            spr_levelup.gameObject.SetActive(false);
            bel_label.text = "这里可以召唤和升级您的宠物";
            bel_label.pivot = UIWidget.Pivot.Center;
            spr_pet.gameObject.SetActive(true);
            Umeng.Analytics.Event("1107");
        }
        else if (spr_pet.gameObject.activeSelf)
        {
            spr_pet.gameObject.SetActive(false);
            spr_pet.gameObject.SetActive(false);
            bel_label.text = "这里可以召唤和升级您的坐骑";
            bel_label.pivot = UIWidget.Pivot.Center;
            spr_horse.gameObject.SetActive(true);
            Umeng.Analytics.Event("1108");
        }
        else if (spr_horse.gameObject.activeSelf)
        {
            // Last step: hides the tutorial, restores book events and stores 1 so it does not show
            // again.
            this.obj_NoviceUI.gameObject.SetActive(false);
            MonoSingleton<BookColliderEvent>.Instance.setEnable(true);
            PlayerPrefs.SetInt("oneUInovice", 1);
            Umeng.Analytics.Event("1109");
        }
    }
    public void Reflash()
    {
        // Uses labels found in Start, so Reflash must not run before Start.
        Label_Coin.text = Account.instance.getGoldCoin().ToString();
        Label_Diamiond.text = Account.instance.getGems().ToString();
    }
    public void ButtonLeftOnClick(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.CHANGE_PAGE);
        MonoSingleton<BookEventManager>.Instance.OnButtonLeft();
             
    }

    public void ButtonRightOnClick(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.CHANGE_PAGE);
        MonoSingleton<BookEventManager>.Instance.OnButtonRight();
    }


    public void ButtonStartOnClick(UISceneWidget eventObj)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // Set here and not reset in this class.
        startButtonClick = true;
        MonoSingleton<BookEventManager>.Instance.ButtonEnter();
        // Only card and infinite modes log an event; other modes log nothing.
        switch (MonoSingleton<UIManager>.Instance.m_Game_Type)
        {
            case GAME_MODE_TYPE.GAME_MODE_CARDMODE:
                Umeng.Analytics.Event("GAME_MODE_CARDMODE");
                break;

            case GAME_MODE_TYPE.GAME_MODE_INFINITE:
                Umeng.Analytics.Event("GAME_MODE_INFINITE");               
                break;
        }
    }

    void BuyTicket()
    {
        // Adds one card time and sets the account save flag.
        Account.instance.AddCardTime(1);
        Account.instance.setM_save_f(true);
    }

    /// <summary>
    /// 设置旋转物体
    /// </summary>
    /// <param name="trans1"></param>
    /// <param name="trans2"></param>
    public void SetTrans(Transform trans1, Transform trans2)
    {
        // A null argument leaves that slot's transform and saved angle unchanged.
        if (trans1 != null )
        {
            trans01 = trans1;
            tran01selfAngle = trans1.localEulerAngles;
        }
        if (trans2 != null)
        {
            trans02 = trans2;
            tran02selfAngle = trans2.localEulerAngles;
        }
    }
    /// <summary>
    /// 滑动人物
    /// </summary>
    /// <param name="ue"></param>
    /// <param name="delta"></param>
    void OnRoateDrag(UISceneWidget ue, Vector2 delta)
    {
        // Each drag takes the transforms from both page players, replacing those from SetTrans,
        // while the saved return angles still come from SetTrans.
        trans01 = MonoSingleton<PageProcessor>.Instance.pageA.Player.transform;
        trans02 = MonoSingleton<PageProcessor>.Instance.pageB.Player.transform;
        // Rotation is blocked while the first player plays anim1.
        if (trans01.animation != null && trans01.animation.IsPlaying("anim1"))
        {
            return;
        }
        Vector3 angle1=Vector3.zero;
        // Horizontal drag maps straight to degrees around y: delta.x of 5 turns both models by -5
        // degrees.
        angle1.y = delta.x;
        trans01.localEulerAngles -= angle1;

        trans02.localEulerAngles -= angle1;
    }
    Vector3 tran01selfAngle;
    Vector3 tran02selfAngle;
    void OnRoatePress(UISceneWidget ue, bool press)
    {
        if (press)
        {
            // Stopping by name works because the coroutine is started with the same string;
            // pressing halts the easing so it does not fight the drag.
            StopCoroutine("IE_ReturnAngle");
           

        }
        else
        {
            StartCoroutine("IE_ReturnAngle");
           
        }
        

    }
	/// <summary>
	/// 旋转至自身角度
	/// </summary>
	/// <returns></returns>
    IEnumerator IE_ReturnAngle()
    {
        // Loops only while both models are more than 1 degree off their saved y, so it ends once
        // either gets within 1 degree or either transform is null.
        while (trans01 != null && Mathf.Abs(trans01.localEulerAngles.y - tran01selfAngle.y) > 1 && trans02 != null && Mathf.Abs(trans02.localEulerAngles.y - tran02selfAngle.y) > 1)
        {
            // A factor of 0.1 closes a tenth of the remaining gap per frame: 90 degrees off
            // becomes 81, then 72.9.
            trans01.localEulerAngles = Vector3.Lerp(trans01.localEulerAngles, tran01selfAngle, 0.1f);
            trans02.localEulerAngles = Vector3.Lerp(trans02.localEulerAngles, tran02selfAngle, 0.1f);
            yield return null;

        }
    }
}
