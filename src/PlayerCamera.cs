/*
 * Groups the follow camera view with a state machine whose states switch that view on or off.
 * OnInit registers CameraFollowPlayer as a view and starts in the run state. Reset enters the run
 * state, which applies normal mode and activates the view, then snaps the camera onto its target.
 */
using UnityEngine;
using Prime31.StateKit;

public class PlayerCamera : SceneElement
{
    public ElementViews<PlayerCamera> Views { get; private set;}

    public SKStateMachine<PlayerCamera> StateMachine { get; private set; }

	public void Reset()
	{
		StateMachine.changeState<CameraRunState>();
		Views.GetView<CameraFollowPlayer>().Reset();
	}

    public override void OnInit()
	{
		Views = new ElementViews<PlayerCamera>(this);
		Views.AddView(GetComponent<CameraFollowPlayer>());

        StateMachine     = new SKStateMachine<PlayerCamera>( this, new CameraRunState() );
        StateMachine.addState( new CameraFlyState() );
        StateMachine.addState( new CameraDeadState() );
		StateMachine.addState( new CameraLandscapeState() );
		StateMachine.addState( new CameraFlyWithIeamState() );
    }
}

public class CameraDeadState : SKState<PlayerCamera>
{
	public override void begin()
	{
		// The dead state stops the follow view; the landscape and run states activate it again.
		_context.Views.GetView<CameraFollowPlayer>().Deactivate();
	}
}

public class CameraLandscapeState : SKState<PlayerCamera>
{
	public override void begin()
	{
		_context.Views.GetView<CameraFollowPlayer>().Activate();
	}
}

public class CameraRunState : SKState<PlayerCamera>
{
	public override void begin()
	{
		_context.Views.GetView<CameraFollowPlayer>().SetToNormalMode();
		_context.Views.GetView<CameraFollowPlayer>().Activate();
	}
}
