/*
 * Keeps a unit dormant until the player comes within a set distance. OnEnable stretches the box
 * trigger along local -z, moves the object to layer 10, clears the hazard flag and calls
 * DisableFunction. The first player entry restores the authored collider, layer and hazard flag,
 * then calls EnableFunction and OnPlayerEnter. OnDisable restores the same values.
 */
using UnityEngine;

public abstract class PlayerDistanceTrigger : PlayerTriggerable {
    /// <summary>
    /// Depth of the detection box: with 20, the size is (10, 10, 20) centred at (0, 5, -10), so the
    /// box spans from the object to 20 units behind its local forward.
    /// </summary>
    [SerializeField, Range(10.0f, 50.0f)]
    float _distanceToTrigger = 0;

    [SerializeField]
    BoxCollider _trigger;

    /// <summary>
    /// Limits the restore-and-activate sequence to the first entry after each OnEnable.
    /// </summary>
    bool _alreadyEntered = false;
    Vector3 _originalColliderSize;
    Vector3 _originalColliderCenter;
    int _originalLayer = 0;

    FunctionalUnit _functionalUnit;
    /// <summary>
    /// Holds the unit's real hazard flag while it is forced off during the dormant phase.
    /// </summary>
    bool _isHazardous = false;

    /// <summary>
    /// Captures the authored collider shape and layer before OnEnable overwrites them; overrides
    /// must call base.Awake, as ProjectileEnemy does.
    /// </summary>
    protected virtual void Awake () {
        _originalColliderSize = _trigger.size;
        _originalColliderCenter = _trigger.center;
        _originalLayer = gameObject.layer;
        _functionalUnit = GetComponent<FunctionalUnit>();
    }

    protected virtual void OnEnable () {
        _alreadyEntered = false;
        _trigger.size = new Vector3(10.0f, 10.0f, _distanceToTrigger);
        _trigger.center = new Vector3(0.0f, 5.0f, -_distanceToTrigger / 2.0f);
        gameObject.layer = 10;

        if ( _functionalUnit != null ) {
            _isHazardous = _functionalUnit.IsHazardous;
            _functionalUnit.IsHazardous = false;
        }

        DisableFunction();
    }

    protected virtual void OnDisable () {
        _trigger.size = _originalColliderSize;
        _trigger.center = _originalColliderCenter;
        gameObject.layer = _originalLayer;

        if ( _functionalUnit != null ) {
            _functionalUnit.IsHazardous = _isHazardous;
        }
    }

    protected override void OnPlayerEnterTrigger(Player player) {
        if ( !_alreadyEntered ) {
            _alreadyEntered = true;
            _trigger.size = _originalColliderSize;
            _trigger.center = _originalColliderCenter;
            gameObject.layer = _originalLayer;

            if ( _functionalUnit != null ) {
                _functionalUnit.IsHazardous = _isHazardous;
            }

            EnableFunction();
            OnPlayerEnter(player);
        }
    }

    protected abstract void EnableFunction ();

    protected abstract void DisableFunction ();

    protected abstract void OnPlayerEnter(Player player);
}
