/*
 * Runs the second card-mode popup, which has close, start and turntable buttons. It also has a
 * jackpot label that counts down over time and a scrolling feed of random winner lines, with rows
 * recycled as they scroll up. Starting needs a card ticket; without one, a confirm dialog offers
 * mission mode instead. Either path loads UIChoose asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICradSecond : UIScene  {

    UISceneWidget btn_close;
    UISceneWidget btn_start;
    UISceneWidget btn_turntable;

    UILabel[] phoneLabs;

    Transform allLabel;
    TweenPosition allLabelTP;

	UILabel jackpotUILabel;

	/// <summary>
	/// Daily amount before scaling; Awake divides it by 100 and derives the per-minute rate from
	/// the result.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat jackpotMoneyADay = 10000f;

	float moneyEveryMinute = 1f;

    public List<Transform> trans_phoneNum = new List<Transform>();
    public Vector3 speed;
    int index;

    GameObject obj_novice;
    UISceneWidget button_novice_start;


    AsyncOperation async;

    protected override void Awake() {

        btn_close = Global.FindChild<UISceneWidget>(transform, "ButtonClose");
        btn_start = Global.FindChild<UISceneWidget>(transform, "ButtonStartGame");
        btn_turntable = Global.FindChild<UISceneWidget>(transform, "ButtonTurntable");

        btn_close.OnMouseClick = OnCloseClick;
        btn_start.OnMouseClick = OnStartClick;
        btn_turntable.OnMouseClick = OnTrunClick;


        allLabel = Global.FindChild<Transform>(transform, "AllLable");
        allLabelTP = allLabel.GetComponent<TweenPosition>();


        jackpotUILabel = Global.FindChild<UILabel>(Global.FindChild<Transform>(transform, "Sprite_JiangChi"), "Label_Jackpot");

        // Example with the default 10000: the daily value becomes 100, the per-minute rate 0.1,
        // and Start's repeat interval 60 / 0.1 = 600 seconds.
        jackpotMoneyADay = (float)jackpotMoneyADay / 100f;


        moneyEveryMinute = (float)jackpotMoneyADay / 1000f;


        phoneLabs = allLabel.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < phoneLabs.Length; ++i) {
            phoneLabs[i].text = RandomPhone();
        }


        obj_novice = Global.FindChild(transform, "NoviceUI");
        if (obj_novice != null) {
            button_novice_start = Global.FindChild<UISceneWidget>(obj_novice.transform, "ButtonStartGameNovice");
            if (button_novice_start != null) {
                button_novice_start.OnMouseClick = OnStartClick;
            }
            obj_novice.SetActive(false);
        }
        if (obj_novice != null && PlayerPrefs.GetInt("onecard", 0) == 0) {
            obj_novice.SetActive(true);
        }
		
		
    }

    protected override void Start() {
        base.Start();

        float onlineMoney = MonoSingleton<UmengAnalytics>.Instance.GetOnlineJackpotMoney();
        
        if (onlineMoney != 0) {
            jackpotUILabel.text = onlineMoney.ToString();
        } else {
        jackpotUILabel.text = MonoSingleton<UmengAnalytics>.Instance.GetJackpotMoney().ToString();
        }

        // Jackpot first runs immediately, then every 60 / moneyEveryMinute seconds; a zero rate
        // would give an infinite interval.
        InvokeRepeating("Jackpot", 0f, 60/ moneyEveryMinute);
    }

    void OnEnable(){
        StartCoroutine(allLabelControll());
    }

    protected override void Update() {
        // Recycles rows in order 0 to 4: when the current row rises above -0.17 it is moved back
        // to y -0.51 and relabelled. trans_phoneNum and phoneLabs need at least five matching
        // entries.
        Vector3 pos = trans_phoneNum[index].position;
        if (pos.y > -0.17f)
        {
            trans_phoneNum[index].position = new Vector3(0, -0.51f, 0);
            phoneLabs[index].text = RandomPhone();
            index++;
            if (index >= 5)
            {
                index = 0;
            }
        }
    }

    void Jackpot() {

        // No decrease between 03:00 and 09:59, since hours 3 through 9 return early.
        if (System.DateTime.Now.Hour > 2 && System.DateTime.Now.Hour < 10) {
            return;
        }
        
        // Commas are stripped before parsing: "1,234,567" becomes 1234567, and the label is
        // rewritten as 1234467 without separators.
        string[] groups = jackpotUILabel.text.Split(',');
        string digits = string.Empty;
        for (int i = 0; i < groups.Length; ++i) {
            digits += groups[i];
        }

        int multipleMoney = int.Parse(digits);

        multipleMoney -= 100;

        jackpotUILabel.text = multipleMoney.ToString(); 
    }

    /// <summary>
    /// Every six seconds the old tween is replaced by one that moves the label block 300 units
    /// right from where it stands. Once it reaches x 600, it is first moved back to x -600.
    /// </summary>
    IEnumerator allLabelControll()
    {
        allLabelTP.from.x = 0f;
        allLabelTP.to.x = 300f;

        while (true)
        {
            yield return new WaitForSeconds(6);

            Destroy(allLabel.GetComponent<TweenPosition>());

            if (allLabel.localPosition.x >= 600f)
            {
                allLabel.localPosition = new Vector3(-600f,allLabel.localPosition.y , allLabel.localPosition.z);
            }

            allLabelTP = allLabel.gameObject.AddComponent<TweenPosition>(); 
            allLabelTP.from = allLabel.localPosition;
            allLabelTP.from.y = allLabel.localPosition.y;
            allLabelTP.to.x = allLabel.localPosition.x + 300f;
            allLabelTP.to.y = allLabel.localPosition.y;

        }
    }

    // 随机话费获得信息
    string RandomPhone()
    {
        // Builds a display line: a three-digit prefix from one of three ranges, with 154 replaced
        // by "170", then the masked middle, then four random digits.
        int phoneBuf = Random.Range(0, 3);

        string stringPhone = "玩家";

        switch (phoneBuf)
        {
            case 0:
                stringPhone += Random.Range(130, 140).ToString();
                break;
            case 1:
                int unicom = Random.Range(150, 159);
                if (unicom == 154)
                {
                    stringPhone += "170";
                }
                else
                {
                    stringPhone += unicom;
                }
                break;
            default:
                stringPhone += Random.Range(180, 190).ToString();
                break;
        }

        stringPhone += "XXXX";

        stringPhone += Random.Range(1000, 10000).ToString();

        stringPhone += "获得话费100元";

        return stringPhone;
    }

    void OnCloseClick(UISceneWidget en) {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        SetVisible(false);
    }

    void OnStartClick(UISceneWidget en) {

        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);

        // With a ticket, the novice flag is set and card mode starts. Without one, the confirm
        // dialog's cacelCallBack starts mission mode through StartIEEnterGame.
        if (Account.instance.GetCardTime() > 0) {
            if (PlayerPrefs.GetInt("onecard", 0) == 0) {
                PlayerPrefs.SetInt("onecard", 1);
            }
            MonoSingleton<UIManager>.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_CARDMODE;
            StartCoroutine(EnterMissionGame());

        }else {
            UI_MakeSure ui_mkSure = MonoSingleton<UIManager>.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
            if (ui_mkSure != null) {
                ui_mkSure.SetVisible(true);
                ui_mkSure.cacelCallBack = StartIEEnterGame;
                ui_mkSure.Set("您暂时没有入场券，快到特定关卡冒险得到入场券，或开启VIP获得入场券", "冒险", "确定", null);
            }
        }
    }

    void StartIEEnterGame(){
        MonoSingleton<UIManager>.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_MISSION;
        StartCoroutine(EnterMissionGame());
    }

    IEnumerator EnterMissionGame() {
        AudioManager.instance.CloseMusic();

        //界面过渡 load level background asynchronously
        async = Application.LoadLevelAdditiveAsync("TempLoading");

        // Activation is held back, so Unity stops progress at 0.9 until allowSceneActivation is
        // set back to true.
        async = Application.LoadLevelAsync("UIChoose");
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            yield return null;
        }
        // Activate the Scene
        async.allowSceneActivation = true;

    }

    void OnTrunClick(UISceneWidget en) {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Turntable", true);
    }

}
