/*
 * Gravity-free projectile taken from and returned to EffectManager under the name Projectile.
 * Shoot places it and sets force, lifetime and direction. Each physics step then pushes it along
 * that direction. It is freed after calling TryKill on a player it touches, or once its travel
 * time exceeds the lifetime. OnDisable clears the trail and resets velocity, transform and timer
 * for the next use.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class Projectile : PlayerTriggerable {

    const string ProjectileName = "Projectile";

    TrailRenderer_Base _trail;

    float _force = 20.0f;
    float _duration = 0.0f;

    Vector3 _direction;

    Transform _transform;
    Rigidbody _rigidbody;
    float _travelTime = 0;

    public static void Shoot (Vector3 position, Vector3 direction, float force, float duration) {
        var obj = MonoSingleton<EffectManager>.Instance.CreateObject(ProjectileName);
        obj.transform.position = position;
        var projectile = obj.GetComponent<Projectile>();
        projectile._force = force;
        projectile._duration = duration;
        projectile._direction = direction;
        // The direction is used as given, so its length scales the applied force.
        projectile._trail.Emit = true;
    }

    protected override void OnAwake () {
        _trail = GetComponent<SmokeTrail>();
        _rigidbody = rigidbody;
        _transform = transform;
        _rigidbody.isKinematic = false;
        _rigidbody.useGravity = false;
        _travelTime = 0;
    }

    protected override void OnPlayerEnterTrigger (Player player) {
        player.TryKill();
        FreeObject();
    }

    void SetForceAndDuration (float force, float duration) {
        _force = force;
        _duration = duration;
    }

    void OnDisable () {
        _trail.ClearSystem(false);
        _rigidbody.velocity = Vector3.zero;
        _transform.position = Vector3.zero;
        _transform.rotation = Quaternion.identity;
        _travelTime = 0;
    }

    void FixedUpdate () {
        // Force is added on every step and there is no gravity, so speed keeps building unless
        // drag on the Rigidbody limits it.
        _rigidbody.AddForce(_direction * _force);
        _travelTime += Time.fixedDeltaTime;
        // At a 0.02 s fixed step, a 5 s lifetime lasts about 250 steps.
        if ( _travelTime > _duration ) {
            FreeObject();
        }
    }

    void FreeObject () {
        MonoSingleton<EffectManager>.Instance.FreeObject(ProjectileName, gameObject);
    }
}
