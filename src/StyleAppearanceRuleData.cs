/*
 * The rule passes if the target style has no stored index or if at least Seperation styles were
 * counted since that index; 10 counted, index 8 and Seperation 3 fails.
 */
using UnityEngine;
using System;
[Serializable]
public class StyleAppearanceRuleData
{
	public PlatformUnitsStyle TargetStyle;
    public int Seperation;
	public bool PassRule(InfiniteLevelModel infiniteLevel){
        int numOfStyles = infiniteLevel.GetTotalNumOfStyles();
        int index = infiniteLevel.GetSpecificStyleIndex(TargetStyle.ID);
        if (index <= 0 || numOfStyles - index >= Seperation)
            return true;
        else
            return false;
    }
}
