/*
 * An asset describing a layout of units for a platform, with weights per difficulty, a boss flag,
 * allowed environments and two sets of spawn rules. InfiniteLevelModel checks CanSpawn and
 * GetProbability when choosing a style. The ID, taken from the asset name, keys the style
 * counters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Fennerel.InfiniteRunner;

public class PlatformUnitsStyle: ScriptableObject, IComparable<PlatformUnitsStyle>
{
	[SerializeField]
	public List<LevelElement> Units;
	[SerializeField]
	[HideInInspector]
	public List<float> Probabilites;

    [SerializeField]
    public bool BossMode;

    [SerializeField]
    public List<Fennerel.InfiniteRunner.Environment> _allowEnvironments;

    [SerializeField]
    private List<StyleAppearanceRuleData> _styleRuleData;

    [SerializeField]
    private List<AppearanceRuleData> _platformRuleData;

    public List<Fennerel.InfiniteRunner.Environment> AllowEnvironments
    {
        get
        {
            if (_allowEnvironments == null)
                _allowEnvironments = new List<Fennerel.InfiniteRunner.Environment>();
            return _allowEnvironments;
        }
    }

    public List<StyleAppearanceRuleData> StyleRuleData
    {
        get
        {
            if (_styleRuleData == null)
                _styleRuleData = new List<StyleAppearanceRuleData>();
            return _styleRuleData;
        }
    }

    public List<AppearanceRuleData> PlatformRuleData
    {
        get
        {
            if (_platformRuleData == null)
                _platformRuleData = new List<AppearanceRuleData>();
            return _platformRuleData;
        }
    }

    //-----------------------------
    public float GetProbability(LevelDifficulty difficulty)
    {
        // The difficulty value indexes the weights, and a difficulty past the end weighs 0, which
        // keeps the style out of selection.
        return ((int)difficulty < Probabilites.Count) ? Probabilites[(int)difficulty] : 0.0f;
    }

	//-----------------------------
	public bool CanSpawn(InfiniteLevelModel infiniteLevel)
	{
        // Every style rule and every platform rule must pass, and the first failure stops the
        // check.
        for (int i = 0; i < _styleRuleData.Count; i++)
        {
            if (!_styleRuleData[i].PassRule(infiniteLevel))
                return false;
        }


        for (int i = 0; i < _platformRuleData.Count; i++)
        {
            if (!_platformRuleData[i].PassRule(infiniteLevel, ObjectType.Platform))
                return false;
        }
		return true;
	}

    public int CompareTo(PlatformUnitsStyle other)
    {
        return name.CompareTo(other.name);
    }

    public string ID { get; set; }

    private void OnEnable()
    {
       // The ID follows the asset name, so renaming an asset changes its counter key.
       ID = name;
    }
}
