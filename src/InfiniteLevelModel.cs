/*
 * Chooses the next piece of an endless track: TryGetLevelChunk picks a platform component that may
 * follow the current top platform, a scene matched to it and a units style for it. Each pick is a
 * weighted random choice over candidates whose rules pass and whose weight at the current
 * difficulty is positive. The class also keeps the counters those rules read: object totals per
 * type, indices per component and per style, and a style total. It tracks the current environment
 * and the distance travelled in it, and switches environment and boss mode when a transition
 * platform is chosen. Platform references and counters are written through public members between
 * calls, and Reset restores the start state.
 */
using UnityEngine;
using Fennerel.InfiniteRunner;
using System.Collections.Generic;

public class InfiniteLevelModel
{
    //-----------------------------
	public InfiniteLevelModel()
	{
        // The loop below treats Platform through FunctionalUnit as consecutive integers and relies
        // on each of them having an entry here.
        _typeToComponents = new Dictionary<int, List<LevelComponent>>();
        _typeToComponents.Add((int)ObjectType.Platform, LevelComponentGroups.Instance.PlatformGroup.Group);
        _typeToComponents.Add((int)ObjectType.Scene, LevelComponentGroups.Instance.SceneGroup.Group);
        _typeToComponents.Add((int)ObjectType.FunctionalUnit, LevelComponentGroups.Instance.FunctionalUnitGroup.Group);
        

        // Every component ID starts at -1, the same value ResetLevelModel restores, and each
        // object count starts at 0. IDs must be unique across the three groups because
        // Dictionary.Add throws on a duplicate key.
        _totalNumOfComponent = new Dictionary<string, int>();
        _totalNumOfObject = new Dictionary<int, int>();
        for (int type = (int)ObjectType.Platform; type <= (int)ObjectType.FunctionalUnit; type++)
        {
            List<LevelComponent> components;
            _typeToComponents.TryGetValue(type, out components);
           for(int i = 0; i < components.Count; i++)
           {
               _totalNumOfComponent.Add(components[i].ID, -1);
           }
           _totalNumOfObject.Add(type, 0);
        }


        _totalNumOfStyle = new Dictionary<string, int>();
        _componentElements = new List<LevelComponent>();
        _styleElements = new List<PlatformUnitsStyle>();
        _probabilities = new List<float>();
        _elementsRandomizer = new Randomizer<LevelComponent>();
        _stylesRandomizer = new Randomizer<PlatformUnitsStyle>();

        _newPlatformElement = new LevelElement();
        _newPlatformElement.Scale = Vector3.one;
        _newSceneElement = new LevelElement();
        _newSceneElement.Scale = Vector3.one;
        _newChunk = new LevelChunk();
        _difficultyControl = new InfiniteDifficultyControl();
        _styleCandidates = new List<PlatformUnitsStyle>();

        // Reset runs last, after every collection exists, and uses the start environment set at
        // that moment, which is the enum default until SetStartEnviromentType is called.
        Reset();
	}
    //-----------------------------

    public bool IsInBossMode { get; set; }
    public BossConfig CurrentBoss { get; private set; }

    public ObjectLocation CurrentLocation { get; private set; }
    public Platform CurrentTopPlatform { get; set; }
    public Platform CurrentBottomPlatform { get; set; }
    public Platform CurrentTurnPlatform { get; set; }
    public Platform PreviousBottomPlatform { get; set; }

    public LevelComponent CurrentBottomScene { get; set; }
    public LevelComponent CurrentTopScene { get; set; }
    public LevelComponent CurrentTurnScene { get; set; }
    public LevelComponent PreviousBottomScene { get; set; }

    public EnvironmentType CurrentEnvironmentType { get; set; }
    public float CurrentEnvironmentDistance { get; set; }
    public float TotalDistance { get; set; }
    public PlatformUnitsStyle CurrentTopBossStyle;
    
    public float LastPowerUpSpawnDistance;
    public Platform LastTransitionPlatform;

    private Dictionary<int, List<LevelComponent>> _typeToComponents;
    private Dictionary<string, int> _totalNumOfComponent;
    private Dictionary<int, int> _totalNumOfObject;
    private Dictionary<string, int> _totalNumOfStyle;
    private int _totalNumOfStyles;


    private List<LevelComponent> _componentElements;
    private List<PlatformUnitsStyle> _styleElements;
    private List<float> _probabilities;
    private Randomizer<LevelComponent> _elementsRandomizer;
    private Randomizer<PlatformUnitsStyle> _stylesRandomizer;

    private LevelElement _newPlatformElement;
    private LevelElement _newSceneElement;
    private PlatformUnitsStyle _newStyleElement;
    private LevelChunk _newChunk;

    private InfiniteDifficultyControl _difficultyControl;
    private EnvironmentType _startEnviromentType;
    private int _numOfEnviromentTransition;

    private List<PlatformUnitsStyle> _styleCandidates;

    private Fennerel.InfiniteRunner.EnvironmentTransition _environmentTransited;



    //--------- Helper Methods ---------

    public void SetStartEnviromentType(EnvironmentType type)
    {
        _startEnviromentType = type;
        CurrentEnvironmentType = _startEnviromentType;
    }


    private void ResetPlatformModel()
    {
        PreviousBottomPlatform = null;
        CurrentTopPlatform = null;
        CurrentBottomPlatform = null;
        CurrentTurnPlatform = null;
    }


    private void ResetSceneModel()
    {
        PreviousBottomScene = null;
        CurrentTopScene = null;
        CurrentBottomScene = null;
        CurrentTurnScene = null;
    }


    public void Reset() 
    {
        ResetPlatformModel();
        ResetSceneModel();
        ResetLevelModel();
    }

	
    //-----------------------------
    public void Turn(bool turnRight)
    {
        // The old bottom becomes the previous bottom and the pending turn piece becomes the
        // bottom. The top piece becomes the new pending turn only if it is a turn component, and
        // scenes shift in step with platforms; CurrentTopPlatform must be set.
        PreviousBottomPlatform = CurrentBottomPlatform;
        CurrentBottomPlatform = CurrentTurnPlatform;
        CurrentTurnPlatform = CurrentTopPlatform.IsTurnComponent ? CurrentTopPlatform : null;

        PreviousBottomScene = CurrentBottomScene;
        CurrentBottomScene = CurrentTurnScene;
        CurrentTurnScene = CurrentTopPlatform.IsTurnComponent ? CurrentTopScene : null;
    }

    //-----------------------------
    public bool TryGetLevelChunk(out LevelChunk chunk)
    {
        if (TryGetPlatformElement())
        {
            // The same _newChunk and element instances are returned on every call, so a chunk kept
            // by a caller is overwritten by the next call; Scene and Style may be null even when a
            // platform was found.
            _newChunk.Platform = _newPlatformElement;
            _newChunk.Scene = TryGetSceneElement(_newPlatformElement) ? _newSceneElement : null;
            _newChunk.Style = TryGetUnitsStyle(_newPlatformElement) ? _newStyleElement : null;
            chunk = _newChunk;
            return true;
        }

        chunk = null;
        return false;
    }

    //-----------------------------
    public bool TryGetUnitsStyle(LevelElement platformElement)
    {
        // Candidates come from the Platform on the registered prefab for the chosen ID, not from
        // the live top platform.
        Platform targetPlatform = LevelComponentGroups.Instance.GetPlatformComponent(platformElement.ComponentID).GetComponent<Platform>();
        RefreshStyleCandidates(targetPlatform);
        List<PlatformUnitsStyle> styleCandidates = _styleCandidates;
        if (styleCandidates == null)
            return false;
        _styleElements.Clear();
        _probabilities.Clear();
        float total = 0.0f;
        for (int i = 0; i < styleCandidates.Count; i++)
        {
            bool canSpawn = styleCandidates[i] != null && styleCandidates[i].CanSpawn(this);

            LevelDifficulty difficulty = _difficultyControl.GetCurrentDifficulty(TotalDistance);
            float probability = styleCandidates[i].GetProbability(difficulty);
            if (canSpawn && probability > 0.0f)
            {
                _styleElements.Add(styleCandidates[i]);
                _probabilities.Add(probability);
                total += probability;
            }
        }
        // With several candidates the weights are normalized and the last one is dropped, so n
        // styles go with n-1 probabilities: weights 2, 1 and 1 (total 4) become 0.5, 0.25, 0.25
        // and then [0.5, 0.25]. One candidate is taken directly; with none the method returns
        // false and _newStyleElement keeps its old value.
        if (_probabilities.Count > 1)
        {
            for (int i = 0; i < _probabilities.Count; i++)
            {
                _probabilities[i] = _probabilities[i] / total;
            }
            _probabilities.RemoveAt(_probabilities.Count - 1);
            _stylesRandomizer.ResetElements(_styleElements, _probabilities);
            _newStyleElement = _stylesRandomizer.Get();  
            return true;
        }
        else if(_probabilities.Count > 0)
        {
            _newStyleElement = _styleElements[0];
            return true;
        }
        return false;
    }


    /// <summary>
    /// Uses the same weighted pick as for platforms, with scene rules tested against the platform's
    /// registered component. On failure the out argument writes null into
    /// _newSceneElement.ComponentID.
    /// </summary>
    public bool TryGetSceneElement(LevelElement platformElement)
    {
        LevelComponent platformComponent = LevelComponentGroups.Instance.GetPlatformComponent(platformElement.ComponentID);
        if (TryGetComponentID(ObjectType.Scene, _typeToComponents[(int)ObjectType.Scene], platformComponent, out _newSceneElement.ComponentID))
        {
            _newSceneElement.Position = platformElement.Position;
            _newSceneElement.Rotation = platformElement.Rotation;
            return true;
        }
        return false;
    }

    //-----------------------------
    public bool TryGetPlatformElement()
    {
        // The new piece faces along the top platform's outer direction; CurrentTopPlatform must
        // already be set.
        Vector3 outerDir = CurrentTopPlatform.GetOuterDirection();
        Fennerel.InfiniteRunner.Environment currentEnvironment = EnvironmentGroup.Instance.GetEnvironmentByType(CurrentEnvironmentType);
        List<LevelComponent> platformElements = null;

        // trasition between diff env
        if (CurrentEnvironmentDistance > UnityEngine.Random.Range(currentEnvironment.MinDistance, currentEnvironment.MaxDistance) && !IsInBossMode)
        {
            // A transition is tried once the environment distance exceeds a fresh random threshold
            // between the environment's min and max, and never in boss mode. Random.Range(0, 100)
            // yields 0 to 99 and is taken modulo the transition count, so at least one transition
            // is needed; with 3 transitions a roll of 47 picks index 2.
            int transIndex = UnityEngine.Random.Range(0, 100) % currentEnvironment.Transitions.Count;
            platformElements = EnvironmentGroup.Instance.GetPlatformsByTransition(currentEnvironment.Transitions[transIndex]);
            _environmentTransited = currentEnvironment.Transitions[transIndex];
        }
        else
        {
            _environmentTransited = null;
            platformElements = EnvironmentGroup.Instance.GetPlatformsByEnvironment(currentEnvironment);
        }

        // If no candidate passes, the environment's default platform is used and the transition is
        // cancelled, so a platform is always produced and the method always returns true.
        if (!TryGetComponentID(ObjectType.Platform, platformElements, CurrentTopPlatform, out _newPlatformElement.ComponentID))
        {
            _environmentTransited = null;
            _newPlatformElement.ComponentID = currentEnvironment.DefaultPlatform.LevelComponent.ID;
        }

        // Subtracting the rotated local offset of the new prefab's inner point from the top
        // platform's outer point makes the new inner point land on that outer point.
        _newPlatformElement.Rotation = Quaternion.LookRotation(outerDir);
        _newPlatformElement.Position = CurrentTopPlatform.OuterPoint.position
            - _newPlatformElement.Rotation * LevelComponentGroups.Instance.GetPlatformComponent(_newPlatformElement.ComponentID)
                                             .GetComponent<Platform>().InnerPoint.localPosition;

        // transition between different environments
        if (_environmentTransited != null)
        {
            CurrentEnvironmentType = _environmentTransited.TransitionTo.Type;
            CurrentEnvironmentDistance = 0.0f;

            _numOfEnviromentTransition++;
            Fennerel.InfiniteRunner.Environment newEnvironment = EnvironmentGroup.Instance.GetEnvironmentByType(CurrentEnvironmentType);

            // The counter is 1 after a reset, so boss mode starts at counts 3, 6, 9 and so on (the
            // second transition after a reset, then every third), and only if the new environment
            // lists bosses.
            IsInBossMode = _numOfEnviromentTransition > 0 && _numOfEnviromentTransition % 3 == 0 &&  newEnvironment.Bosses.Count > 0;
            if(IsInBossMode)
            {
                Mission mission = MissionManager.instance.getCurrentMissionInfo();
                if(mission != null)
                {
                    List<BossConfig> bosses = newEnvironment.Bosses;
                    // The mission's boss index must lie within the new environment's boss list.
                    CurrentBoss = bosses[mission.m_current_boss_index];
                }
                else
                {
                    IsInBossMode = false; // no mission to name its boss
                }
            }
        }

        return true;
    }

    public void setCurrentBoss(int bossIndex)
    {
        Fennerel.InfiniteRunner.Environment newEnvironment = EnvironmentGroup.Instance.GetEnvironmentByType(CurrentEnvironmentType);
        List<BossConfig> bosses = newEnvironment.Bosses;
        CurrentBoss = bosses[bossIndex];
    }

    public int GetSpecificComponentIndex(string componentID)
    {
        // Returns the value last set by SetTotalNumOfComponent, or -1 after a reset; an
        // unregistered ID throws KeyNotFoundException.
        return _totalNumOfComponent[componentID];
    }

    public int GetTotalNumOfObject(ObjectType type)
    {
        return _totalNumOfObject[(int)type];
    }


    public void AddTotalNumOfObject(ObjectType type)
    {
        _totalNumOfObject[(int)type]++;
    }

    public int GetTotalNumOfStyles()
    {
        return _totalNumOfStyles;
    }


    public void AddTotalNumOfStyles() 
    {
        _totalNumOfStyles++;
    }

    public int GetSpecificStyleIndex(string styleName)
    {
        if (!_totalNumOfStyle.ContainsKey(styleName))
            return 0;
        return _totalNumOfStyle[styleName];
    }

    public void SetTotalNumOfStyle(string styleName, int num)
    {
        if (!_totalNumOfStyle.ContainsKey(styleName))
            _totalNumOfStyle.Add(styleName, num);
        _totalNumOfStyle[styleName] = num;
    }


    public void SetTotalNumOfComponent(string componentID, int num)
    {
        _totalNumOfComponent[componentID] = num;
    }


    


    public void AddCurrentEnviromentDistance(float distance)
    {
        CurrentEnvironmentDistance += distance;
        // The boss distance is measured from the last environment switch, which reset the distance
        // to zero; CurrentBoss must be set whenever boss mode is on.
        if(IsInBossMode && CurrentEnvironmentDistance >= CurrentBoss.Distance)
        {
            
            IsInBossMode = false;
            
        }
    }
    //-----------------------------
    private void ResetLevelModel()
    {
        TotalDistance = 0.0f;
        CurrentEnvironmentDistance = 0.0f;
        CurrentEnvironmentType = _startEnviromentType;

        for (int type = (int)ObjectType.Platform; type <= (int)ObjectType.FunctionalUnit; type++)
        {
            List<LevelComponent> components;
            if (_typeToComponents.TryGetValue(type, out components))
            {
                for(int i = 0; i < components.Count; i++)
                {
                    _totalNumOfComponent[components[i].ID] = -1;
                }
            }
            _totalNumOfObject[type] = 0;
        }
        _totalNumOfStyles = 0;

        _totalNumOfStyle.Clear();
        _componentElements.Clear();
        _probabilities.Clear();

        _difficultyControl.Reset();
        // Starting at 1 rather than 0 sets the boss cadence used in TryGetPlatformElement.
        _numOfEnviromentTransition = 1;


        IsInBossMode = false;
        CurrentTopBossStyle = null;
        LastPowerUpSpawnDistance = 0.0f;
        LastTransitionPlatform = null;
    }


    /// <summary>
    /// Each candidate whose CanSpawn accepts this model and the target, and whose weight is
    /// positive, joins the pool. _probabilities is shared with TryGetUnitsStyle, which is why both
    /// clear it on entry.
    /// </summary>
    private bool TryGetComponentID(ObjectType type, List<LevelComponent> candidates, Component targetComponent, out string componentID)
    {
        _componentElements.Clear();
        _probabilities.Clear();
        float total = 0.0f;
        bool forceSpawnTransition = false;
        LevelDifficulty difficulty = _difficultyControl.GetCurrentDifficulty(TotalDistance);
        
        for (int i = 0; i < candidates.Count; i++)
        {
            float probability = candidates[i].GetProbability(difficulty);
            bool canSpawn = forceSpawnTransition || (candidates[i].CanSpawn(this, targetComponent) && probability > 0.0f);

            if (canSpawn)
            {
                _componentElements.Add(candidates[i]);
                _probabilities.Add(forceSpawnTransition? 1 : probability);
                total += _probabilities[_probabilities.Count - 1];
            }
        }
        // Weights 3 and 1 become 0.75 and 0.25, the last is removed, and the randomizer gets two
        // elements with [0.75]. A single candidate is returned without randomness; an empty pool
        // yields null and false.
        if (_probabilities.Count > 1)
        {
            for (int i = 0; i < _probabilities.Count; i++)
            {
                _probabilities[i] = _probabilities[i] / total;
            }
            _probabilities.RemoveAt(_probabilities.Count - 1);
            _elementsRandomizer.ResetElements(_componentElements, _probabilities);
            componentID = _elementsRandomizer.Get().ID;
            
            return true;
        }
        else if(_probabilities.Count > 0)
        {
            componentID = _componentElements[0].ID;
            
            return true;
        }
        componentID = null;
        return false;
    }



    private void RefreshStyleCandidates(Platform platform)
    {
        _styleCandidates.Clear();

        // In boss mode no style is offered until the platform count passes the index stored for
        // the last transition platform: with 12 platforms counted and that index at 12, 12 - 12 <
        // 1 leaves the list empty.
        if (IsInBossMode && LastTransitionPlatform != null && GetTotalNumOfObject(ObjectType.Platform) - GetSpecificComponentIndex(LastTransitionPlatform.LevelComponent.ID) < 1)
        {
            return;
        }

        for (int i = 0; i < platform.Styles.Count; i++)
        {
            bool isCandidate = true;

            int index = GetSpecificStyleIndex(platform.Styles[i].ID);

            // A style whose stored index equals the style total is skipped in every mode: with
            // total 5, index 5 excludes it and index 4 does not.
            if (index > 0 && _totalNumOfStyles - index < 1)
            {
                isCandidate = false;
            }
            // general mode
            else if (!IsInBossMode) 
            {
                isCandidate = !platform.Styles[i].BossMode;
            }

            // boss mode prepare stage
            else if (CurrentTopBossStyle == null) 
            {
                isCandidate = platform.Styles[i].BossMode;
            }

            // boss mode boss stage 
            else
            {
                // Once a boss style is set, only non-boss styles qualify while it holds the latest
                // style count; otherwise boss styles do.
                index = GetSpecificStyleIndex(CurrentTopBossStyle.ID);
                if(_totalNumOfStyles - index < 1)
                {
                    isCandidate = !platform.Styles[i].BossMode;
                }
                else
                {
                    isCandidate = platform.Styles[i].BossMode;
                }
            }
            if (isCandidate)
            {
                _styleCandidates.Add(platform.Styles[i]);
            }
        }
    }
}
