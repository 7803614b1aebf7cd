/*
 * Holds two player states. Standby respawns the player at the origin facing forward and resets the
 * follow camera and speed control. It turns on the gravity, forward and collision checks, turns
 * off run, swim and shooting, and sets the move state to Idle. Swim switches from the run view to
 * the swim view.
 */
using UnityEngine;
using Prime31.StateKit;

public class PlayerStandbyState : SKState<Player>
{
	public override void begin()
	{
        RespawnPlayer();

        _context.FollowCamera.Reset();
        _context.Views.GetView<PlayerGravity>().Activate();
        _context.Views.GetView<PlayerForwardCheck>().Activate();
        _context.Views.GetView<PlayerCollideCheck>().Activate();
        _context.Views.GetView<PlayerRun>().Deactivate();
        _context.Views.GetView<PlayerSwim>().Deactivate();
        _context.Views.GetView<PlayerShooting>().Deactivate();
        _context.Views.GetView<PlayerSpeedControl>().Reset();
        _context.MoveModel.MoveState = PlayerMoveModel.State.Idle;
	}

    void RespawnPlayer()
    {
        _context.Reset();
        _context.transform.position = new Vector3(0, 0.05f, 0);
        _context.transform.rotation = Quaternion.LookRotation(Vector3.forward);
    }

}

public class PlayerSwimState : SKState<Player>
{
    public override void begin()
    {
        _context.Views.GetView<PlayerRun>().Deactivate();
        _context.Views.GetView<PlayerSwim>().Activate();
    }

}
