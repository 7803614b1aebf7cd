using UnityEngine;

public class ProjectileEnemy : PlayerDistanceTrigger {

    [SerializeField]
    float _shootForce = 20.0f;
    [SerializeField]
    float _projectileSpawnHeight = 1.0f;
    [SerializeField]
    float _projectileLifetime = 5.0f;

    Enemy _enmey;

    protected override void Awake () {
        base.Awake();
        _enmey = GetComponent<Enemy>();
    }

    protected override void EnableFunction () {
        _enmey.enabled = true;
    }

    protected override void DisableFunction () {
        _enmey.enabled = false;
    }

    protected override void OnPlayerEnter(Player player) {
        Projectile.Shoot(transform.position + Vector3.up * _projectileSpawnHeight, -transform.forward, _shootForce, _projectileLifetime);
    }

}
