/*
 * Plays "down" at start and "up" once when the runner comes within a speed-scaled range; a pause
 * or a player with no HP disables the Animation.
 */
using UnityEngine;

public class AnimationControl20017 : MonoBehaviour 
{
	private bool isPlay;

	private Animation _anim;

	[SerializeField]
	private float _distance;

	[SerializeField]
	private float standard_velocity;
	
	// Use this for initialization
	void Start () 
	{
		isPlay = false;

		if(_anim != null)
		{
			_anim.Play("down");
		}
	}

	/// <summary>
	/// Runs before Start, so _anim is already found when Start plays "down".
	/// </summary>
	void Awake(){
		this._anim = this.GetComponentInChildren<Animation>();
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

			// With _distance 30, standard_velocity 20 and speed 40 the range is 60, so "up" fires
			// 60 units ahead; isPlay then blocks repeats.
			if(!isPlay && distance > 0 && Mathf.Abs(distance) <= _distance * speed / standard_velocity)
			{
				_anim.Play("up");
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
