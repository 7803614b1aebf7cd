/*
 * Enemy that stays disabled until the player enters its stretched distance trigger. It is then
 * enabled and fires one projectile from _projectileSpawnHeight above its position, along
 * -transform.forward, toward the region the trigger covered.
 */
using UnityEngine;

public class ProjectileEnemy : PlayerDistanceTrigger {

    [SerializeField]
    float _shootForce = 20.0f;
    [SerializeField]
    float _projectileSpawnHeight = 1.0f;
    [SerializeField]
    float _projectileLifetime = 5.0f;

    Enemy _enemy;

    protected override void Awake () {
        base.Awake();
        _enemy = GetComponent<Enemy>();
    }

    protected override void EnableFunction () {
        _enemy.enabled = true;
    }

    protected override void DisableFunction () {
        _enemy.enabled = false;
    }

    protected override void OnPlayerEnter(Player player) {
        Projectile.Shoot(transform.position + Vector3.up * _projectileSpawnHeight, -transform.forward, _shootForce, _projectileLifetime);
    }

}
