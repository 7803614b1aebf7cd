/*
 * Holds the state of one mission run: the level chunks to build, the run speed, a name, and four
 * goal slots (master, left, bottom and top), each with an active control type plus a target value
 * and tip per type. Mission controls write progress into the shared current-value array through
 * setCurrentValue. The getters compare that progress with the slot targets to report pass or fail,
 * tips, HUD text and bar ratios. initial() resets every slot to unknown and zeroes all arrays
 * before a mission is configured, and SaveDate turns the star count from setInGameStarNum into
 * account progress, with isSaved blocking repeat writes until the count is set anew.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission : MonoBehaviour
{
    /// <summary>
    /// Set once SaveDate has written progress; setInGameStarNum and initial clear it so a new star
    /// count can be saved again.
    /// </summary>
    private bool isSaved;
    public int startAndEndAnimType;
    /// <summary>
    /// Chunks to build for the run, in order; MissionManager clears and refills this list whenever
    /// a mission is set up.
    /// </summary>
    public List<LevelChunk> levelChunk = new List<LevelChunk>();
    public string m_name;
    public int m_current_boss_index;
    public List<int> currentItem = new List<int>();
    /// <summary>
    /// Stars earned in the run, which SaveDate handles for values 1 to 3; it is set through
    /// setInGameStarNum so isSaved resets together with it.
    /// </summary>
    protected int m_inGameStarNum;
    /// <summary>
    /// Run speed; MissionManager reads it from the mission data, or sets 25 for the guide level and
    /// for an endless run whose speed is still 0.
    /// </summary>
    public float m_Speed;
    [HideInInspector]
    public bool success_failure_f;

    /// <summary>
    /// Ordered record of which slots are configured, filled from index 0 as each slot is set up;
    /// entries not filled stay TRAIDTION_UNKNOWN after initial().
    /// </summary>
    private TRADITION_TYPE[] m_tradition_type = new TRADITION_TYPE[3];

    protected MissionControlType m_master_tradition;
    /// <summary>
    /// Each slot keeps a value array and a tip array indexed by MissionControlType, but the getters
    /// read only the entry at the slot's active type; a master slot of type DISTANCE reads
    /// m_master_tradition_value[(int)DISTANCE].
    /// </summary>
    protected int[] m_master_tradition_value = new int[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];
    protected string[] m_master_tradition_tip = new string[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];

    protected MissionControlType m_left_tradition;
    protected int[] m_left_tradition_value = new int[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];
    protected string[] m_left_tradition_tip = new string[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];

    protected MissionControlType m_bottom_tradition;
    protected int[] m_bottom_tradition_value = new int[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];
    protected string[] m_bottom_tradition_tip = new string[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];

    protected MissionControlType m_top_tradition;
    protected int[] m_top_tradition_value = new int[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];
    protected string[] m_top_tradition_tip = new string[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];

    /// <summary>
    /// Progress per control type, written by the mission controls each frame (TIME accumulates
    /// seconds, DISTANCE follows the player's level distance) and compared with the slot targets.
    /// </summary>
    protected float[] m_current_value = new float[(int)MissionControlType.MISSION_CONTROL_TYPE_SIZE];

    public void setCurrentValue(MissionControlType _type, float _value)
    {
        m_current_value[(int)_type] = _value;
    }



    /// <summary>
    /// Only indexes 0 to 2 are stored and any other index is ignored, so when all four slots are
    /// configured the fourth one (top) gets no entry here.
    /// </summary>
    public void setTraditionType(int _index, TRADITION_TYPE _type)
    {
        if (_index < 3 && _index >= 0)
            m_tradition_type[_index] = _type;
    }

    /// <summary>
    /// An index outside 0 to 2 returns TRAIDTION_UNKNOWN instead of throwing.
    /// </summary>
    public TRADITION_TYPE getTradition(int _index)
    {
        if (_index < 3 && _index >= 0)
            return m_tradition_type[_index];

        return TRADITION_TYPE.TRAIDTION_UNKNOWN;
    }



    public MissionControlType getMasterTraditionType()
    {
        return m_master_tradition;
    }

    public void setMasterTraditionType(MissionControlType type)
    {
        m_master_tradition = type;
    }

    public MissionControlType getLeftTraditionType()
    {
        return m_left_tradition;
    }

    public MissionControlType getBottomTraditionType()
    {
        return m_bottom_tradition;
    }

    public MissionControlType getTopTraditionType()
    {
        return m_top_tradition;
    }

    /// <summary>
    /// Sets the slot's active type and stores the value and tip under that type; values stored
    /// earlier under other types stay in the arrays but are no longer read. The left, bottom and
    /// top setters work the same way.
    /// </summary>
    public void setMasterTraditionTypeValueTip(MissionControlType _type, int _value, string _tip)
    {
        m_master_tradition = _type;
        m_master_tradition_value[(int)_type] = _value;
        m_master_tradition_tip[(int)_type] = _tip;
    }

    public int getMasterTraditionValue(MissionControlType _type)
    {
        return m_master_tradition_value[(int)_type];
    }

    public void setLeftTraditionTypeValueTip(MissionControlType _type, int _value, string _tip)
    {
        m_left_tradition = _type;
        m_left_tradition_value[(int)_type] = _value;
        m_left_tradition_tip[(int)_type] = _tip;
    }

    public int getLeftTraditionValue(MissionControlType _type)
    {
        return m_left_tradition_value[(int)_type];
    }


    public void setBottomTraditionTypeValueTip(MissionControlType _type, int _value, string _tip)
    {
        m_bottom_tradition = _type;
        m_bottom_tradition_value[(int)_type] = _value;
        m_bottom_tradition_tip[(int)_type] = _tip;
    }

    public int getBottomTraditionValue(MissionControlType _type)
    {
        return m_bottom_tradition_value[(int)_type];
    }


    public void setTopTraditionTypeValueTip(MissionControlType _type, int _value, string _tip)
    {
        m_top_tradition = _type;
        m_top_tradition_value[(int)_type] = _value;
        m_top_tradition_tip[(int)_type] = _tip;
    }

    public int getTopTraditionValue(MissionControlType _type)
    {
        return m_top_tradition_value[(int)_type];
    }



    public float getCurrentValue( MissionControlType _type )
    {
        return m_current_value[(int)_type];
    }



    /// <summary>
    /// Reports whether a slot's goal is met, using the current progress and the target stored at
    /// the slot's active type. TIME goals are limits: 40 seconds elapsed against a target of 60
    /// passes, and 70 fails. Every other type is a minimum: 12 gold against a target of 10 passes.
    /// An unrecognised slot returns false.
    /// </summary>
    public bool getCurrentState(TRADITION_TYPE _type)
    {
        switch (_type)
        {
            case TRADITION_TYPE.TRADITION_MASTER:
                // The <= comparison means reaching the time limit exactly still counts as met.
                if (m_master_tradition == MissionControlType.MISSION_CONTROL_TIME)
                    return m_current_value[(int)m_master_tradition] <= m_master_tradition_value[(int)m_master_tradition];
                else
                    return m_current_value[(int)m_master_tradition] >= m_master_tradition_value[(int)m_master_tradition];
            case TRADITION_TYPE.TRADITION_BOTTOM:
                if (m_bottom_tradition == MissionControlType.MISSION_CONTROL_TIME)
                    return m_current_value[(int)m_bottom_tradition] <= m_bottom_tradition_value[(int)m_bottom_tradition];
                else
                    return m_current_value[(int)m_bottom_tradition] >= m_bottom_tradition_value[(int)m_bottom_tradition];
            case TRADITION_TYPE.TRADITION_LEFT:
                if (m_left_tradition == MissionControlType.MISSION_CONTROL_TIME)
                    return m_current_value[(int)m_left_tradition] <= m_left_tradition_value[(int)m_left_tradition];
                else
                    return m_current_value[(int)m_left_tradition] >= m_left_tradition_value[(int)m_left_tradition];
            case TRADITION_TYPE.TRADITION_TOP:
                if (m_top_tradition == MissionControlType.MISSION_CONTROL_TIME)
                    return m_current_value[(int)m_top_tradition] <= m_top_tradition_value[(int)m_top_tradition];
                else
                    return m_current_value[(int)m_top_tradition] >= m_top_tradition_value[(int)m_top_tradition];
            default:
                return false;
        }
    }

	/// <summary>
	/// Returns the tip stored at the slot's active type, or an empty string for an unrecognised
	/// slot.
	/// </summary>
	public string getTraditionTip( TRADITION_TYPE _type )
	{
		switch (_type)
		{
        case TRADITION_TYPE.TRADITION_MASTER:
            return m_master_tradition_tip[(int)m_master_tradition];
        case TRADITION_TYPE.TRADITION_BOTTOM:
            return m_bottom_tradition_tip[(int)m_bottom_tradition];
        case TRADITION_TYPE.TRADITION_LEFT:
            return m_left_tradition_tip[(int)m_left_tradition];
        case TRADITION_TYPE.TRADITION_TOP:
            return m_top_tradition_tip[(int)m_top_tradition];
		default:
			return string.Empty;
		}
	}

    /// <summary>
    /// Returns the target stored at the slot's active type, or 0 for an unrecognised slot.
    /// </summary>
    public int getTradionValue(TRADITION_TYPE _type)
    {
        switch (_type)
        {
            case TRADITION_TYPE.TRADITION_MASTER:
                return m_master_tradition_value[(int)m_master_tradition];
            case TRADITION_TYPE.TRADITION_BOTTOM:
                return m_bottom_tradition_value[(int)m_bottom_tradition];
            case TRADITION_TYPE.TRADITION_LEFT:
                return m_left_tradition_value[(int)m_left_tradition];
            case TRADITION_TYPE.TRADITION_TOP:
                return m_top_tradition_value[(int)m_top_tradition];
            default:
                return 0;
        }
    }
    

    /// <summary>
    /// Returns the instance to a blank state. setCurrentMission calls this before reading a
    /// mission, so chunks, slot types, targets and progress from the previous mission are not
    /// carried over.
    /// </summary>
    public void initial()
    {
        
        m_inGameStarNum = 0;
        isSaved = false;
        startAndEndAnimType = 0;
        levelChunk.Clear();
        m_name = string.Empty;
        m_current_boss_index = 0;
        currentItem.Clear();
        m_Speed = 0.0f;
        success_failure_f = false;

        for (int i = 0; i < 3; i++)
        {
            m_tradition_type[i] = TRADITION_TYPE.TRAIDTION_UNKNOWN;
        }

        m_master_tradition = MissionControlType.MISSION_CONTROL_UNKNOW;
        m_left_tradition = MissionControlType.MISSION_CONTROL_UNKNOW;
        m_bottom_tradition = MissionControlType.MISSION_CONTROL_UNKNOW;
        m_top_tradition = MissionControlType.MISSION_CONTROL_UNKNOW;

        // Clears every per-type entry of every slot, not just the active ones, because a slot's
        // arrays keep values for types it no longer uses.
        for (int i = 0; i < (int)MissionControlType.MISSION_CONTROL_TYPE_SIZE; i++)
        {
            m_current_value[i] = 0.0f;
            m_master_tradition_value[i] = 0;
            m_master_tradition_tip[i] = string.Empty;

            m_left_tradition_value[i] = 0;
            m_left_tradition_tip[i] = string.Empty;

            m_bottom_tradition_value[i] = 0;
            m_bottom_tradition_tip[i] = string.Empty;

            m_top_tradition_value[i] = 0;
            m_top_tradition_tip[i] = string.Empty;
        }
    }

    /// <summary>
    /// Writes the run's star result to the account, using id - 1 as the zero-based star index. The
    /// first branch applies only to a one-star clear of the next unplayed mission: with max mission
    /// 4 and current id 5, it raises the max to 5 and stores 1 star at index 4. Otherwise two stars
    /// are written only when the stored count is below 2, and three stars are always written.
    /// </summary>
    public void SaveDate()
    {
        if (Account.instance.getMaxMissin() + 1 == MissionManager.instance.getCurrentMissionId() && !isSaved && m_inGameStarNum == 1)
        {
            Account.instance.setMaxMission(MissionManager.instance.getCurrentMissionId());
            Account.instance.setMissionStar(MissionManager.instance.getCurrentMissionId()-1, 1);
            isSaved = true;
        }
         // Blocks another write when SaveDate is called again for the same star count.
         if(!isSaved)
         {
             if (m_inGameStarNum == 2 && Account.instance.getMissionStar(MissionManager.instance.getCurrentMissionId() - 1) < 2)
             {
                 Account.instance.setMissionStar(MissionManager.instance.getCurrentMissionId() - 1, 2);
                 isSaved = true;
             }
             if (m_inGameStarNum == 3)
             {
                 Account.instance.setMissionStar(MissionManager.instance.getCurrentMissionId() - 1, 3);
                 isSaved = true;
             }

         }
    }

    /// <summary>
    /// Resetting isSaved here is what lets SaveDate write again for the new count.
    /// </summary>
    public void setInGameStarNum(int _num)
    {
        m_inGameStarNum = _num;
        isSaved = false;
    }

    public int getInGameStarNum()
    {
        return m_inGameStarNum;
    }


    /// <summary>
    /// Label for the left slot's goal. The gold, box, red, green, blue and kick-mouse types each
    /// return a fixed string, and every other type returns an empty string.
    /// </summary>
    public string GetLeftUIText()
    {
        switch (m_left_tradition)
        {
            case MissionControlType.MISSION_CONTROL_INFINITY:
                break;
            case MissionControlType.MISSION_CONTROL_BOSS:
                break;
            case MissionControlType.MISSION_CONTROL_DISTANCE:
                break;
            case MissionControlType.MISSION_CONTROL_TIME:
                break;
            case MissionControlType.MISSION_CONTROL_GOLD:
                return "收集金币";
            case MissionControlType.MISSION_CONTROL_BOX:
                return "收集宝箱"; 
            case MissionControlType.MISSION_CONTROL_RED:
                return "收集红宝石";
            case MissionControlType.MISSION_CONTROL_GREEN:
                return "收集绿宝石";
            case MissionControlType.MISSION_CONTROL_BLUE:
                return "收集蓝宝石";
            case MissionControlType.MISSION_CONTROL_MAPITEM:
                break;
            case MissionControlType.MISSION_CONTROL_KICKMOUSE:
                return "踢飞老鼠";
        }

        return string.Empty;
    }

    /// <summary>
    /// Progress text for the left slot, built as current value, a space, a slash and the target,
    /// read at the slot's active type; 7 gold of 20 gives "7 /20". The current value is a float, so
    /// a fractional count prints with its decimals. Types without a case return an empty string.
    /// </summary>
    public string getLeftUIValue()
    {
        switch (m_left_tradition)
        {
            case MissionControlType.MISSION_CONTROL_INFINITY:
                break;
            case MissionControlType.MISSION_CONTROL_BOSS:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_BOSS;
                    return m_current_value[index].ToString() + " /" + m_left_tradition_value[index].ToString();
                }
            case MissionControlType.MISSION_CONTROL_DISTANCE:
                break;
            case MissionControlType.MISSION_CONTROL_TIME:
                break;
            case MissionControlType.MISSION_CONTROL_GOLD:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_GOLD;
                    return m_current_value[index].ToString() + " /" + m_left_tradition_value[index].ToString();
                }
            case MissionControlType.MISSION_CONTROL_BOX:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_BOX;
                    return m_current_value[index].ToString() + " /" + m_left_tradition_value[index].ToString();
                }
            case MissionControlType.MISSION_CONTROL_RED:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_RED;
                    return m_current_value[index].ToString() + " /" + m_left_tradition_value[index].ToString();
                }
            case MissionControlType.MISSION_CONTROL_GREEN:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_GREEN;
                    return m_current_value[index].ToString() + " /" + m_left_tradition_value[index].ToString();
                }
            case MissionControlType.MISSION_CONTROL_BLUE:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_BLUE;
                    return m_current_value[index].ToString() + " /" + m_left_tradition_value[index].ToString();
                }
            case MissionControlType.MISSION_CONTROL_MAPITEM:
                break;
            case MissionControlType.MISSION_CONTROL_KICKMOUSE:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_KICKMOUSE;
                    return m_current_value[index].ToString() + " /" + m_left_tradition_value[index].ToString();
                }
        }

        return string.Empty;
    }

    /// <summary>
    /// Fill ratio for the bottom slot's bar. For TIME it is the share of the limit still left: 15
    /// seconds used of 60 gives 1 - 15/60 = 0.75. For GOLD it is the share collected: 30 of 100
    /// gives 0.3. Every other type returns 0.
    /// </summary>
    public float getBottomUIValue()
    {
        switch (m_bottom_tradition)
        {
            case MissionControlType.MISSION_CONTROL_INFINITY:
                break;
            case MissionControlType.MISSION_CONTROL_BOSS:
                break;
            case MissionControlType.MISSION_CONTROL_DISTANCE:
                break;
            case MissionControlType.MISSION_CONTROL_TIME:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_TIME;
                    return (1.0f - m_current_value[index] / m_bottom_tradition_value[index]);
                }
            case MissionControlType.MISSION_CONTROL_GOLD:
                {
                    int index = (int)MissionControlType.MISSION_CONTROL_GOLD;
                    return m_current_value[index] / m_bottom_tradition_value[index];
                }
            case MissionControlType.MISSION_CONTROL_BOX:
                break;
            case MissionControlType.MISSION_CONTROL_RED:
                break;
            case MissionControlType.MISSION_CONTROL_GREEN:
                break;
            case MissionControlType.MISSION_CONTROL_BLUE:
                break;
            case MissionControlType.MISSION_CONTROL_MAPITEM:
                break;
            case MissionControlType.MISSION_CONTROL_KICKMOUSE:
                break;
        }

        return 0.0f;
    }

    /// <summary>
    /// The top slot has no bar value: GOLD and every other type return 0.
    /// </summary>
    public float getTopUIValue()
    {
        switch (m_top_tradition)
        {
            case MissionControlType.MISSION_CONTROL_INFINITY:
                break;
            case MissionControlType.MISSION_CONTROL_BOSS:
                break;
            case MissionControlType.MISSION_CONTROL_DISTANCE:
                break;
            case MissionControlType.MISSION_CONTROL_TIME:
                break;
            case MissionControlType.MISSION_CONTROL_GOLD:
                {
                    return 0f;
                }
            case MissionControlType.MISSION_CONTROL_BOX:
                break;
            case MissionControlType.MISSION_CONTROL_RED:
                break;
            case MissionControlType.MISSION_CONTROL_GREEN:
                break;
            case MissionControlType.MISSION_CONTROL_BLUE:
                break;
            case MissionControlType.MISSION_CONTROL_MAPITEM:
                break;
            case MissionControlType.MISSION_CONTROL_KICKMOUSE:
                break;
        }

        return 0.0f;
    }
}
