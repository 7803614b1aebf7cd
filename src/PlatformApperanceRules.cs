/*
 * Adds a boss-mode gate and style spacing rules to the base platform appearance rules.
 */
using UnityEngine;
using System.Collections.Generic;
using Fennerel.InfiniteRunner;

public class PlatformApperanceRules : AppearanceRules
{

    [SerializeField]
    private List<StyleAppearanceRuleData> _styleRuleData;

    [SerializeField]
    private bool _allowInBossMode;

    //-----------------------------
    // Properties
    public List<AppearanceRuleData> PlatformRuleData { get { return base.RuleData; } }
    public List<StyleAppearanceRuleData> StyleRuleData { get { return _styleRuleData; } }
    //-----------------------------

    public override bool CanSpawn(InfiniteLevelModel infiniteLevel, Component targetComponent)
    {
        // Checks stop at the first failure: boss gate, then base rules, then every style rule; an
        // empty style list adds no restriction.
        if(infiniteLevel.IsInBossMode && !_allowInBossMode)
        {
            return false;
        }
        if (!base.CanSpawn(infiniteLevel, targetComponent))
        {
            return false;
        }
        else
        {
            for (int i = 0; i < _styleRuleData.Count; i++)
            {
                if (!_styleRuleData[i].PassRule(infiniteLevel))
                    return false;
            }
            return true;
        }
    }
}
