/*
 * Shows and hides the player's visual effects in response to level-model events and to direct
 * calls from other player components. OnEnable hooks seven LevelModel events to handlers. These
 * handlers toggle effect objects, start timed coroutines that switch an effect off again, spawn a
 * strike effect at a world position, or run a looping colour tween on the avatar while invincible.
 * OnDisable removes the same seven handlers. The remaining public setters copy a bool onto one
 * effect object's active state.
 */
using System.Collections;
using Fennerel;
using Fennerel.InfiniteRunner;
using UnityEngine;

/// <summary>
/// 玩家：特效管理
/// </summary>
public class PlayerEffects : ElementViewComponent<Player>
{
	private const string StrikeEffectName = "EnemyStrikedEffect";

	[SerializeField] private GameObject _shieldEffect;
	[SerializeField] private GameObject _doubleCoinEffect;
    [SerializeField] private GameObject glod_coin_eiffect;
	[SerializeField] private GameObject relive_effect;
    [SerializeField]
    private GameObject _gemEiff;
    /// <summary>
    /// Gate for the coin pickup effect. It stays false until SetCoinEiff(true) is called, so coin
    /// pickups show nothing before then.
    /// </summary>
    private bool _coinEiff_f=false;
    /// <summary>
    /// Length of one leg of the blink tween, so a full there-and-back cycle takes twice this. The
    /// inspector limits it to 0.3 to 2 seconds.
    /// </summary>
    [RangeAttribute(0.3f,2.0f),SerializeField] private float _blinkAnimTime = 0.5f;
    [SerializeField] private GameObject speedUpEiff;
	[SerializeField] private GameObject horseEiffect;
	[SerializeField] private GameObject laneSlideEiff;
	[SerializeField] private GameObject wallEiffect;
	[SerializeField] private GameObject bigJumpEiff;
	[SerializeField] private GameObject flyEiff;
	[SerializeField] private Color _targetBlinkColor;

	private PlayerAvatar _playerAvatar;
	private GoTween _colorAnim;
	private GameObject _strikeEffect;

	private void Awake()
	{
		// Cached once because StartBlinking tweens this avatar's Color property.
		_playerAvatar = GetView<PlayerAvatar>();
	}

	private void OnEnable()
	{
        
		Context.LevelModel.OnSpecialProtectionChange += OnSpecialProtectionStateChange;
		Context.LevelModel.OnInvincibleChange += OnInvincibleStateChange;
		Context.LevelModel.OnStrikeEnemy += StartStrikeEffect;

		Context.LevelModel.OnCoinMultiperChange += OnCoinMultiperChange;
        Context.LevelModel.OnPickupCoin += OnPickupCoin;
        Context.LevelModel.OnPickupGem += OnGemCountChange;
        Context.LevelModel.OnRideHorse += OnRideHorse;
	}

	private void OnDisable()
	{
		// Must remove exactly the handlers added in OnEnable; a leftover subscription would keep
		// calling into a disabled component.
		Context.LevelModel.OnSpecialProtectionChange -= OnSpecialProtectionStateChange;
		Context.LevelModel.OnInvincibleChange -= OnInvincibleStateChange;
		Context.LevelModel.OnStrikeEnemy -= StartStrikeEffect;

		Context.LevelModel.OnCoinMultiperChange -= OnCoinMultiperChange;
        Context.LevelModel.OnPickupCoin -= OnPickupCoin;
        Context.LevelModel.OnPickupGem -= OnGemCountChange;
        Context.LevelModel.OnRideHorse -= OnRideHorse;
	}

	public void OnCoinMultiperChange(bool isCoinMultiper)
	{
		_doubleCoinEffect.SetActive(isCoinMultiper);
	}

	public void OnCoinMagnetChange(bool isCoinMagnet)
	{

	}

	public void setSpeedEiffVisible(bool value)
	{
		speedUpEiff.SetActive(value);
	}

	public void OnRideHorse()
	{
		StartCoroutine(stopHorseEiff());
	}

	/// <summary>
	/// Keeps the horse effect visible for four seconds per call. A second call within that window
	/// starts another coroutine, and the earlier one still hides the effect when its own four
	/// seconds end.
	/// </summary>
	IEnumerator stopHorseEiff()
	{
		horseEiffect.SetActive(true);
		yield return new WaitForSeconds(4);
		horseEiffect.SetActive(false);
	}

	public void OnSpecialProtectionStateChange(bool isWithSpecialProtection)
	{
		_shieldEffect.SetActive(isWithSpecialProtection);
	}

    private void OnPickupCoin() {
        // The activeSelf check stops a pickup from starting another hide coroutine while the
        // effect from an earlier pickup is still showing.
        if (!glod_coin_eiffect.activeSelf && _coinEiff_f) {
            glod_coin_eiffect.SetActive(true);
            StartCoroutine("stopCoinEiff");
        }
    }
    private void OnGemCountChange() {
        if (!_gemEiff.activeSelf) {
            _gemEiff.SetActive(true);
            StartCoroutine("stopGemEiff");
        }
    }

	public void LaneSlideEiff(bool value)
	{
		laneSlideEiff.SetActive(value);
	}

    IEnumerator stopGemEiff() {
        if (_gemEiff.activeSelf) {
            // Waits fifteen times the current frame time, e.g. about 0.25 s at 60 fps (15 ×
            // 0.0167). The flash therefore lasts roughly fifteen frames at the frame rate when it
            // started.
            yield return new WaitForSeconds(Time.deltaTime * 15);
            _gemEiff.SetActive(false);
        }
    }

    IEnumerator stopCoinEiff() {
        if (glod_coin_eiffect.activeSelf) {
            yield return new WaitForSeconds(Time.deltaTime*15);
            glod_coin_eiffect.SetActive(false);
        }
    }

	public void OnInvincibleStateChange(bool isInvincible)
	{
		if (isInvincible)
		{
			StartBlinking();
		}
		else
		{
			StopBlinking();
		}
	}

	public void StartBlinking()
	{
#pragma warning disable 618
		StopBlinking();
		// Iterations -1 with PingPong loops the colour between its current value and
		// _targetBlinkColor until StopBlinking removes the tween. Stopping first keeps tweens from
		// stacking on repeated calls.
		_colorAnim = Go.to(_playerAvatar, _blinkAnimTime, new GoTweenConfig().colorProp("Color", _targetBlinkColor).setIterations(-1, GoLoopType.PingPong));
#pragma warning restore 618
	}

	private void StopBlinking()
	{
		if (_colorAnim != null)
		{
#pragma warning disable 618
			Go.removeTween(_colorAnim);
#pragma warning restore 618
		}
	}
	private void StartStrikeEffect(Vector3 strikePosition)
	{
        // Each strike gets its own effect object; _strikeEffect only refers to the most recent
        // one.
        _strikeEffect = EffectManager.Instance.CreateObject(StrikeEffectName);
		_strikeEffect.transform.position = strikePosition;
		_strikeEffect.name = StrikeEffectName;
	}

	public void setReliveEffect(bool visible)
	{
		relive_effect.SetActive(visible);
	}

	public void setWallEiffVisible(bool value)
	{
		wallEiffect.SetActive(value);
	}

	public void setBigJumpEiffVisible(bool value)
	{
		bigJumpEiff.SetActive(value);
	}

	public void setFlyEiffVisible(bool value)
	{
		flyEiff.SetActive(value);
	}

    public void SetCoinEiff(bool value) {
        _coinEiff_f = value;
    }
}
