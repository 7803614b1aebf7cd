/*
 * Slides a child model in from the right. Start parks it at local x 20 and OnEnable starts "idle".
 * On each frame the runner is inside the speed-scaled range, it plays "run" and steps 0.5 units
 * left until it is below 4, after which "idle" replaces "run".
 */
using UnityEngine;

public class AnimationControl70004 : MonoBehaviour 
{
	[SerializeField]
	private Animation _anim;

	[SerializeField]
	private float _distance;

	[SerializeField]
	private float standard_velocity;

	// Use this for initialization
	void Start () 
	{
		this._anim.transform.localPosition = new Vector3(20, 0, 0f);
	}

	void OnEnable(){
		this._anim.Play("idle");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_anim != null && !MissionManager.m_pause && Account.instance.getCurrentPlayer().getHP() > 0)
		{
			if(!_anim.enabled)
			{
				_anim.enabled = true;
			}
			
			float speed = MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed;
			float distance = Vector3.Dot(this.transform.position - MissionManager.instance.inGame.Player.transform.position, MissionManager.instance.inGame.Player.transform.forward);
			
			if(distance > 0 && Mathf.Abs(distance) <= _distance * speed / standard_velocity)
			{
				_anim["run"].speed = speed / standard_velocity;
				_anim.Play("run");
				// The step is per Update: from 20 it takes 33 in-range frames to reach 3.5, after
				// which the later Play("idle") overrides "run" every frame.
				if(this._anim.transform.localPosition.x >= 4){
					this._anim.transform.localPosition -= new Vector3(0.5f, 0f, 0f);
				}
				else{
					this._anim.Play("idle");
				}
			}
			else if(distance < 0){
				Destroy(this.gameObject);
			}
		}
	}
}
