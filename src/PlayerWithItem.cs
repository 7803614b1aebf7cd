/*
 * Runs the big-jump item. On enable in the BigJump move state it launches the player upward, shows
 * the jump model and effect, and fixes forward speed at 30 by setting the speed-change flag. Each
 * frame afterward it hides the model and effect once the bigjump animation stops playing.
 */
using Fennerel;
using UnityEngine;

public class PlayerWithItem : ElementViewComponent<Player>
{
    void OnEnable()
    {
        if (Context.MoveModel.MoveState == PlayerMoveModel.State.BigJump)
        {
            Context.MoveModel.Velocity.y = Context.Views.GetView<PlayerGravity>().CalculateJumpVerticalSpeed(18);
            Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().bigJump.SetActive(true);
            // The flag stops PlayerSpeedControl from overwriting the speed of 30; this class does
            // not clear it.
            Context.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
            Context.Views.GetView<PlayerEffects>().setBigJumpEiffVisible(true);
            Context.MoveModel.CurrentForwardSpeed = 30;

        }
    }
    void Update()
    {
        this.BigJump();
    }

    public void BigJump()
    {
        // The activeSelf check makes the hide run once, on the first frame the animation is no
        // longer playing.
        if (!Context.Views.GetView<PlayerAnim>()._anim.IsPlaying("bigjump") && Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().bigJump.activeSelf)
        {
            Context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>().bigJump.SetActive(false);
            Context.Views.GetView<PlayerEffects>().setBigJumpEiffVisible(false);
        }
    }
}
