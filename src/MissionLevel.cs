/*
 * Builds a mission's track from the current Mission's scripted list of level chunks.
 * SpawnMissionStartups places chunk 0. Each UpdateLevel then spawns further chunks ahead of the
 * player and removes passed ones behind. The field index holds the next chunk to place: it
 * advances when a chunk is spawned or the list wraps, and ResetIndex sets it back to 0. Each new
 * chunk is posed so that its platform's InnerPoint meets the OuterPoint of the current top
 * platform, facing that platform's outer direction.
 */
using UnityEngine;
using System;

public class MissionLevel : InfiniteLevel {
    public override void OnInit()
    {
        // Awake dereferences Model, so a model must already exist by the time Awake runs.
        Model = new InfiniteLevelModel();
        _levelComponentFactory = transform.GetComponent<LevelComponentFactory>();
    }
    void Awake() {
        Model.SetStartEnviromentType(_startEnviroment.Type); 
        MissionManager.instance.infiniteLevel = this;
       }
    /// <summary>
    /// 关卡初始化
    /// </summary>
    public void SpawnMissionStartups()
    {
        // Only Style is cleared here. Chunk 0 keeps whatever Position and Rotation it already
        // holds, while later chunks get theirs computed from the previous platform.
        MissionManager.instance.getCurrentMissionInfo().levelChunk[0].Style = null;
        SpawnLevelChunk(MissionManager.instance.getCurrentMissionInfo().levelChunk[0]);
    }

    /// <summary>
    /// Tests the current and previous bottom platforms and scenes against the player's position and
    /// removes each one that ShouldRemoveComponent accepts. The previous ones are removed with the
    /// extra true argument.
    /// </summary>
    private void TryRemoveMissionComponents(Vector3 destPosition)
    {
        //We need to remove old platform symbol.
        Platform bottom = Model.CurrentBottomPlatform;
        if (bottom != null && ShouldRemoveComponent(bottom.transform.position, destPosition))
        {
            TryRemovePlatformComponent(bottom);
        }
		bottom = Model.PreviousBottomPlatform;
		if (bottom != null && ShouldRemoveComponent(bottom.transform.position, destPosition))
		{
			TryRemovePlatformComponent(bottom, true);
		}
        //We need to remove old scene symbol.
        LevelComponent bottomScene = Model.CurrentBottomScene;
        if (bottomScene != null && ShouldRemoveComponent(bottomScene.transform.position, destPosition))
        {
            TryRemoveSceneComponent(bottomScene);
        }
        bottomScene = Model.PreviousBottomScene;
        if (bottomScene != null && ShouldRemoveComponent(bottomScene.transform.position, destPosition))
        {
            TryRemoveSceneComponent(bottomScene, true);
        }
  }
    /// <summary>
    /// Keeps spawning chunks while no turn platform is pending. It stops once NeedSpawnComponent
    /// reports that the top platform is far enough ahead of the player.
    /// </summary>
    void TrySpawnMissionComponents(Vector3 playerPosition)
    {
        Mission currentMission = MissionManager.instance.getCurrentMissionInfo();

        if (currentMission != null)
        {
            Vector3 lastPlatformPosition;
            Vector3 playerPos;
            Vector3 arrowDirection;
            Platform lastPlatform;
            while (Model.CurrentTurnPlatform == null)
            {
                lastPlatform = Model.CurrentTopPlatform;
                if (lastPlatform != null)
                {
					lastPlatformPosition = lastPlatform.transform.position;
					playerPos = playerPosition;
					arrowDirection = lastPlatform.GetOuterDirection();
					if (!NeedSpawnComponent(lastPlatformPosition, playerPos, arrowDirection))
					{
						break;
					}
                }
                // Past the last chunk, a boss mission sets index to 0, which the increment below
                // turns into 1, so the route loops from chunk 1. An infinity mission first asks
                // CreatTransitionPlatform() for a transition chunk; once that chunk is placed (or when
                // none is added) it switches to mission 99 and bumps infinitIndex. Any other mission
                // type stops.
                if (index <= currentMission.levelChunk.Count - 1)
                {
                    Vector3 dir = lastPlatform.GetOuterDirection();
                    currentMission.levelChunk[index].Platform.Rotation = Quaternion.LookRotation(dir);
                    // The position is the top platform's OuterPoint minus the prefab's InnerPoint
                    // offset, rotated into the outer direction. Example: facing +z, with
                    // InnerPoint at local (0,0,-5) and OuterPoint at (0,0,100), the chunk sits at
                    // (0,0,105). The scene copies this pose.
                    currentMission.levelChunk[index].Platform.Position = lastPlatform.OuterPoint.position - Quaternion.LookRotation((dir)) * LevelComponentGroups.Instance.GetPlatformComponent(currentMission.levelChunk[index].Platform.ComponentID).GetComponent<Platform>().InnerPoint.localPosition;
                    currentMission.levelChunk[index].Scene.Position = currentMission.levelChunk[index].Platform.Position;
                    currentMission.levelChunk[index].Scene.Rotation = currentMission.levelChunk[index].Platform.Rotation;
                    // A boss is assigned from m_current_boss_index only when the model has none.
                    if (Model.CurrentBoss == null)
                    {
                        Model.setCurrentBoss(currentMission.m_current_boss_index);
                    }
                    SpawnLevelChunk(currentMission.levelChunk[index]);
                }
                else
                {
                    if (currentMission.getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
                    {
                        index = 0;
                    }
                    else if (currentMission.getMasterTraditionType() == MissionControlType.MISSION_CONTROL_INFINITY)
                    {
                        if (MissionManager.instance.creatTransitionPlatformState || !MissionManager.instance.CreatTransitionPlatform())
                        {
                            MissionManager.instance.creatTransitionPlatformState = false;
                            index = 0;
                            MissionManager.instance.setCurrentMission(99, false);
                            MissionManager.instance.infinitIndex++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                index = index + 1;
            }

            // While a turn platform is pending, at most one more chunk is added per update. This
            // happens only if the top platform is the turn platform itself or is not a turn piece,
            // and distance is measured from the turn platform instead of from the player.
            if (index <= currentMission.levelChunk.Count - 1 && Model.CurrentTurnPlatform != null)
            {
                Platform platform = Model.CurrentTurnPlatform;
                lastPlatform = Model.CurrentTopPlatform;
                playerPos = platform.transform.position;
                if (lastPlatform != platform && lastPlatform.IsTurnComponent)
                {
                    return;
                }
                arrowDirection = lastPlatform.GetOuterDirection();
                lastPlatformPosition = lastPlatform.transform.position;
                if (!NeedSpawnComponent(lastPlatformPosition, playerPos, arrowDirection))
                {
                    return;
                }
                Vector3 dir = lastPlatform.GetOuterDirection();
                currentMission.levelChunk[index].Platform.Rotation = Quaternion.LookRotation(dir);
                currentMission.levelChunk[index].Platform.Position = lastPlatform.OuterPoint.position - Quaternion.LookRotation((dir)) * LevelComponentGroups.Instance.GetPlatformComponent(currentMission.levelChunk[index].Platform.ComponentID).GetComponent<Platform>().InnerPoint.localPosition;
                currentMission.levelChunk[index].Scene.Position = currentMission.levelChunk[index].Platform.Position;
                currentMission.levelChunk[index].Scene.Rotation = currentMission.levelChunk[index].Platform.Rotation;
                if (Model.CurrentBoss == null)
                {
                    Model.setCurrentBoss(currentMission.m_current_boss_index);
                }
                SpawnLevelChunk(currentMission.levelChunk[index]);
                index = index + 1;
            }
        }
}
	
	public override void UpdateLevel(Vector3 playerPosition, Vector3 playerMoveDirection)
	{
		_currentMoveDirection = playerMoveDirection;

		// Spawning runs before removal on every update.
		TrySpawnMissionComponents(playerPosition);
		TryRemoveMissionComponents(playerPosition);
    }
    public void ResetIndex()
    {
        index = 0;
    }
}
