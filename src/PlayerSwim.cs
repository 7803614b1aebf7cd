/*
 * Moves the player through water with a CharacterController. Each physics step it builds a
 * velocity from forward speed plus sideways tilt, moves the controller, pins height to 10 below
 * the level recorded on enable, and adds forward travel to the level distance.
 */
using Fennerel;
using UnityEngine;

public class PlayerSwim : ElementViewComponent<Player>
{
    private Transform _transform;
    private CharacterController _characterController;
    private PlayerMoveModel _moveModel;
    private PlayerLevelModel _levelModel;
    private float _inWaterHeight;
    void Awake()
    {
        if (collider)
        {
            collider.enabled = false;
        }
        if (rigidbody)
        {
            rigidbody.isKinematic = true;
        }
        _transform = transform;
        _characterController = GetComponent<CharacterController>();
        _characterController.enabled = true;
        _moveModel = Context.MoveModel;
        _levelModel = Context.LevelModel;
    }
    
    void OnEnable()
    {
        // Height is captured each time the component is enabled, so enabling at a different height
        // changes the swim depth.
        _inWaterHeight = _transform.position.y;
    }

    void FixedUpdate()
    {
        // Device tilt on x steers; for example, an acceleration.x of 0.5 adds 10 units per second
        // to the right.
        OnGravityChanged(Input.acceleration.x);
    }

    void OnGravityChanged(float delta)
    {
        // Set the move state
        Context.MoveModel.MoveState = PlayerMoveModel.State.Fly;
        Vector3 velocity = _transform.forward * _moveModel.CurrentForwardSpeed +_transform.right * 20 * delta; 
        _moveModel.Velocity = velocity;
        _moveModel.CollisionFlags = _characterController.Move(velocity * Time.fixedDeltaTime);
        // Y is set after moving, so any vertical motion from Move is overwritten each step.
        _transform.SetPositionY(_inWaterHeight - 10);
        // Distance counts forward speed only, not the sideways part of the velocity.
        _levelModel.Distance += _moveModel.CurrentForwardSpeed * Time.fixedDeltaTime;
    }
}
