/*
 * Idles until the runner is within _distance ahead, then plays "run" and backs away along an axis
 * chosen by its facing at standard_velocity units per second. Contact calls TryKill and destroys
 * the object, and a pause or a player with no HP disables the Animation.
 */
using UnityEngine;

public class AnimationControl70008 : PlayerTriggerable 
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
				// The negated vectors are applied in local space: facing world +z, the step is
				// (0,0,-1), so the model moves backward while playing "run"; other facings match
				// nothing.
				if(this.transform.forward == Vector3.right){
					this.transform.Translate(-this.transform.right * standard_velocity * Time.deltaTime);
				}
				else if(this.transform.forward == -Vector3.forward){
					this.transform.Translate(-this.transform.forward * standard_velocity * Time.deltaTime);
				}
				else if(this.transform.forward == -Vector3.right){
					this.transform.Translate(-this.transform.right * standard_velocity * Time.deltaTime);
				}
				else if(this.transform.forward == Vector3.forward){
					this.transform.Translate(-this.transform.forward * standard_velocity * Time.deltaTime);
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
	/// Destroyed whatever TryKill decides, so one contact is all it gets.
	/// </summary>
	protected override void OnPlayerEnterTrigger (Player player)
	{
		player.TryKill();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Starts "idle" until the runner comes into range.
	/// </summary>
	protected override void OnAwake ()
	{
		this._anim.Play("idle");
	}
}
