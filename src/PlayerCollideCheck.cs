/*
 * Handles CharacterController collisions. Any hit during an item ride ends the ride and returns to
 * running. Bumps or head hits are then sorted into head-on hits, which call TryKill, and glancing
 * hits, which sidestep.
 */
using UnityEngine;
using Fennerel;

public class PlayerCollideCheck : ElementViewComponent<Player> {
    private PlayerMoveModel _moveModel;

    void Awake() {
        _moveModel = Context.MoveModel;
    }

	void OnControllerColliderHit(ControllerColliderHit hit) {
        if (!enabled)
            return;
        if (Context.Views.GetView<PlayerWithItem>().enabled)  {
            if (Context.MoveModel.MoveState != PlayerMoveModel.State.Run) {
                Context.MoveModel.MoveState = PlayerMoveModel.State.Run;
                //隐藏大跳效果
                Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().bigJump.SetActive(false);
                Context.Views.GetView<PlayerEffects>().setBigJumpEiffVisible(false);
                Context.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
                Context.Views.GetView<PlayerWithItem>().Deactivate();
                Context.Views.GetView<PlayerGravity>().setGravity(40.0f);
            }
        }

        if (_moveModel.CollisionFlags.IsBumping() || _moveModel.CollisionFlags.IsHittingHead()) {
            Vector2 forward = new Vector2(transform.forward.x, transform.forward.z);
            Vector2 hitDirection = new Vector2(hit.normal.x, hit.normal.z);
            // Example: running along +z into a face whose normal is -z gives -1, which counts as
            // head-on; a normal of +x gives 0, which sidesteps.
            float dotvalue = Vector3.Dot(forward, hitDirection);
			if (hit.collider.tag != "ClayPlatform") {
				if (dotvalue <= -0.5f) {
					hit.gameObject.SetActive(false);
					// The obstacle is hidden before TryKill runs. If a weapon or invincibility
					// blocked the hit, or the hit did not kill, IsForceForward keeps the run
					// going.
					Player.KillResult result = Context.TryKill();
					if (result == Player.KillResult.SavedByWeapon || result == Player.KillResult.Invincible || result == Player.KillResult.Fail) {
						Context.MoveModel.IsForceForward = true;
					}
                    Context.m_player_dead_position = Context.transform.position;
				}
                else if (Vector3.Cross(transform.forward, hit.normal).y <= 0) {
                    _moveModel.MoveLeft(true);
                }
                else if (Vector3.Cross(transform.forward, hit.normal).y > 0) {
                    _moveModel.MoveRight(true);
                }
			}
        }
	}
}
