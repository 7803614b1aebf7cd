using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script is attached to FunctionalUnits, such as Coin, Item, Spring, etc., and
/// is used only on this scene component.
/// 
/// This script is in charge of complicated rules based on the preceding n coins or 
/// preceding level components (LevelComponent).
/// </summary>
[System.Serializable]
public class AppearanceRuleData
{
    public LevelComponent TargetComponent;
    public int Seperation;

    public AppearanceRuleData()
    {}

    public bool PassRule(InfiniteLevelModel infiniteLevel, ObjectType type)
    {
        int currentNumberOfObject = infiniteLevel.GetTotalNumOfObject(type);
        if (TargetComponent != null)
        {
            int specificComponentIndex = infiniteLevel.GetSpecificComponentIndex(TargetComponent.ID);
            return (specificComponentIndex <= 0 || (currentNumberOfObject - specificComponentIndex >= Seperation));
        }
        else
        {
            return true;
        }
    }
}
public class AppearanceRules : MonoBehaviour
{
    [SerializeField]
    private List<AppearanceRuleData> _ruleData;
    private LevelComponent _thisComponent;    

    public List<AppearanceRuleData> RuleData { get { return _ruleData; } }

    public virtual bool CanSpawn(InfiniteLevelModel infiniteLevel, Component targetComponent)
    {
        if (_thisComponent == null)
        {
            _thisComponent = GetComponent<LevelComponent>();
        }

        for (int i = 0; i < _ruleData.Count; i++)
        {
            if (!_ruleData[i].PassRule(infiniteLevel, _thisComponent.Type))
            {
                return false;
            }
        }
        return true;
    }

}
