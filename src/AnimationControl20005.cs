/*
 * While the runner is 0 to 50 units short of this object along its forward axis, enables the
 * Animation and plays clip "0" each frame. Once the object has been passed, or while the game is
 * paused or the player has no HP, the Animation is disabled.
 */
using UnityEngine;

public class AnimationControl20005 : MonoBehaviour 
{
	[SerializeField]
	private Animation _anim;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_anim != null && !MissionManager.m_pause && Account.instance.getCurrentPlayer().getHP() > 0)
		{
			float distance = Vector3.Dot (transform.position - MissionManager.instance.inGame.Player.transform.position, MissionManager.instance.inGame.Player.transform.forward);
			if(distance >=0 && distance <= 50)
			{
				_anim.enabled = true;
				_anim.Play("0");
			}
			else if(distance < 0)
			{
				_anim.enabled = false;
			}
		}
		else
		{
			if(_anim.enabled)
				_anim.enabled = false;
		}
	}
}
