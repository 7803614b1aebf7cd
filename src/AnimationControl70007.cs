/*
 * Idles until the runner is within _distance ahead, then plays "run" and moves at
 * standard_velocity units per second along an axis chosen by its facing. Contact calls TryKill and
 * destroys the object, and a pause or a player with no HP disables the Animation.
 */
using UnityEngine;

public class AnimationControl70007 : PlayerTriggerable 
{
	[SerializeField]
	private Animation _anim;

	[SerializeField]
	private float _distance;

	[SerializeField]
	private float standard_velocity;

	// Update is called once per frame
	void Update () 
	{
		if(_anim != null && !MissionManager.m_pause && Account.instance.getCurrentPlayer().getHP() > 0)
		{
			if(!_anim.enabled)
			{
				_anim.enabled = true;
			}

			float distance = Vector3.Dot(this.transform.position - MissionManager.instance.inGame.Player.transform.position, MissionManager.instance.inGame.Player.transform.forward);

			if(distance > 0 && Mathf.Abs(distance) <= _distance)
			{
				_anim.Play("run");
				// Here standard_velocity is a plain speed, not a ratio: a value of 12 moves 12
				// units per second, in local space, so when facing world +z the step is straight
				// ahead.
				if(this.transform.forward == Vector3.right){
					this.transform.Translate(this.transform.right * standard_velocity * Time.deltaTime);
				}
				else if(this.transform.forward == -Vector3.forward){
					this.transform.Translate(this.transform.forward * standard_velocity * Time.deltaTime);
				}
				else if(this.transform.forward == -Vector3.right){
					this.transform.Translate(this.transform.right * standard_velocity * Time.deltaTime);
				}
				else if(this.transform.forward == Vector3.forward){
					this.transform.Translate(this.transform.forward * standard_velocity * Time.deltaTime);
				}
			}
			else if(distance < 0){
				Destroy(this.gameObject);
			}
		}
		else
		{
			if(_anim.enabled)
				_anim.enabled = false;
		}
	}
	
	/// <summary>
	/// Destroyed whatever TryKill decides, so a single contact is all it gets.
	/// </summary>
	protected override void OnPlayerEnterTrigger (Player player)
	{
		player.TryKill();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Starts "idle"; "run" replaces it only once the runner is in range.
	/// </summary>
	protected override void OnAwake ()
	{
		this._anim.Play("idle");
	}
}
