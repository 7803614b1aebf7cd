/*
 * While the runner is within _distance ahead, plays "walk" and moves the object backward along an
 * axis picked by its facing, at speed units per second. Touching the player calls TryKill and
 * removes the object.
 */
using UnityEngine;

public class AnimationControl70006 : PlayerTriggerable
{
	[SerializeField]
	private float _distance;
	[SerializeField]
	private Animation _anim;
	[SerializeField]
	private float speed;

	void Update () 
	{
		if(!MissionManager.m_pause && Account.instance.getCurrentPlayer().getHP() > 0 && this._anim != null)
		{
			float distance = Vector3.Dot(this.transform.position - MissionManager.instance.inGame.Player.transform.position, MissionManager.instance.inGame.Player.transform.forward);
			if(distance > 0 && Mathf.Abs(distance) <= _distance)
			{
				this._anim.Play("walk");
				// The vectors are negated and applied in local space; facing world +z, the step is
				// (0,0,-1), straight back. Other facings match no branch, so the object stays put.
				if(this.transform.forward == Vector3.right){
					this.transform.Translate(-this.transform.right * speed * Time.deltaTime);
				}
				else if(this.transform.forward == -Vector3.forward){
					this.transform.Translate(-this.transform.forward * speed * Time.deltaTime);
				}
				else if(this.transform.forward == -Vector3.right){
					this.transform.Translate(-this.transform.right * speed * Time.deltaTime);
				}
				else if(this.transform.forward == Vector3.forward){
					this.transform.Translate(-this.transform.forward * speed * Time.deltaTime);
				}
			}
			else if(distance < 0){
				Destroy(this.gameObject);
			}
		}
	}
	
	protected override void OnPlayerEnterTrigger (Player player)
	{
		// The object is destroyed whatever TryKill does, so it touches the player at most once.
		player.TryKill();
		Destroy(this.gameObject);
	}
}
