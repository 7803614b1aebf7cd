/*
 * A named list of level piece prefabs (platforms, scenes or functional units). Pieces are looked
 * up by ID through a dictionary built from the list; RefreshDictionary rebuilds it after the list
 * changes, and the first lookup builds it if nobody has. The first piece with a given ID wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelComponentGroup : ScriptableObject
{
    [SerializeField]
    public List<LevelComponent> Group = new List<LevelComponent>();

    private Dictionary<string, LevelComponent> _idToComponent;

    public bool TryGetLevelComponent(string componentID, out LevelComponent levelComponent)
    {
        if (_idToComponent == null)
        {
            RefreshDictionary();
        }
        return _idToComponent.TryGetValue(componentID, out levelComponent);
    }

    public void RefreshDictionary()
    {
        _idToComponent = new Dictionary<string, LevelComponent>();

        for (int i = 0; i < Group.Count; i++)
        {
            if (Group[i] != null && !_idToComponent.ContainsKey(Group[i].ID))
            {
                _idToComponent.Add(Group[i].ID, Group[i]);
            }
        }
    }
}
