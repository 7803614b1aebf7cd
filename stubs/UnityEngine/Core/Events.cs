// Stand-in for the Unity engine's UnityEvent: a list of listeners called by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        internal List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>
        /// Unity's version keeps listeners set up in the inspector; this stub has none of those.
        /// </summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}
