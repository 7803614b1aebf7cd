/*
 * While the runner is within a fixed _distance ahead, plays "walk" and moves the object at speed
 * units per second along an axis picked by its facing.
 */
using UnityEngine;

public class AnimationControl70005 : MonoBehaviour 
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
				// Translate without a Space argument works in local space, so the world vector is
				// rotated again by the object; facing world +z, the step is (0,0,1), straight
				// ahead. A facing other than the four axes moves nothing.
				if(this.transform.forward == Vector3.right){
					this.transform.Translate(this.transform.right * speed * Time.deltaTime);
				}
				else if(this.transform.forward == -Vector3.forward){
					this.transform.Translate(this.transform.forward * speed * Time.deltaTime);
				}
				else if(this.transform.forward == -Vector3.right){
					this.transform.Translate(this.transform.right * speed * Time.deltaTime);
				}
				else if(this.transform.forward == Vector3.forward){
					this.transform.Translate(this.transform.forward * speed * Time.deltaTime);
				}
			}
			else if(distance < 0){
				Destroy(this.gameObject);
			}
		}
	}
}
