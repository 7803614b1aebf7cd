/*
 * Holds a level's identifier and element list as a Unity ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level : ScriptableObject
{
    [SerializeField] public string ID;
    [SerializeField] public List<LevelElement> Elements;
}
