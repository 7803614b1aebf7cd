/*
 * Plays "CamelL" once when the runner enters a speed-scaled range ahead, with the clip sped up by
 * the same speed ratio. OnEnable clears isPlay so a reactivated object can play again, and a pause
 * or a player with no HP disables the Animation.
 */
using UnityEngine;

public class AnimationControl70001 : MonoBehaviour 
{
	private bool isPlay;

	[SerializeField]
	private Animation _anim;

	[SerializeField]
	private float _distance;

	[SerializeField]
	private float standard_velocity;

	// Use this for initialization
	void OnEnable () 
	{
		this.isPlay = false;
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

			if(!isPlay && distance > 0 && Mathf.Abs(distance) <= _distance * speed / standard_velocity)
			{
				// With speed 40 and standard_velocity 20, both the trigger range and the playback
				// rate double.
				_anim["CamelL"].speed = speed / standard_velocity;
				_anim.Play("CamelL");
				isPlay = true;
			}
		}
		else
		{
			if(_anim.enabled)
				_anim.enabled = false;
		}
	}
}
