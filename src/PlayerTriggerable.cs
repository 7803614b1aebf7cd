/*
 * Base for player-reactive trigger volumes. OnTriggerEnter filters by the Player tag, fetches the
 * Player component and hands it to the subclass, and Awake forwards to the overridable OnAwake.
 */
using UnityEngine;

public abstract class PlayerTriggerable : MonoBehaviour {
    void Awake () {
        OnAwake();
    }

    protected void OnTriggerEnter (Collider other) {
        if ( other.CompareTag("Player") ) {
            var player = other.GetComponent<Player>();
            if ( player != null ) {
                OnPlayerEnterTrigger(player);
            } else {
                // A Player-tagged object without a Player component is logged and otherwise
                // ignored.
                Debug.LogError("cannot find player script from a game object tagged with 'Player'");
            }
        }
    }

    protected abstract void OnPlayerEnterTrigger (Player player);

    protected virtual void OnAwake () {}
}
