/*
 * Hidden at start, this monster counts down while a first-play player has no HP, then trails
 * behind the player for a few seconds before hiding again.
 */
using UnityEngine;
using System.Collections;

public class BackwardMonster : MonoBehaviour {

	void Start(){
		Global.HideOrAppear(transform,false);
	}

	float timer = 10;
	private Player _player;

	void Awake(){
		_trans = transform;
		_ani = animation;
	}

	private Transform _trans;
	private Animation _ani;

	Vector3 followPos;
	void Update(){
		if(_player == null){
			_player = MissionManager.instance.inGame.Player;
		    _player.SetBackMonster(this);
		}
		if(!MissionManager.m_pause)
		{
			if(Account.instance.getCurrentPlayer().getHP() <=0 && Account.instance.getIsFristPlay())
			{
				timer -= Time.deltaTime;
			}
		}
			
		// The countdown starts at 10 and MonsterFollow resets it, so a chase begins after about
		// 9.8 unpaused seconds at zero HP.
		if(timer < 0.2f){
			MonsterFollow();
		}
	}
	/// <summary>
	/// 怪物跟随玩家
	/// </summary>
	public void MonsterFollow(){
		
		if(_ani != null){
			_ani.Play("run");
		}
		
		StopAllCoroutines();
		StartCoroutine(IE_Monsterfollow());
		timer = 10;
	}

	private IEnumerator IE_Monsterfollow(){
		// Holds 7.5 units behind for 2 seconds, then drifts back one unit per second, hiding about
		// 2.5 seconds later at distance 10.
		float distance = 7.5f;
		float delay = 2;
		while(distance<10){
			followPos = _player.transform.position - _player.transform.forward*distance;
			followPos.y = 0.5f;
			_trans.position = followPos;
			if(delay>0){
				delay-= Time.deltaTime;
			}else{
				distance += Time.deltaTime;
			}
			yield return null;
		}
		Global.HideOrAppear(_trans,false);
	}

}
