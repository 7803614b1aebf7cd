/*
 * A ghost plays one of two animations when the player first comes between 10 and 30 units away.
 * After that, contact within 1.5 units counts it for the player, bumps the combo, and knocks it
 * away with physics before deactivating it a second later.
 */
using UnityEngine;
using System.Collections;

public class Ghost : MonoBehaviour {

	private Player player;
	[SerializeField]
	private Rigidbody _rigidbody;

	[SerializeField]
	private Animation _anim;
	private bool combo;

	// Use this for initialization
	void Start () {
		player = MissionManager.instance.inGame.Player;
	}
	
	// Update is called once per frame
	void Update () {
		float distanceSqrMagnitude = Vector3.SqrMagnitude(this.transform.position - MissionManager.instance.inGame.Player.transform.position);
		// 900 and 100 are squared distances, i.e. 30 and 10 units; combo makes the animation start
		// only once per approach.
		if(distanceSqrMagnitude < 900 && distanceSqrMagnitude > 100 && !combo)
		{
			_anim.enabled = true;
			string anim;
			// Integer Random.Range excludes the max, so this yields 0 or 1 with equal odds.
			int random = Random.Range(0,2);
			if(random == 0)
			{
				anim = "anim1";
			}
			else
			{
				anim = "anim2";
			}
			_anim.Play(anim);
			combo = true;
		}
		// sqrMagnitude is never negative, so the >= 0 test always holds.
		if(combo && distanceSqrMagnitude < 1.5f * 1.5f && distanceSqrMagnitude >= 0.0f) 
		{
			combo = false;

			_anim.enabled = false;
			player.LevelModel.setGhostCount(this.transform.position);
			player.GetComponent<Combo>().setComboCount();

			_rigidbody.isKinematic = false;
			Quaternion deltaAngle = Quaternion.Euler(transform.up * Random.Range(-15, 15)) * Quaternion.Euler(transform.right * -30);
			_rigidbody.AddForce(deltaAngle * transform.forward *_hitForce);
			_rigidbody.AddRelativeTorque(-transform.right*_hitForce);
			StartCoroutine(DelayedDisable());
		}
	}

	[SerializeField]
	private float _hitForce = 1000.0f;
	
	void OnDisable()
	{
		Reset();
	}


	/// <summary>
	/// Makes the body kinematic again and moves it to world origin; no collider is touched here.
	/// </summary>
	private void Reset()
	{
		_rigidbody.isKinematic = true;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
	}
	
	private System.Collections.IEnumerator DelayedDisable()
	{
		yield return new WaitForSeconds(1.0f);
		gameObject.SetActive(false);
	}
}
