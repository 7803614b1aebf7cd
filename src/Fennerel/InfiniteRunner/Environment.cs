/*
 * Data asset describing one environment: its type key, its bosses and transitions, a default
 * platform and a distance range given by MinDistance and MaxDistance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fennerel.InfiniteRunner
{
    public class Environment : ScriptableObject
    {
        [SerializeField] public EnvironmentType Type;
        [SerializeField] public List<BossConfig> Bosses;
        [SerializeField] public List<EnvironmentTransition> Transitions;
        [SerializeField] public Platform DefaultPlatform;
        [SerializeField] public float MinDistance;
        [SerializeField] public float MaxDistance;
    }
}
