/*
 * Keeps this object at the player-relative offset it had at start, rotating that offset with the
 * player, and enables the shadow projector once the game starts.
 */
using UnityEngine;

public class PlayerShadowPointControl : MonoBehaviour
{
	[SerializeField]
	private Transform player;

	[SerializeField]
	private Projector _projector;
	private Vector3 offset;
	private Vector3 direction;
	private float length;

	/// <summary>
	/// The offset is stored in the player's local frame, so Update can rotate it back into world
	/// space each frame.
	/// </summary>
	private void Start()
	{
		_projector.enabled = false;
		offset    = transform.position - MissionManager.instance.inGame.Player.transform.position;
		length    = offset.magnitude;
		direction = Quaternion.Inverse(MissionManager.instance.inGame.Player.transform.rotation) * offset.normalized;
	}

	private void Update()
	{
		var direction = MissionManager.instance.inGame.Player.transform.rotation * this.direction;
		transform.position = MissionManager.instance.inGame.Player.transform.position + direction * length;

		if (MissionManager.instance.inGame.gameStart && !_projector.enabled)
		{
			_projector.enabled = true;
		}
	}
}
