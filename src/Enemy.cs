/*
 * When struck, an enemy is knocked away by physics and deactivated a second later; disabling
 * resets it for reuse.
 */
using UnityEngine;
using System.Collections;

public class Enemy : PlayerStrikable
{
	[SerializeField] private float _hitForce = 1000.0f;

	protected override void DoStrikeByPlayer(Player player)
	{
		player.m_player_dead_position = player.transform.position; 
		_boxCollider.enabled = false;
		rigidbody.isKinematic = false;

		// Knock direction is forward rotated by Euler angles built from the right axis (-30) and
		// the up axis with a random integer from -15 to 14, since int Random.Range excludes the
		// max.
		Quaternion deltaAngle = Quaternion.Euler(transform.up * Random.Range(-15, 15)) * Quaternion.Euler(transform.right * -30);
		rigidbody.AddForce(deltaAngle * transform.forward * _hitForce);
		rigidbody.AddRelativeTorque(-transform.right * _hitForce);

		StartCoroutine(DelayedDisable());
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Reset();
	}

	/// <summary>
	/// Restores a kinematic body at world origin with the collider re-enabled, so a pooled enemy
	/// can be struck again.
	/// </summary>
	private void Reset()
	{
		rigidbody.isKinematic = true;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		_boxCollider.enabled = true;
	}

	private IEnumerator DelayedDisable()
	{
		yield return new WaitForSeconds(1.0f);
		gameObject.SetActive(false);
	}
}
