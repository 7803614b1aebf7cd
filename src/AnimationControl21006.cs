/*
 * Holds "stake", switches to "move" while the runner is within a speed-scaled range ahead, and
 * goes back to "stake" once the object is more than 5 units past; a pause or a player with no HP
 * disables the Animation.
 */
using UnityEngine;

public class AnimationControl21006 : MonoBehaviour 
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
		if(_anim != null)
		{
			_anim.Play("stake");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_anim != null && !MissionManager.m_pause && Account.instance.getCurrentPlayer().getHP() > 0)
		{
			float distance = Vector3.Dot(this.transform.position - MissionManager.instance.inGame.Player.transform.position, MissionManager.instance.inGame.Player.transform.forward);
			float speed = MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed;

			// The range is _distance * speed / standard_velocity, e.g. 25 * 30 / 15 = 50; between
			// 0 and -5 neither branch runs.
			if(distance >= 0 && distance <= _distance * speed / standard_velocity)
			{
				_anim.enabled = true;
				_anim.Play("move");
			}
			else if(distance < -5)
			{
				_anim.Play("stake");
			}
		}
		else
		{
			if(_anim.enabled)
				_anim.enabled = false;
		}
	}
}
