/*
 * Spawn check for functional units that returns the same answer as the base rule list.
 */
using UnityEngine;

/// <summary>
/// Simple placeHolder class 
/// </summary>
public class FunctionalUnitAppearanceRules : AppearanceRules
{
    public override bool CanSpawn(InfiniteLevelModel infinitLevel, Component targetComponent)
    {
        if (!base.CanSpawn(infinitLevel, targetComponent))
        {
            return false;
        }

        return true; 
    }
}
