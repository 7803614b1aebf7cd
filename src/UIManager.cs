/*
 * Persistent singleton that registers UI panels and anchors and holds game-wide state.
 * InitializeUIs scans the loaded objects, hides every UIScene and indexes each by its GameObject
 * name. SetVisible, IsVisible and GetUI then find panels by that name, so they see nothing until
 * InitializeUIs has run after the UI scene loads. The class also keeps the game mode, the current
 * actor id and coroutine flags. It writes mission results into the account and maps item ids to
 * sprite names and display names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIManager : MonoSingleton<UIManager>
{
    protected int m_currentActorId = 101;
    public GAME_MODE_TYPE m_Game_Type;
    Dictionary<string, UIScene> mUIScene = new Dictionary<string, UIScene>();
    Dictionary<UIAnchor.Side, GameObject> mUIAnchor = new Dictionary<UIAnchor.Side, GameObject>();

    //倒计时提示
    public bool isInTimeOutCoroutine = false;
    public bool isInReLifeCoroutine = false;

    public bool isToBeRelife = false;
    public bool isSuccess = false;//任务是否解锁成功

	// Use this for initialization
    protected override void OnAwake()
    {
        // Survives level loads, so the mode and flags set in menus are still present in game.
        DontDestroyOnLoad(gameObject);
    }

    public int getCurrentActorId()
    {
        return m_currentActorId;
    }

    public void setCurrentActorId(int _id)
    {
        m_currentActorId = _id;
    }

    //COMBO动作
    public void ShowCombo(int num,COMBO_TYPE type)
    {
        // Hiding first makes the combo panel open again even when it is already showing.
        SetVisible("UI_Combo", false);
        SetVisible("UI_Combo", true);
        GetUI<UICombo>("UI_Combo").SetComboNum(num,type);
        GetUI<UICombo>("UI_Combo").animation.Play("ComboAnim");
    }

    // 初始化UI
    public void InitializeUIs()
    {
        // Both maps are rebuilt from scratch on every call, so panels from unloaded scenes are
        // dropped.
        mUIAnchor.Clear();
        var anchors = GameObject.FindObjectsOfType(typeof(UIAnchor));
        if (anchors != null && anchors.Length > 0)
        {
            foreach (UIAnchor a in anchors)
            {
                // Only the first anchor found for each side is kept.
                if (!mUIAnchor.ContainsKey(a.side))
                {
                    mUIAnchor.Add(a.side, a.gameObject);
                }
            }
        }

        mUIScene.Clear();
        var scenes = GameObject.FindObjectsOfType(typeof(UIScene));
        if (scenes != null && scenes.Length > 0)
        {
            foreach (UIScene s in scenes)
            {
                // Every panel starts hidden. Dictionary.Add throws if two UIScene objects share a
                // GameObject name.
                s.SetVisible(false);
                mUIScene.Add(s.gameObject.name, s);
            }
        }
    }

    /// <summary>
    /// 设置隐藏显示
    /// </summary>
    /// <param name="name">UIName</param>
    /// <param name="visible">显示隐藏</param>
    public void SetVisible(string name, bool visible = true)
    {
        // The scene's SetVisible runs only when the state actually changes, and names that are not
        // registered are ignored.
        if (visible)
        {
            if (!IsVisible(name))
            {
                OpenScene(name);
            }
        }
        else
        {
            if (IsVisible(name))
            {
                CloseScene(name);
            }
        }
    }

    /// <summary>
    /// 判断UI是否显示
    /// </summary>
    /// <param name="name">UIName</param>
    public bool IsVisible(string name)
    {
        // Names that are not registered count as hidden.
        UIScene scene = GetUI(name);
        if (scene != null)
        {
            return scene.IsVisible();
        }

        return false;
    }

    UIScene GetUI(string name)
    {
        UIScene scene;
        if (mUIScene.TryGetValue(name, out scene))
        {
            return scene;
        }
        return null;
    }
    public T GetUI<T>(string name) where T : UIScene
    {
        // Returns null both for unknown names and for panels that are not of type T.
        return GetUI(name) as T;
    }
     bool isLoaded(string name)
    {
        if (mUIScene.ContainsKey(name))
        {
            return true;
        }
        return false;
    }
     void OpenScene(string name)
    {
        if (isLoaded(name))
        {
            mUIScene[name].SetVisible(true);
        }
    }
     void CloseScene(string name)
    {
        if (isLoaded(name))
        {
            mUIScene[name].SetVisible(false);
        }
    }
    
     public void ReflashData()
     {
         // On success, the star count is stored at index id-1 and id+1 is set as the highest
         // mission. Coins from the level plus 50 per mushroom are added whether or not the mission
         // succeeded. For example, 120 coins and 3 mushrooms add 270.
         Mission mission = MissionManager.instance.getCurrentMissionInfo();
         if (mission != null )
         {
             if (mission.success_failure_f)
             {
                 Account.instance.setMissionStar(MissionManager.instance.getCurrentMissionId() - 1, mission.getInGameStarNum());
             }
             if (mission.success_failure_f)
             {
                 Account.instance.setMaxMission(MissionManager.instance.getCurrentMissionId() + 1);
             }

             Account.instance.addGoldCoin(MissionManager.instance.inGame.Player.LevelModel.coinCount()
                 + 50* MissionManager.instance.inGame.Player.LevelModel.GetMushroomCount());
             Account.instance.setM_save_f(true);
         }       
     }

     public static string ItemIdToSpriteName(int id)
     {
         switch (id)
         {
             #region  道具
             case 1:
                 return "Ui_Fight_Btn_Magnet";
             case 2:
                 return "Ui_Fight_Btn_Shield";
             case 3:
                 return "Ui_Fight_Btn_Goldx2";
             case 4:
                 return "Ui_Fight_Btn_Hoof";
             case 5:
                 return "Ui_Fight_Btn_Mojin";
             case 6:
                 return "Ui_Fight_Btn_Boom";
             case 88:        //金币商店图片
                 return "Ui_Shop_Gold_More";
             case 77://中间获取金币：
                 return "Ui_Fight_Icom_Chip";
             case 99://商店：
                 return "Ui_Shop_Gem_More";
             #endregion

             #region   头戴
             case 113:
                 return "Ui_FacePlate_Use113";
             case 111:
                 return "Ui_FacePlate_Use111";
             case 121:
                 return "Ui_FacePlate_Use121";
             case 131:
                 return "Ui_FacePlate_Use131";
             #endregion

             #region 铭牌
             case 201:
                 return "Ui_FacePlate_Use201";
             case 202:
                 return "Ui_FacePlate_Use202";
             case 203:
                 return "Ui_FacePlate_Use203";
             case 204:
                 return "Ui_FacePlate_Use204";
             #endregion

             #region 武器
             case 301:
                 return "Ui_FacePlate_Use301";
             case 302:
                 return "Ui_FacePlate_Use302";
             case 303:
                 return "Ui_FacePlate_Use303";
             #endregion
             // Ids not listed above give an empty sprite name.
             default:
                 return string.Empty;

         }
     }

     /// <summary>
     /// 将道具ID名字/装备名字
     /// </summary>
     public static string[] IdToName<T>(T[] id)
     {
         // Each element goes through Convert.ToInt32, so T must convert to int, such as a numeric
         // type or an enum.
         string[] name = new string[id.Length];
         for (int i = 0; i < name.Length; i++)
         {
             name[i] = IdToName(Convert.ToInt32( id[i]));
         }
         return name;
     }

     public static string IdToName(int id)
     {
         // Ids with no item definition give an empty string.
         var item = ItemDefManager.instance.getDef(id);
         if ( item!= null)
         {
             return item.m_name;
         }
         return string.Empty;
     }
}
