/*
 * Plays "updown" once when the runner enters a speed-scaled range ahead. isPlay is cleared only in
 * Start, so an object that is disabled and re-enabled does not play it again.
 */
using UnityEngine;

public class AnimationControl21007 : MonoBehaviour 
{
	private bool isPlay;
	[SerializeField]
	private Animation _anim;
	
	[SerializeField]
	private float _distance;

	[SerializeField]
	private float standard_velocity;
	
	// Use this for initialization
	void Start () 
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

			// At a speed equal to standard_velocity the range is exactly _distance; at half that
			// speed it halves, so slower runners trigger it closer.
			if(!isPlay && distance > 0 && Mathf.Abs(distance) <= _distance * speed / standard_velocity)
			{
				_anim.Play("updown");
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
