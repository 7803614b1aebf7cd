/*
 * A gem rotates within 50 units, is consumed on contact within 1.5 units, and is pulled in by the
 * base absorb flow within 10 units while the player is absorbing. Distances are compared squared
 * to skip a square root. ConsumeGem is virtual so subclasses can add extra credit, and OnDisable
 * restores the pose captured in Awake.
 */
using UnityEngine;
using System.Collections;

public class Gem : Absorbable
{
	protected PlayerLevelModel _playerLevelModel;
	protected LevelComponent _levelComponent;
	protected Transform _transform;
	protected Vector3 _startLocalPosition;
	protected Vector3 _startLocalScale;

	protected static readonly float AbsorbDuration = 0.3f;

	/// <summary>
	/// Caches the player's level model on the first notification only; later notifications keep the
	/// first value.
	/// </summary>
	public void OnInstantiate(InfiniteLevel infiniteLevel)
	{
		if (_playerLevelModel == null)
		{
			_playerLevelModel = infiniteLevel.Player.LevelModel;
		}
	}

	public override IEnumerator AbsorbCoroutine(Player player)
	{
		float startTime = Time.time;
		while (Time.time < startTime + AbsorbDuration)
		{
			float factor = player.MoveModel.CurrentForwardSpeed / GameConfig.Player_SpeedShifts[0] * 0.75f;
			// At double the first speed shift the factor is 1.5, so the target sits 3.3 units
			// ahead with the gem's sideways offset mirrored at 1.5 times its size.
			Vector3 deltaPosition = 3.3f * player.transform.forward + -factor * Vector3.Dot(_transform.position - player.transform.position, player.transform.right) * player.transform.right;
			_transform.position = Vector3.Lerp(_transform.position, player.transform.position + deltaPosition, Time.deltaTime * 8);
			_transform.localScale = Vector3.Lerp(_transform.localScale, Vector3.zero, Time.deltaTime * 3);
			yield return new WaitForEndOfFrame();
		}
	}

	protected override void FinishAbsorb(Player player)
	{
		ConsumeGem(player, true);
	}

	protected void Awake()
	{
		_transform = this.transform;
		_levelComponent = GetComponent<LevelComponent>();
		if (_levelComponent)
		{
			_levelComponent.OnInstantiate += OnInstantiate;
		}
		_startLocalPosition = _transform.localPosition;
		_startLocalScale = _transform.localScale;
	}

	protected void Destroy()
	{
		if (_levelComponent)
		{
			_levelComponent.OnInstantiate -= OnInstantiate;
		}
	}

	protected void Update()
	{
		Vector3 deltaDistance = transform.position - MissionManager.instance.inGame.Player.transform.position;

		// Thresholds below are squared to match, e.g. 1.5f * 1.5f = 2.25.
		float distance = deltaDistance.sqrMagnitude;
		Player player = MissionManager.instance.inGame.Player;

		if (distance < 50f * 50f)
		{
			this.transform.Rotate(Vector3.up, 3.0f);
		}

		if(distance < 1.5f * 1.5f)
		{
			if (!IsBeingAbsorbed && this.gameObject.activeSelf)
			{
				if (player)
				{
					if (!player.IsDead)
					{
						ConsumeGem(player,false);
					}
				}
				else
				{
					Debug.LogError("Couldn't find Player component from an object tagged with 'Player'");
				}
			}
		}
		else if(distance < 10f * 10f)
		{
			if (!player.IsDead && player.LevelModel.IsAbsorbing)
			{
				StartCoroutine(Absorb(player));
			}
		}
	}

	private void OnDisable()
	{
		_transform.localPosition = _startLocalPosition;
		_transform.localScale = _startLocalScale;
	}

	/// <summary>
	/// Base credit is one gem plus deactivation; overrides call base to keep both.
	/// </summary>
	protected virtual void ConsumeGem(Player player, bool isAbsorbed)
	{
		player.LevelModel.PickupGem();
		this.gameObject.SetActive(false);
	}
}
