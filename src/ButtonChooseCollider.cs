/*
 * Each frame, disables this object's collider while the actor manager's current type is player and
 * enables it otherwise, changing it only when its state differs.
 */
using UnityEngine;

public class ButtonChooseCollider : MonoBehaviour {

    void Update()
    {
        if (MonoSingleton<ActorManager>.Instance.currentType == ACTOR_TYPE.ACTOR_PLAYER && collider.enabled)
        {
            collider.enabled = false;
        }
        else if (MonoSingleton<ActorManager>.Instance.currentType != ACTOR_TYPE.ACTOR_PLAYER && !collider.enabled)
        {
            collider.enabled = true;
        }
    }
}
