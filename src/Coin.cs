/*
 * A collectible that spins while the player is within 150 units and doubles its scale while the
 * player's double-coin flag is on. It is consumed on contact within 1.5 units, or pulled in by the
 * base class's absorb flow between 1.5 and 10 units while the player is absorbing. Either route
 * plays the coin effect, credits the pickup and deactivates the object. OnDisable then restores
 * the position and scale captured in Awake.
 */
using UnityEngine;
using System.Collections;

public class Coin : Absorbable
{
	private PlayerLevelModel _playerLevelModel;
	private LevelComponent _levelComponent;
	private Transform _transform;
	private Vector3 _startLocalPosition;
	private Vector3 _startLocalScale;

	/// <summary>
	/// Seconds the absorb coroutine keeps steering the coin toward the player.
	/// </summary>
	private static readonly float AbsorbDuration = 0.3f;
	/// <summary>
	/// Degrees added per frame while spinning, randomised per coin in Awake to 4–10, so
	/// neighbouring coins spin at differing rates.
	/// </summary>
	private float m_rotate_angle;
	
	private bool _normal;
	private bool _double;

	void OnInstantiate(InfiniteLevel infiniteLevel)
	{

	}
	
	public override IEnumerator AbsorbCoroutine(Player player)
	{
		float startTime = Time.time;
		while (Time.time < startTime + AbsorbDuration)
		{
			// Lateral pull scales with forward speed relative to the first speed shift. At exactly
			// that speed the factor is 0.75, so the target sits 3.3 units ahead with the coin's
			// sideways offset mirrored to the other side at 75%.
			float factor = player.MoveModel.CurrentForwardSpeed / GameConfig.Player_SpeedShifts[0] * 0.75f;
			Vector3 deltaPosition = 3.3f * player.transform.forward + -factor * Vector3.Dot(_transform.position - player.transform.position, player.transform.right) * player.transform.right;
			// This frame-rate-scaled lerp covers 8*deltaTime of the remaining gap each frame,
			// about 13% at 60 fps, while scale shrinks toward zero at 3*deltaTime.
			_transform.position = Vector3.Lerp(_transform.position, player.transform.position + deltaPosition, Time.deltaTime * 8);
			_transform.localScale = Vector3.Lerp(_transform.localScale, Vector3.zero, Time.deltaTime * 3);
			yield return new WaitForEndOfFrame();
		}
	}
	
	protected override void FinishAbsorb(Player player)
	{
		ConsumeCoin(player, true);
	}
	
	void Awake()
	{
		// m_scale_flag records whether the doubled scale is applied (0 normal, 1 doubled), so
		// Update only rewrites localScale when the flag changes.
		m_scale_flag = 0;
		_transform = this.transform;
		_levelComponent = GetComponent<LevelComponent>();
		if (_levelComponent)
		{
			_levelComponent.OnInstantiate += OnInstantiate;
		}
		// OnDisable writes these back, so a deactivated coin returns to its authored pose and
		// size.
		_startLocalPosition = _transform.localPosition;
		_startLocalScale = _transform.localScale;
		m_rotate_angle = Random.Range(4.0f, 10.0f);
	}
	
	void OnDestroy()
	{
		if (_levelComponent)
		{
			_levelComponent.OnInstantiate -= OnInstantiate;
		}
	}
	
	void OnEnable()
	{
		UpdateCoinStyle();
	}
	
	void OnDisable()
	{
		_transform.localPosition = _startLocalPosition;
		_transform.localScale = _startLocalScale;
	}
	
	private void UpdateCoinStyle()
	{
	if ((MissionManager.instance.inGame!=null)&&(MissionManager.instance.inGame.Player.LevelModel.IsDoubleCoin))
		{
		}
	}
	
	protected short m_scale_flag;
	void Update()
	{
		// The flag is read every frame; the switch sets scale to 2 when it turns on, back to 1
		// when it turns off, and does nothing while it is unchanged.
		bool isDoubleCoin = MissionManager.instance.inGame.Player.LevelModel.IsDoubleCoin;
		switch (m_scale_flag)
		{
			case 0:
				if (isDoubleCoin)
				{
					m_scale_flag = 1;
					_transform.localScale = new Vector3(2.0f,2.0f,2.0f);
				}
				break;
			case 1:
				if (!isDoubleCoin)
				{
					m_scale_flag = 0;
					_transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				}
				break;
		}
		
		// Straight-line distance picks the behaviour: under 150 spin, under 1.5 consume, 1.5 to 10
		// start absorbing.
		float distance = Vector3.Distance(this.transform.position,MissionManager.instance.inGame.Player.transform.position);
		Player player = MissionManager.instance.inGame.Player;
			
		if(distance < 150.0f)
			this.transform.Rotate(Vector3.up,m_rotate_angle);
		
		if (distance < 1.5f)
		{
			// Coins already being pulled in are skipped here; those finish through FinishAbsorb
			// instead.
			if (!IsBeingAbsorbed && this.gameObject.activeSelf)
			{
				if (player)
				{
					if (!player.IsDead)
					{
						ConsumeCoin(player,false);
					}
				}
				else
				{
					Debug.LogError("Couldn't find Player component from an object tagged with 'Player'");
				}
			}
		}
		else if(distance < 10.0f)
		{
			if (!player.IsDead && player.LevelModel.IsAbsorbing)
			{
				StartCoroutine(Absorb(player));
			}
		}			
	}
	
	/// <summary>
	/// Plays the coin effect, credits one pickup to the level model, then deactivates, which
	/// triggers OnDisable's reset.
	/// </summary>
	private void ConsumeCoin(Player player, bool isAbsorbed)
	{	
		player.Views.GetView<PlayerEffects>().SetCoinEiff(true);
		player.LevelModel.PickupCoin();
		this.gameObject.SetActive(false);
	}

}
