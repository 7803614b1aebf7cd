/*
 * Plays "CamelR" once when the runner enters a speed-scaled range ahead, at a playback rate scaled
 * by the same ratio. isPlay resets in OnEnable, and a pause or a player with no HP disables the
 * Animation.
 */
using UnityEngine;

public class AnimationControl70002 : MonoBehaviour 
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
				// The rate is set before Play so the clip starts at it; at speed 10 with
				// standard_velocity 20 it runs at half speed.
				_anim["CamelR"].speed = speed / standard_velocity;
				_anim.Play("CamelR");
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
