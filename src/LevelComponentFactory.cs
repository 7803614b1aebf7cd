/*
 * Makes and takes back the level pieces of the InfiniteLevel beside it. Create finds the piece
 * prefab with the given ID in the platform, scene or functional unit group (in that order), takes
 * a parked copy of it or instantiates a new one (telling the new copy's OnInstantiate about the
 * level), and places it under the parent: at a world pose for Space.World, at a pose relative to
 * the parent for Space.Self. Remove parks the piece, switched off, under the factory, keeping at
 * most the piece's PoolSize copies per ID; any more are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelComponentFactory : MonoBehaviour
{
    private Dictionary<string, Stack<LevelComponent>> _freeComponents = new Dictionary<string, Stack<LevelComponent>>();

    public LevelComponent Create(string componentID, Space space, Vector3 position, Quaternion rotation, Transform parent)
    {
        LevelComponent lc;
        Stack<LevelComponent> free;
        if (_freeComponents.TryGetValue(componentID, out free) && free.Count > 0)
        {
            lc = free.Pop();
        }
        else
        {
            LevelComponent prefab = LevelComponentGroups.Instance.GetPlatformComponent(componentID);
            if (prefab == null)
            {
                prefab = LevelComponentGroups.Instance.GetSceneComponent(componentID);
            }
            if (prefab == null)
            {
                prefab = LevelComponentGroups.Instance.GetFunctionalUnitComponent(componentID);
            }
            if (prefab == null)
            {
                return null;
            }

            lc = Instantiate(prefab);
            lc.OnInstantiate(GetComponent<InfiniteLevel>());
        }

        lc.transform.parent = parent;
        if (space == Space.Self)
        {
            lc.transform.localPosition = position;
            lc.transform.localRotation = rotation;
        }
        else
        {
            lc.transform.position = position;
            lc.transform.rotation = rotation;
        }
        lc.gameObject.SetActive(true);
        return lc;
    }

    public void Remove(LevelComponent levelComponent)
    {
        Stack<LevelComponent> free;
        if (!_freeComponents.TryGetValue(levelComponent.ID, out free))
        {
            free = new Stack<LevelComponent>();
            _freeComponents.Add(levelComponent.ID, free);
        }

        if (free.Count < levelComponent.PoolSize)
        {
            levelComponent.gameObject.SetActive(false);
            levelComponent.transform.parent = transform;
            free.Push(levelComponent);
        }
        else
        {
            Destroy(levelComponent.gameObject);
        }
    }
}
