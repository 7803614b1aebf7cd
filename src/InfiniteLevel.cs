using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// InfiniteLevel is a theoretically never-ending level. Before the top platform reaches the point when the Player move just one platform length
/// further and reach the top platform, the next platfrom should be spawned. On the flip side, as some platforms, which are behind the Player
/// for several platform length, do not have any change to be seen by the Player, being removed. These ideas make the InfiniteLevel never-ending.
/// 
/// Another type of LevelComponent is introduced here. There is another type of LevelComponent called FunctionalUnit. FunctionalUnit is a 
/// GO with a fixed list, which can be attached to Platform directly. Speed boost weight / mystery box / shadow shield / star are "units".
/// Wherea as pickable item - Coin / Gem / Ruby / shield`- are not "unit"s, these units are instantiated when they are actually picked by
/// the Player instead of being generated. But both of them are not meant to move. They only change their own position randomly, but the 
/// movement is rather considered as an animation instead of transition. So ItemUnit (another type of FunctionalUnit) is completely different.
/// </summary>
public class InfiniteLevel : Fennerel.SceneElement
{
    [SerializeField]
    protected Fennerel.InfiniteRunner.Environment _startEnviroment;

    [SerializeField]
    protected Transform _platformParent;
    [SerializeField]
    protected Transform _sceneParent;

    [SerializeField]
    protected List<LevelChunk> _startupChunks;

    public InfiniteLevelModel Model { get; set; }
    protected LevelComponentFactory _levelComponentFactory;

    protected Vector3 _currentMoveDirection;

    [Fennerel.Inject]
    public Player Player { get; set; }

    /// <summary>
    /// The distance to stop spawning a level component from player, which has distance above the threshold.
    /// </summary>
    public float DistanceToStopSpawn { get { return 180f; } }

    /// <summary>
    /// The distance to remove a level componenet from player, which is at least this far. This should be farther than DistanceToStopSpawn to
    /// ensure bullet-proof production.
    /// </summary>
    public float DistanceToRemove { get { return 270f; } }

    /// <summary>
    /// Create the level component at the given position. This is a entry for the LevelComponentFactory programmers.
    /// </summary>
    /// <param name="componentID">The component ID assigned by the LevelClient.</param>
    /// <param name="space">The space to handle this level component.</param>
    /// <param name="position">Position to create.</param>
    /// <param name="rotation">Orientation to create.</param>
    /// <param name="parent">The parent of this new level component.</param>
    /// <returns>The level component.</returns>
    public LevelComponent CreateLevelComponent(string componentID, Space space, Vector3 position, Quaternion rotation, Transform parent)
    {
        LevelComponent lc = _levelComponentFactory.Create(componentID, space, position, rotation, parent); // This will create outside of the Level's subtree.
        if (lc != null && lc.OnBecomeActive != null)
        {
            lc.OnBecomeActive(this);
        }
        return lc;
    }
    
    public void Reset()
    {
        Platform currentBottomPlatform = Model.CurrentBottomPlatform;
        while (currentBottomPlatform != null)
        {
            TryRemovePlatformComponent(currentBottomPlatform, false);
            currentBottomPlatform = Model.CurrentBottomPlatform;
        }

        Platform previousBottomPlatform = Model.PreviousBottomPlatform;
        while (previousBottomPlatform != null)
        {
            TryRemovePlatformComponent(previousBottomPlatform, previous: true);
            previousBottomPlatform = Model.PreviousBottomPlatform;
        }

        LevelComponent currentBottomScene = Model.CurrentBottomScene;
        while (currentBottomScene != null)
        {
            TryRemoveSceneComponent(currentBottomScene, false);
            currentBottomScene = Model.CurrentBottomScene;
        }

        LevelComponent prevBottomScene = Model.PreviousBottomScene;
        while (prevBottomScene != null)
        {
            TryRemoveSceneComponent(prevBottomScene, previous: true);
            prevBottomScene = Model.PreviousBottomScene;
        }

        Model.Reset();
    }

    /// <summary>
    /// The public function that needs to be called every frame.
    /// </summary>
    /// <param name="playerPosition">Player's position.</param>
    /// <param name="playerMoveDirection">Player's moving direction.</param>
    public virtual void UpdateLevel(Vector3 playerPosition, Vector3 playerMoveDirection)
    {
        _currentMoveDirection = playerMoveDirection;
        TrySpawnComponents(playerPosition);
        TryRemoveComponents(playerPosition);
    }

    /// <summary>
    /// To turn the level left or right.
    /// </summary>
    /// <param name="turnRight"></param>
    public bool Turn(bool turnRight)
    {
        Platform previousPlatform = Model.PreviousBottomPlatform;
        while (previousPlatform != null)
        {
            TryRemovePlatformComponent(previousPlatform, previous: true);
            previousPlatform = Model.PreviousBottomPlatform;
        }
        LevelComponent previousScene = Model.PreviousBottomScene;
        while (previousScene != null)
        {
            TryRemoveSceneComponent(previousScene, previous: true);
            previousScene = Model.PreviousBottomScene;
        }
        
        Model.Turn(turnRight);
        return true;
    }

    /// <summary>
    /// Spawn level component when the Player spawn at the very beginning. This does not spawn units on platform because the
    /// platform should be immediately visible (without this call, those platforms will not be spawned until the player is
    /// moving.
    /// </summary>
    public void SpawnStartups()
    {
        for (int i = 0; i < _startupChunks.Count; ++i)
        {
            SpawnLevelChunk(_startupChunks[i]);
        }
    }

    public override void OnInit()
    {        
        Model = new InfiniteLevelModel();
        _levelComponentFactory = GetComponent<LevelComponentFactory>();
    }

    private void Awake()
    {
        Model.SetStartEnviromentType(_startEnviroment.Type);
    }

    protected int index = 1;
    /// <summary>
    /// Spawn level component when Player is moving. This spawn units on platform.
    /// </summary>
    /// <param name="playerPosition">Player's position.</param>
    private void TrySpawnComponents(Vector3 playerPosition)
    {
        while (Model.CurrentTurnPlatform == null)
        {
            Platform currentTopPlatform = Model.CurrentTopPlatform;
            
            if (currentTopPlatform != null)
            {
                Vector3 srcPosition = currentTopPlatform.transform.position;
                Vector3 destPosition = playerPosition;
                Vector3 direction = currentTopPlatform.GetOuterDirection();

                if (!NeedSpawnComponent(srcPosition, destPosition, direction))
                {
                    /// No need to spawn new components for now
                    return;
                }
            }
            LevelChunk chunk;
            if (Model.TryGetLevelChunk(out chunk))
            {
                SpawnLevelChunk(chunk);                
            }
            else
            {
                break;
            }
        }

        if (Model.CurrentTurnPlatform != null)
        {
            Platform currentTurnPlatform = Model.CurrentTurnPlatform;
            Platform currentTopPlatform = Model.CurrentTopPlatform;

            Vector3 destPosition = currentTurnPlatform.transform.position;

            if (currentTopPlatform != currentTurnPlatform && currentTopPlatform.IsTurnComponent)
            {
                return;
            }

            Vector3 direction = currentTopPlatform.GetOuterDirection();
            Vector3 srcPosition = currentTopPlatform.transform.position;

            if (!NeedSpawnComponent(srcPosition, destPosition, direction))
            {
                /// No need to spawn new components for now
                return;
            }
            LevelChunk chunk;
            if (Model.TryGetLevelChunk(out chunk))
            {
                SpawnLevelChunk(chunk);
            }
        }
    }

    /// <summary>
    /// Determine whether we should spawn new components based on a "line" formed by Player's position 
    /// and Player's direction.
    /// </summary>
    /// <param name="srcPosition">Position of where the new component would be, is the key role.</param>
    /// <param name="destPosition">The Player's position, is the key role.</param>
    /// <param name="direction">Turing platform has different direction from others. The main use is to check Player's position.</param>
    /// <returns></returns>
    internal bool NeedSpawnComponent(Vector3 srcPosition, Vector3 destPosition, Vector3 direction)
    {
        return Vector3.Scale((srcPosition - destPosition), direction).sqrMagnitude <= this.DistanceToStopSpawn * this.DistanceToStopSpawn;
    }

    /// <summary>
    /// Determine whether we should remove components in front of the Player
    /// </summary>
    /// <param name="srcPosition">Position of where the new component would be, is the key role.</param>
    /// <param name="destPosition">The Player's position, is the key role.</param>
    /// <returns></returns>
    internal bool ShouldRemoveComponent(Vector3 srcPosition, Vector3 destPosition)
    {
        // If the component is behind the Player, we still keep it!
        if (Vector3.Dot(destPosition - srcPosition, _currentMoveDirection) < 0.0f)
        {
            return false;
        }

        return Vector3.Scale((srcPosition - destPosition), _currentMoveDirection).sqrMagnitude >= this.DistanceToRemove * this.DistanceToRemove;
    }

    /// <summary>
    /// Spawn the level component of a chunk.
    /// </summary>
    /// <param name="chunk">The chunk to be spawned.</param>
    internal void SpawnLevelChunk(LevelChunk chunk)
    {
        SpawnPlatformComponent(chunk.Platform);

        if (chunk.Style != null)
        {
            SpawnFunctionalUnitsOnPlatform(chunk.Style);
        }
        SpawnSceneComponent(chunk.Scene, chunk.Platform.ComponentID);
    }

    internal void SpawnFunctionalUnitsOnPlatform(PlatformUnitsStyle style)
    {
        List<LevelElement> unitsList = style.Units;

        if (unitsList == null)
        {
            return;
        }

        Platform topPlatform = Model.CurrentTopPlatform;

        for (int index = 0; index < unitsList.Count; ++index)
        {
            if (unitsList[index] != null)
            {
                LevelComponent unit = this.CreateLevelComponent(unitsList[index].ComponentID, Space.Self, unitsList[index].Position, unitsList[index].Rotation, topPlatform.transform);
                topPlatform.SpawnUnit(unit);
            }
        }

        var unitsInPlatform = topPlatform.GetUnitsOnPlatform();
        if (unitsInPlatform != null)
        {
            for (int j = 0; j < unitsInPlatform.Count; j++)
            {
                if (unitsInPlatform[j] != null)
                {

                    for (int k = 0; k < unitsInPlatform[j].StaticColliders.Count; k++)
                    {
                        if (unitsInPlatform[j].StaticColliders[k] != null)
                        {
                            unitsInPlatform[j].StaticColliders[k].gameObject.SetActive(true);
                        }
                    }

                    foreach (Transform child in unitsInPlatform[j].transform)
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }
        }

        if (style.BossMode == true)
        {
            Model.CurrentTopBossStyle = style;
        }

        Model.AddTotalNumOfStyles();
        Model.SetTotalNumOfStyle(style.ID, Model.GetTotalNumOfStyles());
    }

    /// <summary>
    /// Spawn the level component of a scene component.
    /// </summary>
    /// <param name="platform">The scene component to be spawned.</param>
    internal void SpawnSceneComponent(LevelElement scene, string platformId)
    {
        if (scene == null)
        {
            // If this platform is a turn, we need to record this change!
            if (Model.CurrentTopPlatform.IsTurnComponent)
            {
                Model.CurrentTurnScene = Model.CurrentTopScene;
            }
            return;
        }
        LevelComponent topScene = Model.CurrentTopScene;
        LevelComponent bottomScene = Model.CurrentBottomScene;
        LevelComponent scenePlatform = CreateLevelComponent(scene.ComponentID, Space.World, scene.Position, scene.Rotation, _sceneParent);
        if (bottomScene == null)
        {
            Model.CurrentBottomScene = scenePlatform;
        }
        if (topScene != null)
        {
            topScene.transform.parent = scenePlatform.transform;
        }
        Model.CurrentTopScene = scenePlatform;

        // If this platform is a turn, we need to record this change!
        if (Model.CurrentTopPlatform.IsTurnComponent)
        {
            Model.CurrentTurnScene = Model.CurrentTopScene;
        }

        // Add counter to each instance of an class
        Model.AddTotalNumOfObject(ObjectType.Scene);
        Model.SetTotalNumOfComponent(scene.ComponentID, Model.GetTotalNumOfObject(ObjectType.Scene));
    }

    /// <summary>
    /// Spawn the level component of a platform component.
    /// </summary>
    /// <param name="platform">The platform component to be spawned.</param>
    internal void SpawnPlatformComponent(LevelElement platform)
    {
        Platform topPlatform = Model.CurrentTopPlatform;
        Platform bottomPlatform = Model.CurrentBottomPlatform;
        Platform p = CreateLevelComponent(platform.ComponentID, Space.World, platform.Position, platform.Rotation, _platformParent).GetComponent<Platform>();

        if (bottomPlatform == null)
        {
            Model.CurrentBottomPlatform = p;
        }
        if (topPlatform != null)
        {
            topPlatform.transform.parent = p.transform;
        }
        Model.CurrentTopPlatform = p;
        Model.TotalDistance += p.Length;
        Model.AddCurrentEnviromentDistance(p.Length);

        if (p.IsTurnComponent && Model.CurrentTurnPlatform == null)
        {
            Model.CurrentTurnPlatform = p;
        }

        if (p.Transition != null)
        {
            Model.LastTransitionPlatform = p;
        }

        // Add counter to each instance of an class
        Model.AddTotalNumOfObject(ObjectType.Platform);
        Model.SetTotalNumOfComponent(platform.ComponentID, Model.GetTotalNumOfObject(ObjectType.Platform));
    }

    internal void TryRemoveUnitsOnPlatform(Platform platform)
    {
        for (int i = 0; i < platform.GetUnitsOnPlatform().Count; i++)
        {
            _levelComponentFactory.Remove(platform.GetUnitsOnPlatform()[i]);
        }

        platform.Reset();
    } 

    /// <summary>
    /// Try to remove a platform from the ground. This is deciding based a platform (component) given.
    /// Use other inner method to make things true. Be noted that units in the "platform" will be removed 
    /// before the platform is removed.
    /// </summary>
    /// <param name="platform">The platform component to be removed.</param>
    /// <param name="previous">Whether the removal is performed to previous-left or previous-right.</param>
    internal void TryRemovePlatformComponent(Platform platform, bool previous = false)
    {
        if (platform.transform.parent != null)
        {
            if (previous)
            {
                Model.PreviousBottomPlatform = (platform.transform.parent.GetComponent<Platform>() == Model.CurrentBottomPlatform) ? null : platform.transform.parent.GetComponent<Platform>();
            }
            else
            {
                Model.CurrentBottomPlatform = platform.transform.parent.GetComponent<Platform>();
            }
        }

        TryRemoveUnitsOnPlatform(platform);
        _levelComponentFactory.Remove(platform.LevelComponent);
    }

    /// <summary>
    /// Try to remove a scene component. Please check out the comment of TryRemovePlatformComponent(); they are the same.
    /// </summary>
    /// <param name="scene">A scene component to be removed.</param>
    internal void TryRemoveSceneComponent(LevelComponent scene, bool previous = false)
    {
        if (scene.transform.parent != null)
        {
            if (previous)
            {
                Model.PreviousBottomScene = (scene.transform.parent.GetComponent<LevelComponent>() == Model.CurrentBottomScene) ? null : scene.transform.parent.GetComponent<LevelComponent>();
            }
            else
            {
                Model.CurrentBottomScene = scene.transform.parent.GetComponent<LevelComponent>();
            }
        }

        _levelComponentFactory.Remove(scene);
    }

    /// <summary>
    /// Try to remove platform components and scene components if necessary.
    /// </summary>
    /// <param name="destPosition">The player's position, the key role.</param>
    private void TryRemoveComponents(Vector3 destPosition)
    {
        // Remove the bottom platform from the level (scene)
        Platform bottomPlatform = Model.CurrentBottomPlatform;
        if (bottomPlatform != null && ShouldRemoveComponent(bottomPlatform.transform.position, destPosition))
        {
            TryRemovePlatformComponent(bottomPlatform, previous: false);
        }
        // Remove the previous platform from the level (scene)
        Platform previousBottomPlatform = Model.PreviousBottomPlatform;
        if (previousBottomPlatform != null && ShouldRemoveComponent(previousBottomPlatform.transform.position, destPosition))
        {
            TryRemovePlatformComponent(previousBottomPlatform, previous: true);
        }
        // Remove the bottom scene from the level (scene)
        LevelComponent bottomScene = Model.CurrentBottomScene;
        if (bottomScene != null && ShouldRemoveComponent(bottomScene.transform.position, destPosition))
        {
            TryRemoveSceneComponent(bottomScene, previous: false);
        }
        // Remove the previous scene from the level (scene)
        LevelComponent prevBottomScene = Model.PreviousBottomScene;
        if (prevBottomScene != null && ShouldRemoveComponent(prevBottomScene.transform.position, destPosition))
        {
            TryRemoveSceneComponent(prevBottomScene, previous: true);
        }
    }
}
