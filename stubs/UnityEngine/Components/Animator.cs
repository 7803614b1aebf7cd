// Stand-in for the Unity engine's Animator: no state machine runs; parameters set on it are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        // The parameters are not copied by Instantiate.
        [NonSerialized]
        Dictionary<string, int> _integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            Integers[name] = value;
        }

        // Host API (as Unity's Animator.GetInteger): the value last set, 0 if none.
        public int GetInteger(string name)
        {
            int value;
            return Integers.TryGetValue(name, out value) ? value : 0;
        }

        Dictionary<string, int> Integers
        {
            get { return _integers ?? (_integers = new Dictionary<string, int>()); }
        }
    }
}
