/*
 * Marks a point in the editor with a cyan sphere of radius 1 and hooks the OnBecomeActive event of
 * the LevelComponent on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomUnitSpawnPoint : MonoBehaviour {

    [SerializeField]
    List<FunctionalUnit> _units;

    LevelComponent _levelComponent;

    Platform _platform;

    void Awake () {
        // An already assigned LevelComponent is kept; otherwise the sibling component is used.
        if ( _levelComponent == null ) {
            _levelComponent = GetComponent<LevelComponent>();
        }
        _levelComponent.OnBecomeActive += OnBecomeActive;
    }

    void Destroy () {
        _levelComponent.OnBecomeActive -= OnBecomeActive;
    }

    void OnBecomeActive (InfiniteLevel infiniteLevel) {

    }

    void OnDrawGizmos () {
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(transform.position, 1.0f);
        // Restores white so later gizmo drawing is not tinted cyan.
        Gizmos.color = Color.white;
    }

}
