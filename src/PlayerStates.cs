/*
 * State classes for the player's StateKit state machine. Each begin turns a set of the player's
 * view components on or off, sets MoveModel.MoveState, and usually switches the follow camera's
 * own state machine. The views active after a transition are the ones the new state turns on, plus
 * any an earlier state left on that this one does not mention. ExitShootingState is a trigger that
 * returns the player to running and re-enables SkillControl. PlayerShotState's begin and end
 * bracket the shooting mode: they pin speed and lane, and afterward restore input, camera and UI.
 */
using Prime31.StateKit;
using Umeng;
using UnityEngine;

public class ExitShootingState : PlayerTriggerable
{
    protected override void OnPlayerEnterTrigger(Player player)
    {
        player.StateMachine.changeState<PlayerRunState>();
        // Turns SkillControl back on, which StopSkill disables.
        player.GetComponent<SkillControl>().enabled = true;
    }
}

public class PlayerDeadState : SKState<Player>
{
    public override void begin()
    {
        // Movement and collision views are switched off while gravity stays on, so the body can
        // still fall but no longer runs, flies or checks hits.
        _context.Views.GetView<PlayerRun>().Deactivate();
        _context.Views.GetView<PlayerFly>().Deactivate();
        _context.Views.GetView<PlayerForwardCheck>().Deactivate();
        _context.Views.GetView<PlayerCollideCheck>().Deactivate();
        _context.Views.GetView<PlayerSwim>().Deactivate();
        _context.Views.GetView<PlayerGravity>().Activate();

        _context.MoveModel.MoveState = PlayerMoveModel.State.Dead;
        // Ends the combo and every running skill when the player dies.
        _context.LevelModel.Combo.EndCombo();
        _context.LevelModel.StopAllSkills();
    }
}

public class PlayerFlyState : SKState<Player>
{
    public override void begin()
    {
        _context.Views.GetView<PlayerFly>().Activate();
        _context.Views.GetView<PlayerInput>().Activate();
        _context.Views.GetView<PlayerGravity>().Activate();
        _context.Views.GetView<PlayerForwardCheck>().Activate();
        _context.Views.GetView<PlayerCollideCheck>().Activate();
        _context.Views.GetView<PlayerSwim>().Deactivate();
        _context.Views.GetView<PlayerRun>().Deactivate();

        _context.MoveModel.MoveState = PlayerMoveModel.State.Fly;
        _context.FollowCamera.StateMachine.changeState<CameraFlyState>();
    }
}

public class PlayerFlyWithIteamState : SKState<Player>
{
    public override void begin()
    {
        // Does nothing while SkillControl reports the horse as shown, so the state changes but no
        // views, move state or camera are touched.
        if (!_context.GetComponent<SkillControl>().getHorseSee())
        {
            _context.Views.GetView<PlayerInput>().Activate();
            _context.Views.GetView<PlayerForwardCheck>().Activate();
            _context.Views.GetView<PlayerCollideCheck>().Activate();
            _context.Views.GetView<PlayerFly>().Deactivate();
            // Gravity stays in place with zero strength, and PlayerRun stays on for this state.
            _context.Views.GetView<PlayerGravity>().setGravity(0);
            _context.Views.GetView<PlayerSwim>().Deactivate();
            _context.Views.GetView<PlayerRun>().Activate();

            _context.MoveModel.MoveState = PlayerMoveModel.State.FlyWithIteam;
            _context.FollowCamera.StateMachine.changeState<CameraFlyWithIeamState>();

        }
    }
}

public class PlayerLandSlideState : SKState<Player>
{
    public override void begin()
    {
        _context.Views.GetView<PlayerInput>().Activate();
        _context.Views.GetView<PlayerRun>().Activate();
        _context.Views.GetView<PlayerForwardCheck>().Activate();
        _context.Views.GetView<PlayerCollideCheck>().Activate();

        _context.Views.GetView<PlayerRun>().ChangeLaneEnabled = true;

        _context.Views.GetView<PlayerGravity>().Activate();
        _context.Views.GetView<PlayerFly>().Deactivate();
        _context.Views.GetView<PlayerSwim>().Deactivate();

        _context.FollowCamera.StateMachine.changeState<CameraRunState>();

        _context.MoveModel.MoveState = PlayerMoveModel.State.Landslide;

        // Starts the slide with a downward vertical velocity of 80.
        _context.MoveModel.Velocity.y = -80;

        _context.Views.GetView<PlayerEffects>().LaneSlideEiff(true);

        _context.Views.GetView<PlayerRun>().SetLandSlide(true);
    }

    public override void end()
    {
        // Turns off the slide effect started in begin.
        _context.Views.GetView<PlayerEffects>().LaneSlideEiff(false);
    }

}

public class PlayerLandscapeState : SKState<Player>
{
    public override void begin()
    {
        _context.Views.GetView<PlayerInput>().Activate();
        _context.Views.GetView<PlayerRun>().Activate();
        _context.Views.GetView<PlayerGravity>().Activate();
        _context.Views.GetView<PlayerForwardCheck>().Activate();
        _context.Views.GetView<PlayerCollideCheck>().Activate();
        _context.Views.GetView<PlayerFly>().Deactivate();
        _context.Views.GetView<PlayerSwim>().Deactivate();

        _context.MoveModel.MoveState = PlayerMoveModel.State.Run;
        // Lane changes are turned off for this state; PlayerRunState and PlayerLandSlideState turn
        // them back on.
        _context.Views.GetView<PlayerRun>().ChangeLaneEnabled = false;
        _context.FollowCamera.StateMachine.changeState<CameraLandscapeState>();
    }
}

public class PlayerReadyToWelkinState : SKState<Player>
{
    public override void begin()
    {
        // Centers the player and turns off PlayerRun input without changing the active views or
        // the camera.
        _context.MoveModel.ChangeLane(ObjectLocation.Center, false);
        _context.Views.GetView<PlayerRun>().InputEnabled = false;
    }
}

public class PlayerRunState : SKState<Player>
{
    public override void begin()
    {
        _context.Views.GetView<PlayerInput>().Activate();
        _context.Views.GetView<PlayerRun>().Activate();
        _context.Views.GetView<PlayerForwardCheck>().Activate();
        _context.Views.GetView<PlayerCollideCheck>().Activate();

        _context.Views.GetView<PlayerRun>().ChangeLaneEnabled = true;
        _context.Views.GetView<PlayerGravity>().Activate();
        _context.Views.GetView<PlayerFly>().Deactivate();
        _context.Views.GetView<PlayerSwim>().Deactivate();

        _context.FollowCamera.StateMachine.changeState<CameraRunState>();
        _context.MoveModel.MoveState = PlayerMoveModel.State.Run;
    }
}

public class PlayerShotState : SKState<Player>
{
    public override void begin()
    {
        _context.Views.GetView<PlayerInput>().Activate();
        _context.Views.GetView<PlayerRun>().Activate();
        _context.Views.GetView<PlayerForwardCheck>().Activate();
        _context.Views.GetView<PlayerCollideCheck>().Activate();

        _context.FollowCamera.Views.GetView<CameraFollowPlayer>().Activate();

        _context.Views.GetView<PlayerGravity>().Activate();
        _context.Views.GetView<PlayerFly>().Deactivate();
        _context.Views.GetView<PlayerSwim>().Deactivate();

        // Locks the player to the center lane with lane input off for the whole shooting mode.
        _context.MoveModel.SetToCenterLane();
        _context.Views.GetView<PlayerRun>().InputEnabled = false;

        _context.FollowCamera.Views.GetView<CameraFollowPlayer>().SetShotModle();

        _context.MoveModel.MoveState = PlayerMoveModel.State.Shooting;
        _context.Views.GetView<PlayerShooting>().Activate();
        // The speed-change flag stops PlayerSpeedControl.Update from overwriting the fixed
        // shooting speed of 10.
        _context.Views.GetView<PlayerSpeedControl>().setSpeedChange(true);
        _context.MoveModel.CurrentForwardSpeed = 10;
        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").HideSkill();
        _context.Views.GetView<PlayerAnim>()._anim.Play("shootrun");
        var flyItemModel = _context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>();
        // Both gun objects must exist before either one is shown.
        if (flyItemModel != null && flyItemModel.gun1 != null && flyItemModel.gun2 != null)
        {
            flyItemModel.gun1.SetActive(true);
            flyItemModel.gun2.SetActive(true);
        }

    }
    public override void end()
    {
        MonoSingleton<UIManager>.Instance.GetUI<UIInGame>("UI_InGame").ShowSkill();
        // Clearing the flag hands forward speed back to PlayerSpeedControl on its next Update.
        _context.Views.GetView<PlayerSpeedControl>().setSpeedChange(false);
        _context.Views.GetView<PlayerRun>().InputEnabled = true;

        _context.FollowCamera.Views.GetView<CameraFollowPlayer>().SetToNormalMode();



        _context.Views.GetView<PlayerExtend>().PetShow();
        _context.Views.GetView<PlayerShooting>().Deactivate();

        var flyItemModel = _context.Views.GetView<PlayerAnim>().GetComponentInChildren<FlyItemModle>();
        // Uses Unity's object truth test on the guns, under which destroyed objects also count as
        // missing.
        if (flyItemModel != null && flyItemModel.gun1 && flyItemModel.gun2)
        {
            flyItemModel.gun1.SetActive(false);
            flyItemModel.gun2.SetActive(false);
        }
    }
}
