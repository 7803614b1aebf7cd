using UnityEngine;

/// <summary>
/// A type of LevelComponent which can be attached to a Platform, and this unit
/// is generated (not instantiated) on top of the platform inside the Start()
/// method.
/// </summary>
[RequireComponent(typeof(FunctionalUnitAppearanceRules))]
[RequireComponent(typeof(LevelComponent))]
public class FunctionalUnit : MonoBehaviour
{
    [SerializeField]
    public bool IsHazardous; // Hazard such as golem / spike / thorn / lava / stone
    [SerializeField]
    public bool UseFixedHeight;
    [SerializeField]
    public float FixedHeight;
    [SerializeField]
    public bool SnapToLane = true;

    private LevelComponent _levelComponent;
    public LevelComponent LevelComponent // The decorater of LevelComponent
    {
        get
        {
            if (_levelComponent == null) _levelComponent = GetComponent<LevelComponent>();
            return _levelComponent;
        }
    }
}
