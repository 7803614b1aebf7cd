/*
 * Data asset naming the environment left and the one entered by a transition.
 */
using UnityEngine;

namespace Fennerel.InfiniteRunner
{
    public class EnvironmentTransition : ScriptableObject
    {
        [SerializeField]
        public Environment TransitionFrom;
        [SerializeField]
        public Environment TransitionTo;
    }
}
