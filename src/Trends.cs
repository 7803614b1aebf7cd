/*
 * Plays a child Animator when the player approaches this object and resets it once the player has
 * passed, using the Animator integer parameter flag (1 plays, 0 resets). The trigger distance
 * grows with player speed. The Animator is disabled while the game is paused or the current
 * player's HP is zero or less.
 */
using UnityEngine;

public class Trends : MonoBehaviour {
	#region private member 
	private bool isPlay;
	private Animator _anim;
	#endregion

	#region member 
	[SerializeField]
	private float _distance;

	[SerializeField]
	private float standard_velocity;

	#endregion

	void Start(){
		if(_anim!=null){
			_anim.SetInteger("flag",0);
		}
	}

	void Awake(){
		// Awake runs before Start, so Start can already use the cached Animator.
		_anim = GetComponentInChildren<Animator>();
	}

	void Update(){
		
		if(_anim!=null && !MissionManager.m_pause && Account.instance.getCurrentPlayer().getHP() > 0.0f)
        {

		    if (!_anim.enabled)
            {
		    	_anim.enabled = true;
		    }
			
		    float speed = MissionManager.instance.inGame.Player.MoveModel.CurrentForwardSpeed;
			
		    // Signed distance of this object along the player's forward direction; positive means
		    // the object is ahead.
		    float ahead = Vector3.Dot(transform.position-MissionManager.instance.inGame.Player.transform.position,MissionManager.instance.inGame.Player.transform.forward);
			
		    if(!isPlay)
            {
		    	// Trigger range scales with speed: _distance 20 and standard_velocity 30 at speed
		    	// 45 give a range of 30 units.
		    	if(ahead>0.0f && Mathf.Abs(ahead)<=_distance*speed/standard_velocity)
                {
		    		_anim.SetInteger("flag",1);
		    		isPlay = true;
		    	}
		    }
            else
            {
		    	// Resets only once the object is at least 5 units behind the player, so the
		    	// animation does not flip back immediately.
		    	if(ahead<0 && Mathf.Abs(ahead)>=5.0f)
                {
		    		_anim.SetInteger("flag",0);
		    		isPlay = false;
		    	}
		    }
		}
        else
        {
			if(_anim!=null && _anim.enabled)
            {
				_anim.enabled = false;
			}
		}
	}
}
