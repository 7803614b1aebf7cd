/*
 * Enemy that faces the runner, idles or patrols within 100 units, plays one attack within
 * _moveDistance and throws a copy of weapon at a point ahead of the runner. When BeShot drops _hp
 * to zero, it plays "death" for the clip's length, then IERest revives it at least 5 seconds later
 * with 1 HP and cleared flags. Everything freezes while MissionManager.m_pause is set.
 */
using UnityEngine;
using System.Collections;

public class BeShotEnemyControl : MonoBehaviour 
{
	/// <summary>
	/// Time left of the death clip, counted down with Time.deltaTime, which inside FixedUpdate is
	/// the fixed step; a 1.5 s clip at 0.02 s ends after 75 steps.
	/// </summary>
	private float animLength;
	[SerializeField]
	private int _hp;
	[SerializeField]
	private float _moveDistance;
	[SerializeField]
	private float attackDistance;
	[SerializeField]
	private Animation _anim;
	[SerializeField]
	private float _speed;
	[SerializeField]
	private GameObject weapon;
	[SerializeField]
	private Transform weaponTransform;
	private bool attack;

	/// <summary>
	/// Set when "attack" starts and cleared only on death and respawn, so each life plays the
	/// attack clip once.
	/// </summary>
	private bool isMove;

	private bool isTrigger;

	/// <summary>
	/// Set from the end of the death clip until IERest revives it, so that one death waits once.
	/// </summary>
	private bool isRest;

	private GameObject _weapon;

	private Vector3 direction;

	// Use this for initialization
	void Start () 
	{
		attack = false;
		isMove = false;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if(!MissionManager.m_pause)
		{
			if(_hp > 0)
			{
				if(!_anim.enabled)
				{
					_anim.enabled = true;
				}

				transform.LookAt (MissionManager.instance.inGame.Player.transform);

				Vector3 targetPosition = MissionManager.instance.inGame.Player.transform.position;
				float distance = Vector3.Distance(targetPosition, transform.position);
				
				if(distance < 100.0f && !this.isTrigger)
				{
					this.isTrigger = true;
					this.animLength = _anim["death"].length;

					// Random.Range with int arguments excludes 100, so the value is 0 to 99 and
					// idle or patrol is each picked half the time.
					if(UnityEngine.Random.Range(0,100) % 2 == 0)
					{
						_anim.Play("idle");
					}
					else
					{
						_anim.Play("patrol");
					}
				}
				if(distance <= _moveDistance)
				{
					if(!isMove)
					{
						_anim.Play ("attack");
						isMove = true;
					}
					if(_anim["attack"].normalizedTime >= 0.4f && !attack)
					{
						_weapon = Instantiate(weapon);
						_weapon.transform.position = weaponTransform.position;
						weaponTransform.gameObject.SetActive(false);
						
						Vector3 playerPos = MissionManager.instance.inGame.Player.transform.position + MissionManager.instance.inGame.Player.transform.forward * 9;
						direction = playerPos - _weapon.transform.position;
						_weapon.transform.forward = direction.normalized;

						BossChildAttack child = _weapon.GetComponent<BossChildAttack>();
						if(child != null)
						{
							child.Speed = (int)this._speed;
							// The target lies 45% along the aim vector, e.g. 9 units out when the
							// aim point is 20 away; the aim point itself leads the runner by 9
							// units.
							child.setTargetPosition(_weapon.transform.position + direction * 0.45f);
						}

						attack = true;
					}

					if(!_anim.IsPlaying("attack") && attack)
					{
						if(UnityEngine.Random.Range(0,100) % 2 == 0)
						{
							_anim.Play("idle");
						}
						else
						{
							_anim.Play("patrol");
						}
						attack = false;
					}
				}
			}
			else if(!isRest)
			{
				isMove = false;

				if(!_anim.enabled)
				{
					_anim.enabled = true;
				}

				_anim.Play("death");
				if((animLength -= Time.deltaTime) <= 0){
					animLength = _anim["death"].length;
					_anim.enabled = false;
					isRest = true;
					StartCoroutine(IERest());
				}
			}
		}
		else
		{
			if(_anim.enabled)
				_anim.enabled = false;
		}
	}

	// A disabled object's coroutines end: a dead enemy plays its death and waits again when it is back.
	void OnDisable()
	{
		isRest = false;
	}

	IEnumerator IERest()
	{
		yield return new WaitForSeconds(5.0f);

		while(MissionManager.m_pause)
		{
			yield return null;
		}

		// Revives with 1 HP, not the serialized starting value, so a single BeShot kills it again.
		this._hp = 1;
		this.isTrigger = false;
		this.attack = false;
		this.isMove = false;
		this.isRest = false;
		this.animLength = _anim["death"].length;
		if(UnityEngine.Random.Range(0,100) % 2 == 0)
		{
			_anim.Play("idle");
		}
		else
		{
			_anim.Play("patrol");
		}
	}

	public void BeShot(){
		_hp--;
	}
}
