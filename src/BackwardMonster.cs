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

	Vector3 temp;
	void Update(){
		if(_player == null){
			_player = MissionManager.instance.inGame.Player;
		    _player.GetComponent<Player>().SetBackMonster(this);
		}
		if(!MissionManager.m_pause)
		{
			if(Account.instance.getCurrentPlayer().getHP() <=0 && Account.instance.getIsFristPlay())
			{
				timer -= Time.deltaTime;
			}
		}
			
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
		float dis = 7.5f;
		float timer = 2;
		while(dis<10){
			temp = _player.transform.position - _player.transform.forward*dis;
			temp.y = 0.5f;
			_trans.position = temp;
			if(timer>0){
				timer-= Time.deltaTime;
			}else{
				dis += Time.deltaTime;
			}
			yield return null;
		}
		Global.HideOrAppear(_trans,false);
	}

}
