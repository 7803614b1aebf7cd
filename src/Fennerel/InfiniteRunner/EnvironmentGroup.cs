/*
 * Holds the environment and transition assets as one shared asset and answers lookups from them:
 * environment by type, platforms by environment or by transition, and the bosses of all
 * environments. The type map and both platform maps are built lazily, on first use or in OnEnable,
 * and then kept, so later edits to the lists are not seen. The boss list is instead rebuilt on
 * each read. The platform maps scan LevelComponentGroups.Instance, so that group must be available
 * when they are first built.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fennerel.InfiniteRunner
{
    /// <summary>
    /// Manage all the data of the game's environments and transitions.
    /// </summary>
    public class EnvironmentGroup : ScriptableSingleton<EnvironmentGroup>
    {
        [SerializeField]
        public List<Environment> Environments;
        [SerializeField]
        public List<EnvironmentTransition> Transitions;

        /// <summary>
        /// Keyed by the enum cast to int and built once from Environments.
        /// </summary>
        private Dictionary<int, Environment> _typeToEnvironment;

        private List<BossConfig> _allBosses;
        /// <summary>
        /// Each read clears and refills the same list instance, so a caller holding it sees its
        /// contents change on the next read.
        /// </summary>
        public List<BossConfig> AllBosses 
        {
            get
            {
                RefreshAllBossesList();
                return _allBosses;
            }
        }
        
        private Dictionary<Environment, List<LevelComponent>> _enviromentToPlatforms;
        private Dictionary<EnvironmentTransition, List<LevelComponent>> _transitionToPlatforms;

        /// <summary>
        /// Returns null, not an empty list, when no platform in the group names this environment.
        /// </summary>
        public List<LevelComponent> GetPlatformsByEnvironment(Environment environment)
        {
            RefreshEnviromentToPlatforms();

            if (_enviromentToPlatforms.ContainsKey(environment))
            {
                return _enviromentToPlatforms[environment];
            }

            return null;
        }

        public List<LevelComponent> GetPlatformsByTransition(EnvironmentTransition transition)
        {
            RefreshTransitionToPlatform();

            if (_transitionToPlatforms.ContainsKey(transition))
            {
                return _transitionToPlatforms[transition];
            }

            return null;
        }

        /// <summary>
        /// Returns null when no entry in Environments has this type.
        /// </summary>
        public Environment GetEnvironmentByType(EnvironmentType type)
        {
            RefreshTypeToEnvironment();

            if (_typeToEnvironment.ContainsKey((int)type))
            {
                return _typeToEnvironment[(int)type];
            }

            return null;
        }

        /// <summary>
        /// Builds every cache when the asset is enabled, so later lookups reuse them instead of
        /// scanning.
        /// </summary>
        private void OnEnable()
        {
            RefreshTypeToEnvironment();
            RefreshEnviromentToPlatforms();
            RefreshTransitionToPlatform();
            RefreshAllBossesList();
        }

        private void RefreshTypeToEnvironment()
        {
            // The null check makes the build run once; a duplicate Type in Environments makes Add
            // throw.
            if (_typeToEnvironment == null)
            {
                _typeToEnvironment = new Dictionary<int, Environment>();

                for (int i = 0; i < Environments.Count; i++)
                {
                    _typeToEnvironment.Add((int)Environments[i].Type, Environments[i]);
                }
            }
        }

        private void RefreshAllBossesList()
        {
            if (_allBosses == null)
            {
                _allBosses = new List<BossConfig>();
            }
            // Clearing first keeps repeated refreshes from piling up entries; the Contains check
            // below keeps a boss shared by two environments only once, in first-seen order.
            _allBosses.Clear();

            for (int i = 0; i < Environments.Count; i++)
            {
                for (int j = 0; j < Environments[i].Bosses.Count; j++)
                {
                    if (!_allBosses.Contains(Environments[i].Bosses[j]))
                    {
                        _allBosses.Add(Environments[i].Bosses[j]);
                    }
                }
            }
        }

        private void RefreshEnviromentToPlatforms()
        {
            if (_enviromentToPlatforms == null)
            {
                _enviromentToPlatforms = new Dictionary<Environment, List<LevelComponent>>();

                for (int i = 0; i < Environments.Count; i++)
                {
                    // Each environment scans the whole platform group, so the cost is environments
                    // times platforms, and each list keeps group order.
                    for (int j = 0; j < LevelComponentGroups.Instance.PlatformGroup.Group.Count; j++)
                    {
                        Platform p = LevelComponentGroups.Instance.PlatformGroup.Group[j].GetComponent<Platform>();
                        // Platforms naming no environment, or one absent from Environments, never
                        // enter the map.
                        if (p.Enviroment != null && p.Enviroment == Environments[i])
                        {
                            // The list is created on the first match, so an environment with no
                            // platforms gets no key and its lookup returns null.
                            if (!_enviromentToPlatforms.ContainsKey(Environments[i]))
                            {
                                List<LevelComponent> platformList = new List<LevelComponent>();
                                platformList.Add(p.LevelComponent);
                                _enviromentToPlatforms.Add(Environments[i], platformList);
                            }
                            else
                            {
                                _enviromentToPlatforms[Environments[i]].Add(p.LevelComponent);
                            }
                        }

                    }
                }
            }
        }

        private void RefreshTransitionToPlatform()
        {
            if (_transitionToPlatforms == null)
            {
                _transitionToPlatforms = new Dictionary<EnvironmentTransition, List<LevelComponent>>();

                for (int i = 0; i < Transitions.Count; i++)
                {
                    for (int j = 0; j < LevelComponentGroups.Instance.PlatformGroup.Group.Count; j++)
                    {
                        Platform p = LevelComponentGroups.Instance.PlatformGroup.Group[j].GetComponent<Platform>();
                        // Same scheme as the environment map, matching each platform's Transition
                        // against Transitions.
                        if (p.Transition != null && p.Transition == Transitions[i])
                        {
                            if (!_transitionToPlatforms.ContainsKey(Transitions[i]))
                            {
                                List<LevelComponent> platformList = new List<LevelComponent>();
                                platformList.Add(p.LevelComponent);
                                _transitionToPlatforms.Add(Transitions[i], platformList);
                            }
                            else
                            {
                                _transitionToPlatforms[Transitions[i]].Add(p.LevelComponent);
                            }
                        }

                    }
                }
            }
        }
    }
}
