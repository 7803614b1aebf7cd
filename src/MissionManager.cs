/*
 * Persistent singleton that loads the mission, build and endless XML resources at Start and fills
 * the shared Mission from them. setCurrentMission sets up the goal slots and level chunks for a
 * numbered mission, id 99 builds an endless run from a random chunk group, and
 * CreatNoviceGuideLevelChunk builds the guide level from build group 0. The manager keeps one
 * mission control per control type for gameplay to look up, rolls end-of-run prizes from a
 * weighted table, places the finish mark and answers Escape with a quit confirmation. Start must
 * run before any setter, because the XML nodes and the Mission are null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 基本任务类
/// </summary>
public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Id of the mission last set. It decides whether setCurrentMission reloads data, and SaveDate
    /// uses id - 1 as the account's star index.
    /// </summary>
    protected int m_current_mission_id = 0;
    [SerializeField]
    protected Mission m_mission;
    public LotteryInfo currentPrize;
    public List<LotteryInfo> elsePrize;
    public InGame inGame;
    public int MaxMissonCount;
    public MissionLevel infiniteLevel;
    public GameObject theFinishMarks;
    /// <summary>
    /// The finish mark currently in the scene, if any; showFinishMark destroys it before placing a
    /// new one, so at most one exists.
    /// </summary>
    public GameObject instanceTheFinishMarks;
    public int infinitIndex;
    public int currentLv = 1;
    public int currentPlatform = 1;

    /// <summary>
    /// Set by CreatTransitionPlatform: true when a transition chunk was appended, false when the
    /// roll matched the current type.
    /// </summary>
    public bool creatTransitionPlatformState
    {
        get;
        set;
    }

    private XMLParser missionParser;
    private XMLNodeList missionList;
    private XMLNode missionNode;

    private XMLParser missionBuildParser;
    private XMLNodeList missionBuildList;
    private XMLNode missionBuildNode;

    private XMLParser endlessParser;
    private XMLNodeList endlessList;
    private XMLNode endlessNode;

    /// <summary>
    /// 生成终点线
    /// </summary>
    /// <param name="distance"></param>
    public void showFinishMark(float distance)
    {
        if (instanceTheFinishMarks != null)
        {
            GameObject.Destroy(instanceTheFinishMarks);
            instanceTheFinishMarks = null;
        }
        // Spawns the mark distance units ahead along the player's local forward axis, turned 90
        // degrees about Y, then forces its Y to -10 while keeping X and Z.
        instanceTheFinishMarks = GameObject.Instantiate(theFinishMarks, inGame.Player.gameObject.transform.TransformPoint(0, 0, distance), Quaternion.Euler(0, 90, 0));
        instanceTheFinishMarks.transform.position = new Vector3(instanceTheFinishMarks.transform.position.x, -10, instanceTheFinishMarks.transform.position.z);
    }

    //添加变换关卡

    public bool CreatTransitionPlatform()
    {
        // Reads how many endless types exist and rolls the next one. If the roll equals the
        // current transitionType, nothing is added. Otherwise one chunk built from the current
        // type's platform, scene and style is appended, and the current type becomes the rolled
        // one. With 3 types, current 0 and a roll of 2, a type-0 chunk is added and later chunks
        // come from type 2.
        int typeCount = int.Parse(endlessNode.GetValue("root>0>@type_size"));

        int nextType = UnityEngine.Random.Range(0, typeCount);


        if (transitionType == nextType)
        {
            creatTransitionPlatformState = false;
            return false;
        }
        else
        {
            LevelChunk chunk = new LevelChunk();
            chunk.Platform.ComponentID = endlessNode.GetValue("root>0>mission>" + transitionType.ToString() + ">@platform");
            chunk.Scene.ComponentID = endlessNode.GetValue("root>0>mission>" + transitionType.ToString() + ">@scene");

            chunk.Style = Resources.Load<PlatformUnitsStyle>("Styles/" + endlessNode.GetValue("root>0>mission>" + transitionType.ToString() + ">@style"));
            m_mission.levelChunk.Add(chunk);
            transitionType = nextType;
            creatTransitionPlatformState = true;
            return true;
        }
    }


    void Update()
    {
        // Escape opens a quit confirmation only when none is already pending; the earlier pause
        // state is saved so that cancelling or quitting can restore it.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!isQuiting)
            {
                isAlreadyPause = m_pause;
                m_pause = true;
                // With the SDK flag on, the Android activity's exitVisibel method decides whether
                // Pay.instance.ExitGame runs or the in-game dialog is shown.
                if (Pay.instance.sdk)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    bool exitVisible = jo.Call<bool>("exitVisibel");
                    if (exitVisible)
                    {
                        Pay.instance.ExitGame();
                    }
                    else
                    {
                        UI_MakeSure ui_MakeSure;
                        // Outside the UIChoose scene the dialog comes from UIManager; in that
                        // scene it is found as a child of the UIChooseMain object.
                        if (Application.loadedLevelName != "UIChoose")
                        {
                            ui_MakeSure = UIManager.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
                        }
                        else
                        {
                            UIChooseMain main = GameObject.FindObjectOfType<UIChooseMain>();
                            ui_MakeSure = main.transform.FindChild("UI_MakeSure").GetComponent<UI_MakeSure>();
                        }
                        if (ui_MakeSure != null)
                        {
                            isQuiting = true;
                            ui_MakeSure.SetVisible(true);
                            Global.FindChild(ui_MakeSure.transform, "tips").SetActive(true);
                            ui_MakeSure.Set("是否确认离开游戏", "确认", "取消");
                            // The dialog's cacelCallBack is wired to QuitProject and its callback
                            // to CancelQuitProject; both clear isQuiting so that Escape works
                            // again.
                            ui_MakeSure.cacelCallBack = QuitProject;
                            ui_MakeSure.callback = CancelQuitProject;
                        }
                    }
                }
                else
                {
                    UI_MakeSure ui_MakeSure;
                    if (Application.loadedLevelName != "UIChoose")
                    {
                        ui_MakeSure = UIManager.Instance.GetUI<UI_MakeSure>("UI_MakeSure");
                    }
                    else
                    {
                        UIChooseMain main = GameObject.FindObjectOfType<UIChooseMain>();
                        ui_MakeSure = main.transform.FindChild("UI_MakeSure").GetComponent<UI_MakeSure>();
                    }
                    if (ui_MakeSure != null)
                    {
                        isQuiting = true;

                        ui_MakeSure.SetVisible(true);
                        Global.FindChild(ui_MakeSure.transform, "tips").SetActive(true);
                        ui_MakeSure.Set("是否确认离开游戏", "确认", "取消");
                        ui_MakeSure.cacelCallBack = QuitProject;
                        ui_MakeSure.callback = CancelQuitProject;
                    }
                }
            }
        }
    }

    //退出
    void CancelQuitProject()
    {
        // Restores whatever pause state was active before Escape was pressed.
        m_pause = isAlreadyPause;
        isQuiting = false;
    }
    //退出游戏
    void QuitProject()
    {
        // Restores the state before Application.Quit, which does nothing when running in the Unity
        // editor.
        m_pause = isAlreadyPause;
        isQuiting = false;
        //退出引擎 
        Application.Quit();
    }


    /// <summary>
    /// 生成 引导菜单  项目需求
    /// </summary>
    public void CreatNoviceGuideLevelChunk()
    {
        // Prizes are rolled first and the player is set to a fixed character. The mission is then
        // reset with speed 25 and start/end animation type 2, and its chunks are taken from build
        // group 0.
        currentPrize = FirstPrizes();
        elsePrize = ElsePrizes(5);
        Account.instance.setCurrentPlayer(PlayerCDHJ.GOERGELEI);
        UIManager.Instance.setCurrentActorId(PlayerCDHJ.GOERGELEI);
        m_mission.initial();
        m_mission.m_Speed = 25;
        m_mission.startAndEndAnimType = 2;
        missionBuildList = missionBuildNode.GetNodeList("root>0>levelchunks>" + 0.ToString() + ">levelchunk");
        m_mission.levelChunk.Clear();

        for (int i = 0; i < missionBuildList.Count; i++)
        {
            LevelChunk chunk = new LevelChunk();
            chunk.Platform.ComponentID = missionBuildNode.GetValue("root>0>levelchunks>0>levelchunk>" + i + ">@platform");
            chunk.Scene.ComponentID = missionBuildNode.GetValue("root>0>levelchunks>0>levelchunk>" + i + ">@scence");
            // A style of "0" means the chunk gets no style; any other value is loaded from
            // Resources/Styles.
            if (missionBuildNode.GetValue("root>0>levelchunks>" + 0.ToString() + ">levelchunk>" + i + ">@style") != "0")
            {
                chunk.Style = Resources.Load<PlatformUnitsStyle>("Styles/" + missionBuildNode.GetValue("root>0>levelchunks>" + 0.ToString() + ">levelchunk>" + i + ">@style"));
            }
            m_mission.levelChunk.Add(chunk);
        }
    }


    void CreatMission()
    {
        // Picks one random levelchunks group of the current endless type and appends its chunks to
        // the mission. It does not clear the list, so callers clear it first when they want a
        // fresh run.
        int chunkListIndex = UnityEngine.Random.Range(0, endlessNode.GetNodeList("root>0>mission>" + transitionType.ToString() + ">levelchunks").Count);
        string path = "root>0>mission>" + transitionType.ToString() + ">levelchunks>" + chunkListIndex.ToString() + ">levelchunk";
        endlessList = endlessNode.GetNodeList(path);

        for (int i = 0; i < endlessList.Count; i++)
        {
            var currNode = (XMLNode)endlessList[i];
            LevelChunk chunk = new LevelChunk();
            chunk.Platform.ComponentID = currNode.GetValue("@platform");
            chunk.Scene.ComponentID = currNode.GetValue("@scene");
            if (currNode.GetValue("@style") != "0")
            {
                chunk.Style = Resources.Load<PlatformUnitsStyle>("Styles/" + currNode.GetValue("@style"));
            }
            m_mission.levelChunk.Add(chunk);
        }

    }



    /// <summary>
    /// Prizes are rerolled on every call. Id 99 is the endless run: the mission is not reset, only
    /// its chunks are cleared and regenerated, and speed defaults to 25 when it is 0. Any other id
    /// reads mission entry id - 1 and build group id, but only when the id changed or _isReplay is
    /// true; repeating the same id without replay keeps the data already loaded.
    /// </summary>
    public void setCurrentMission(int id, bool _isReplay = false)
    {
        if (id == 99)
        {

            currentPrize = FirstPrizes();
            elsePrize = ElsePrizes(5);
            m_current_mission_id = id;
            m_mission.levelChunk.Clear();
            if (m_mission.m_Speed == 0)
            {
                m_mission.m_Speed = 25;
            }
            CreatMission();
            return;
        }

        currentPrize = FirstPrizes();
        elsePrize = ElsePrizes(5);
        if (m_current_mission_id != id || _isReplay)
        {
            m_current_mission_id = id;
            m_mission.initial();
            m_mission.m_name = missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">@name");
            m_mission.m_Speed = float.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">@speed"));
            m_mission.startAndEndAnimType = int.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">@show_style"));
            int traditionCount = 0;

            //如果为0 则不显示，默认值为 0.
            if (missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>master>0>@type") != "0")
            {
                // A slot whose type attribute is "0" is skipped and stays UNKNOW. Configured slots
                // are recorded in the mission's slot order as master, left, bottom, top.
                MissionControlType type = (MissionControlType)(int.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>master>0>@type")));
                // The target is parsed as a float and then truncated to int, so 12.7 is stored as
                // 12.
                float value = float.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>master>0>@value"));
                string tip = missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>master>0>@tip");
                m_mission.setMasterTraditionTypeValueTip(type, (int)value, tip);
                m_mission.setTraditionType(traditionCount++, TRADITION_TYPE.TRADITION_MASTER);
            }
            if (missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>left>0>@type") != "0")
            {
                MissionControlType type = (MissionControlType)(int.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>left>0>@type")));
                float value = float.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>left>0>@value"));
                string tip = missionNode.GetValue("root>0>mission> " + (id - 1).ToString() + ">traditions>0>left>0>@tip");
                m_mission.setLeftTraditionTypeValueTip(type, (int)value, tip);
                m_mission.setTraditionType(traditionCount++, TRADITION_TYPE.TRADITION_LEFT);
            }
            if (missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>bottom>0>@type") != "0")
            {
                MissionControlType type = (MissionControlType)(int.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>bottom>0>@type")));
                float value = float.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>bottom>0>@value"));
                string tip = missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>bottom>0>@tip");
                m_mission.setBottomTraditionTypeValueTip(type, (int)value, tip);
                m_mission.setTraditionType(traditionCount++, TRADITION_TYPE.TRADITION_BOTTOM);
            }
            if (missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>top>0>@type") != "0")
            {
                MissionControlType type = (MissionControlType)(int.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>top>0>@type")));
                float value = float.Parse(missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>top>0>@value"));
                string tip = missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">traditions>0>top>0>@tip");
                m_mission.setTopTraditionTypeValueTip(type, (int)value, tip);
                m_mission.setTraditionType(traditionCount++, TRADITION_TYPE.TRADITION_TOP);

                // Debris ids are separated by '#'. Each id already in the account's map list adds
                // 1 to MAPITEM progress, so "3#7#9" with 3 and 9 owned gives 2. This runs only
                // when a top slot exists, after initial() has zeroed the count.
                string[] debriStrs = missionNode.GetValue("root>0>mission>" + (id - 1).ToString() + ">@debris").Split(new char[] { '#' });
                foreach (string s in debriStrs)
                {
                    if (Account.instance.getMapList().Contains(int.Parse(s)))
                    {
                        m_mission.setCurrentValue(MissionControlType.MISSION_CONTROL_MAPITEM, m_mission.getCurrentValue(MissionControlType.MISSION_CONTROL_MAPITEM) + 1);
                    }
                }
            }

            // reset level chunk. 
            missionBuildList = missionBuildNode.GetNodeList("root>0>levelchunks>" + id.ToString() + ">levelchunk");
            // Chunks are rebuilt from build group id, while the goal data above comes from mission
            // entry id - 1.
            m_mission.levelChunk.Clear();

            for (int i = 0; i < missionBuildList.Count; i++)
            {
                LevelChunk chunk = new LevelChunk();
                chunk.Platform.ComponentID = missionBuildNode.GetValue("root>0>levelchunks>" + id.ToString() + ">levelchunk>" + i + ">@platform");
                chunk.Scene.ComponentID = missionBuildNode.GetValue("root>0>levelchunks>" + id.ToString() + ">levelchunk>" + i + ">@scence");
                if (missionBuildNode.GetValue("root>0>levelchunks>" + id.ToString() + ">levelchunk>" + i + ">@style") != "0")
                {
                    chunk.Style = Resources.Load<PlatformUnitsStyle>("Styles/" + missionBuildNode.GetValue("root>0>levelchunks>" + id.ToString() + ">levelchunk>" + i + ">@style"));
                }
                m_mission.levelChunk.Add(chunk);
            }
        }
    }

    /// <summary>
    /// 获取当前关卡的 具体任务id
    /// </summary>
    /// <returns></returns>
    public int getCurrentMissionId() { return m_current_mission_id; }

    /// <summary>
    /// 任务指令
    /// </summary>
    protected IMissionControl[] m_mission_controls = new IMissionControl[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];

    /// <summary>
    /// Static pause flag shared across the game. Escape forces it on, and the quit dialog callbacks
    /// restore the earlier value.
    /// </summary>
    public static bool m_pause = false;

    public static bool doubleMode = false;
    /// <summary>
    /// 获取指令集
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public IMissionControl getControl(MissionControlType _type) { return m_mission_controls[(int)_type]; }

    /// <summary>
    /// 初始化任务
    /// </summary>
    /// <param name="_mission"></param>
    public void initalMission(Mission _mission)
    {
        // Clears the result flag and the star count; setInGameStarNum also clears the saved flag,
        // so SaveDate can write this run.
        _mission.success_failure_f = false;
        _mission.setInGameStarNum(0);
    }

    /// <summary>
    /// 获取当前关卡的相关信息
    /// </summary>
    /// <returns></returns>
    public Mission getCurrentMissionInfo() { return m_mission; }

    //退出 
    GameObject QuitPrefabs;
    bool isQuiting = false;
    static MissionManager _instance;
    int transitionType;
    bool isAlreadyPause;

    /// <summary>
    /// 单态
    /// </summary>
    /// <returns></returns>
    public static MissionManager instance { get { return _instance; } }
    void Awake()
    {
        // Caps the frame rate at 36, and the next line keeps this object alive across scene loads.
        Application.targetFrameRate = 36;

        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// 初始化关卡设置 设定指针
    /// </summary>
    protected void initialMissionControl()
    {
        // Fills only empty entries: INFINITY and TIME_INFINITY get an InfinityControl, BOSS_TOUCH
        // gets a MissionBossCtrl, and every other type gets a MissionDistanceControl. Each type
        // has its own instance.
        for (int i = 0; i < (int)MissionControlType.MISSION_CONTROL_TYPE_SIZE; ++i)
        {
            switch (i)
            {
                case (int)MissionControlType.MISSION_CONTROL_INFINITY:
                    if (m_mission_controls[i] == null) m_mission_controls[i] = new InfinityControl();

                    break;
                case (int)MissionControlType.MISSION_CONTROL_TIME_INFINITY:
                    if (m_mission_controls[i] == null) m_mission_controls[i] = new InfinityControl();

                    break;
                case (int)MissionControlType.MISSION_CONTROL_BOSS_TOUCH:
                    if (m_mission_controls[i] == null) m_mission_controls[i] = new MissionBossCtrl();
                    break;

                default:
                    if (m_mission_controls[i] == null) m_mission_controls[i] = new MissionDistanceControl();
                    break;

            }
        }
    }

    // Use this for initialization
    void Start()
    {

        QuitPrefabs = Resources.Load("UI_MakeSure") as GameObject;

        // Only the first manager sets the singleton and creates the controls. A later one still
        // parses the XML and loads the Mission, but it cannot be reached through instance.
        if (_instance == null)
        {
            initialMissionControl();
            _instance = this;
        }
        creatTransitionPlatformState = false;
        var missionText = Resources.Load("mission").ToString();
        missionParser = new XMLParser();
        missionNode = missionParser.Parse(missionText);


        var missionBuildText = Resources.Load("missionbuild").ToString();
        missionBuildParser = new XMLParser();
        missionBuildNode = missionBuildParser.Parse(missionBuildText);

        var endlessText = Resources.Load("endless").ToString();
        endlessParser = new XMLParser();
        endlessNode = endlessParser.Parse(endlessText);


        // The mission data is the MissionDef resource loaded here; all later setup writes into it.
        m_mission = Resources.Load<Mission>("MissionDef");
    }


    #region LotteryController


    private XMLParser parserLottery;
    private XMLNodeList listLottery;
    private XMLNode nodeLottery;

    /// <summary>
    /// Weighted pick from the endlotterygood table. The roll is 1 to 9999; each entry's probability
    /// is compared with the remaining roll and subtracted from it if not larger. With probabilities
    /// 3000, 5000 and 2000 and a roll of 4000, the first entry fails (the roll drops to 1000) and
    /// the second is chosen. The amount is drawn from min to max inclusive. If no entry wins, a
    /// LotteryInfo with no fields set is returned.
    /// </summary>
    LotteryInfo FirstPrizes()
    {
        LotteryInfo lottery = new LotteryInfo();

        var str = Resources.Load("endlotterygood").ToString();
        // The table is parsed again on every call and kept in these fields.
        parserLottery = new XMLParser();
        nodeLottery = parserLottery.Parse(str);
        listLottery = nodeLottery.GetNodeList("lotteryroot>0>lottery");
        int roll = UnityEngine.Random.Range(1, 10000);
        for (int i = 0; i < listLottery.Count; i++)
        {
            if (int.Parse(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@probability")) > roll)
            {
                lottery.Id = nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@id");
                lottery.Ran = UnityEngine.Random.Range(int.Parse(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@min")), int.Parse(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@max")) + 1);
                return lottery;
            }
            else
                roll = roll - int.Parse(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@probability"));
        }


        return lottery;
    }


    /// <summary>
    /// Repeats the same weighted pick count times with independent rolls. A roll that matches no
    /// entry adds nothing, so the list can hold fewer than count prizes.
    /// </summary>
    List<LotteryInfo> ElsePrizes(int count)
    {
        List<LotteryInfo> elseGifts = new List<LotteryInfo>();

        var str = Resources.Load("endlotterygood").ToString();
        var parserLottery = new XMLParser();
        var nodeLottery = parserLottery.Parse(str);
        var listLottery = nodeLottery.GetNodeList("lotteryroot>0>lottery");
        for (int j = 0; j < count; j++)
        {

            int roll = UnityEngine.Random.Range(1, 10000);
            for (int i = 0; i < listLottery.Count; i++)
            {
                if (int.Parse(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@probability")) > roll)
                {
                    elseGifts.Add(new LotteryInfo(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@id"), UnityEngine.Random.Range(int.Parse(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@min")), int.Parse(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@max")) + 1)));
                    break;
                }
                else
                    roll = roll - int.Parse(nodeLottery.GetValue("lotteryroot>0>lottery>" + i + ">@probability"));
            }
        }
        return elseGifts;

    }
    #endregion
}
