/*
 * Holds one run's counters and score, plus five timed power-up skills, and announces changes
 * through public actions. Coin count, whole-number distance and combo count each raise a change
 * action that the constructor wires to a private scorer, so those three feed Score as a side
 * effect of their setters. Pickup methods bump counters, report totals to the current mission and
 * trigger sounds. Several counts are stored raw and doubled on read in MissionManager.doubleMode,
 * and score() and coinCount() apply account attribute bonuses at read time. Reset returns the
 * model to a fresh-run state.
 */
using UnityEngine;

public class PlayerLevelModel
{
    /// <summary>
    /// Each skill-change action receives true when its skill starts and false when it stops, as
    /// wired in the constructor.
    /// </summary>
    public System.Action<bool> OnCoinMultiperChange = delegate { };
    public System.Action<bool> OnCoinMagnetChange = delegate { };
    public System.Action<bool> OnWeaponChange = delegate { };
    public System.Action<bool> OnSpecialProtectionChange = delegate { };
    public System.Action<bool> OnInvincibleChange = delegate { };
    /// <summary>
    /// The count and distance actions pass the old value and then the new one; the constructor adds
    /// scorers to these two.
    /// </summary>
    public System.Action<int, int> OnCoinCountChange = delegate { };
    public System.Action<int, int> OnIntDistanceChange = delegate { };
    public System.Action<int, int> OnScoreChagne = delegate { };
    public System.Action OnPickupCoin = delegate { };
    public System.Action OnPickupGem = delegate { };
    public System.Action OnPickupRechargeableCard = delegate { };
    public System.Action OnPickupChest = delegate { };
    public System.Action<Vector3> OnStrikeEnemy = delegate { };
    public System.Action OnPickupCombo = delegate { };
    public System.Action OnGetNearMiss = delegate { };
    public System.Action OnSpeedUp = delegate { };
    public System.Action OnRideHorse = delegate { };
    public System.Action OnPickMapItem = delegate { };

    private int rechargeableCardCount = 0;        //可补充的充能卡的数量
    private float _distance;
    private int _integerDistance;
    private int _score;
    private int _coinCount;
    private int _mushroomCount;
    private int _ghostCount;
    private int _gemCount;
    private int _redGemCount;
    private int _blueGemCount;
    private int _greenGemCount;
    /// <summary>
    /// Coin total reported to the mission; unlike _coinCount, it already includes the doubleMode
    /// factor when each coin is added.
    /// </summary>
    private int _pickupCoin;

    public PlayerLevelModel()
    {
        // Combo must be created before the subscription below and before Reset, which calls
        // Combo.Reset.
        Combo = new ComboCounter(5f);

        SpecialProtection = new TimedSkill();
        SpecialProtection.OnStart = () => OnSpecialProtectionChange(true);
        SpecialProtection.OnStop = () => OnSpecialProtectionChange(false);

        CoinMagnetSkill = new TimedSkill();
        CoinMagnetSkill.OnStart = () => OnCoinMagnetChange(true);
        CoinMagnetSkill.OnStop = () => OnCoinMagnetChange(false);

        CoinMultiplierSkill = new TimedSkill();
        CoinMultiplierSkill.OnStart = () => OnCoinMultiperChange(true);
        // Stopping the multiplier also recomputes CurrentCoinMultiplier, so coins picked up
        // afterwards count once again.
        CoinMultiplierSkill.OnStop = () => { OnCoinMultiperChange(false); UpdateCurrentCoinMultiplier(); };

        InvincibleSkill = new TimedSkill();
        InvincibleSkill.OnStart = () => OnInvincibleChange(true);
        InvincibleSkill.OnStop = () => OnInvincibleChange(false);

        WeaponSkill = new TimedSkill();
        WeaponSkill.OnStart = () => OnWeaponChange(true);
        WeaponSkill.OnStop = () => OnWeaponChange(false);

        // These three subscriptions are the only route by which coins, distance and combo add to
        // Score.
        OnCoinCountChange += PlusCoinScore;
        OnIntDistanceChange += PlusDistanceScore;
        Combo.OnCountChange += PlusComboScore;

        // Reset runs last because it touches Combo and every skill created above, and it gives
        // CurrentCoinMultiplier its first value.
        Reset();
    }

    #region Skill Function

    public TimedSkill CoinMagnetSkill { get; private set; }
    public TimedSkill CoinMultiplierSkill { get; private set; }
    public TimedSkill SpecialProtection { get; private set; }
    public TimedSkill InvincibleSkill { get; private set; }
    public TimedSkill WeaponSkill { get; private set; }

    /// <summary>
    /// with weapon
    /// </summary>
    public bool IsWithWeapon
    {
        get { return WeaponSkill.IsActive; }
    }
    /// <summary>
    /// double coin
    /// </summary>
    public bool IsDoubleCoin
    {
        get { return CoinMultiplierSkill.IsActive; }
    }
    /// <summary>
    /// coin magnet
    /// </summary>
    public bool IsAbsorbing
    {
        get { return CoinMagnetSkill.IsActive; }
    }
    /// <summary>
    /// special protection
    /// </summary>
    public bool IsWithSpecialProtection
    {
        get { return SpecialProtection.IsActive; }
    }
    /// <summary>
    /// Invincible
    /// </summary>
    public bool IsInvincible
    {
        get { return InvincibleSkill.IsActive; }
    }

    #endregion

    #region Score Function

    /// <summary>
    /// Gets or sets the distance.
    /// </summary>
    /// <value>The distance.</value>
    public float Distance
    {
        get { return _distance; }
        set
        {
            _distance = value;
            // The cast truncates toward zero, so a Distance of 12.7 gives an IntDistance of 12;
            // the integer setter raises OnIntDistanceChange only when the whole-number part moves.
            IntDistance = (int)value;
        }
    }

    /// <summary>
    /// Gets the distance.
    /// </summary>
    /// <value>The distance.</value>
    public int IntDistance
    {
        get { return _integerDistance; }
        private set
        {
            if (value != _integerDistance)
            {
                var oldDistance = _integerDistance;
                _integerDistance = value;
                // Feeds PlusDistanceScore, which adds 5 per whole unit of the difference.
                OnIntDistanceChange(oldDistance, value);
            }
        }
    }

    /// <summary>
    /// Gets the score.
    /// </summary>
    /// <value>The score.</value>
    private int Score
    {
        get
        {
            return _score;
        }

        set
        {
            if (value != _score)
            {
                var oldScore = _score;
                _score = value;
                // Score is private; outside code sees it only through this action and through
                // score().
                OnScoreChagne(oldScore,_score);
            }
        }
    }

    /// <summary>
    /// After construction this holds 1 or 2, as set by CalculateCoinMultiplier.
    /// </summary>
    public int CurrentCoinMultiplier { get; private set; }

    private int CoinCount
    {
        get { return _coinCount; }
        set
        {
            if (_coinCount != value)
            {
                var oldCount = _coinCount;
                _coinCount = value;
                // PlusCoinScore hears this and adds 10 score per coin gained: an old count of 40
                // and a new count of 42 add 20.
                OnCoinCountChange(oldCount, value);
            }
        }
    }

    /// <summary>
    /// 充能卡的数量
    /// </summary>
    public int RechargeableCard
    {
        get { return rechargeableCardCount; }
    }

    /// <summary>
    /// 拾起充能卡
    /// </summary>
    /// <param name="value"></param>
    public void PickupRechargeableCard(int value)
    {
        rechargeableCardCount += value;
        OnPickupRechargeableCard();
    }

    public int GemCount
    {
        // The stored counts stay raw and doubling happens only on read, so toggling doubleMode
        // changes what these getters return for gems already collected.
        get { return MissionManager.doubleMode ? _gemCount * 2 : _gemCount; }
    }

    public int RedGemCount
    {
        get { return MissionManager.doubleMode ? _redGemCount * 2 : _redGemCount; }
    }
    public int BlueGemCount
    {
        get { return MissionManager.doubleMode ? _blueGemCount * 2 : _blueGemCount; }
    }
    public int GreenGemCount
    {
        get { return MissionManager.doubleMode ? _greenGemCount * 2 : _greenGemCount; }
    }
    /// <summary>
    /// 计算最终得分
    /// </summary>
    /// <returns></returns>
    public int score()
    {
        float atkAdd = Account.instance.getAttr(1);
        // Example: a Score of 1000 with getAttr(1) returning 0.25 gives 1250, doubled to 2500 in
        // doubleMode; the cast truncates before the doubling.
        return MissionManager.doubleMode ? (int)(Score * (1 + atkAdd)) * 2 : (int)(Score * (1 + atkAdd));
    }

    public int coinCount()
    {
        float coinAdd = Account.instance.getAttr(2);
        // Same shape as score(), applied to the raw coin count with getAttr(2).
        return MissionManager.doubleMode ? (int)(CoinCount * (1 + coinAdd)) * 2 : (int)(CoinCount * (1 + coinAdd));
    }

    public int StrikeEnemyCount { get; private set; }

    public int NearMissCount { get; private set; }

    public ComboCounter Combo { get; private set; }

    #endregion

    public void StopAllSkills()
    {
        CoinMagnetSkill.Stop();
        CoinMultiplierSkill.Stop();
        SpecialProtection.Stop();
        WeaponSkill.Stop();
        InvincibleSkill.Stop();
    }

    public void PauseSkills()
    {
        CoinMagnetSkill.Pause();
        CoinMultiplierSkill.Pause();
        SpecialProtection.Pause();
        WeaponSkill.Pause();
        InvincibleSkill.Pause();
    }

    public void UnpauseSkills()
    {
        CoinMagnetSkill.Unpause();
        CoinMultiplierSkill.Unpause();
        SpecialProtection.Unpause();
        WeaponSkill.Unpause();
        InvincibleSkill.Unpause();
    }

    public void Reset()
    {
        // Distance = 0 and CoinCount = 0 may raise their change actions with a new value of 0; the
        // scorers ignore a new value of 0, so nothing is subtracted, and Score is cleared further
        // down anyway.
        Distance = 0;
        _mushroomCount = 0;
        _gemCount = 0;
        _redGemCount = 0;
        _greenGemCount = 0;
        _blueGemCount = 0;
        _ghostCount = 0;
        CoinCount = 0;
        _pickupCoin = 0;
        StrikeEnemyCount = 0;
        NearMissCount = 0;
        Score = 0;
        // Zeroed directly on the field, so OnPickupRechargeableCard is not raised here.
        rechargeableCardCount = 0;

        // Combo gets the same 5 argument it was constructed with.
        Combo.Reset(5f);

        StopAllSkills();
        // Recomputed after StopAllSkills so the multiplier matches the multiplier skill's state
        // after stopping.
        UpdateCurrentCoinMultiplier();
    }

    public void PlusBossDefeatedScore()
    {
        Score += 5000;
    }
    #region PickUpFunction
    public void PickupCombo()
    {
        Combo.Plus(1);
        OnPickupCombo();
    }

    public void PickupGem()
    {
        _gemCount++;
        // A gem adds a flat 50 coins, not scaled by CurrentCoinMultiplier, and so 500 score
        // through PlusCoinScore.
        CoinCount += 50;  //钻石UI飞向钱币UI
        MonoSingleton<UIManager>.Instance.SetVisible("UI_EatFiftyCoin", false);
        // Hiding before showing means the element goes through a hide-then-show on each gem, even
        // if it was already visible.
        MonoSingleton<UIManager>.Instance.SetVisible("UI_EatFiftyCoin",true);
        OnPickupGem();
    }

    public void PickupRedGem()
    {
        // The mission receives the RedGemCount getter, so in doubleMode it sees twice the stored
        // count; the green and blue methods follow the same pattern.
        _redGemCount++;
        //通过该钻石吃的总数
        MissionManager.instance.getCurrentMissionInfo().setCurrentValue(MissionControlType.MISSION_CONTROL_RED, RedGemCount);
        //"吃到钻石"
        AudioManager.instance.OnGetDiamond();
    }

    public void PickupGreenGem()
    {
        _greenGemCount++;
        //通过该钻石吃的总数
        MissionManager.instance.getCurrentMissionInfo().setCurrentValue(MissionControlType.MISSION_CONTROL_GREEN, GreenGemCount);
        //"吃到钻石"
        AudioManager.instance.OnGetDiamond();
    }
    public void PickupBlueGem()
    {
        _blueGemCount++;
        //通过该钻石吃的总数
        MissionManager.instance.getCurrentMissionInfo().setCurrentValue(MissionControlType.MISSION_CONTROL_BLUE, BlueGemCount);
        //"吃到钻石"
        AudioManager.instance.OnGetDiamond();
    }

    public void PickupCoin()
    {
        // Each coin adds CurrentCoinMultiplier to CoinCount, which is 2 while the multiplier skill
        // is active, giving 20 score through PlusCoinScore.
        CoinCount += 1 * CurrentCoinMultiplier;
        // The mission total is scaled here at pickup time rather than on read: in doubleMode, with
        // the multiplier active, one coin adds 4.
        _pickupCoin += MissionManager.doubleMode ? 2 * CurrentCoinMultiplier : CurrentCoinMultiplier;
        MissionManager.instance.getCurrentMissionInfo().setCurrentValue(MissionControlType.MISSION_CONTROL_GOLD, _pickupCoin);
        //"吃到金币"
        AudioManager.instance.OnGetCoin();
        OnPickupCoin();
    }

    public void StrikeEnemy(Vector3 strikePosition)
    {
        StrikeEnemyCount++;
        // Each Combo.Plus(1) here and below scores 80 through PlusComboScore when Combo reports a
        // one-step rise.
        Combo.Plus(1);
        OnStrikeEnemy(strikePosition);
    }

    public void PlusNearMiss()
    {
        NearMissCount++;
        Combo.Plus(1);
        OnGetNearMiss();
    }

    public void PlusSerialHit()
    {
        Combo.Plus(1);
    }
    #endregion

    #region Skill Routines

    public void StartWeaponMode()
    {
        // Weapon mode has a fixed 10-second duration with no account bonus.
        WeaponSkill.Start(10f);
    }

    public void StartInvincible(float seconds)
    {
        // The duration is stretched by getAttr(7): 5 seconds with a value of 0.2 gives 6 seconds.
        // The other Start methods use attributes 3, 5 and 4 the same way.
        InvincibleSkill.Start(seconds * (Account.instance.getAttr(7) + 1));
    }

    public void StartAbsorbingWithCoinMagnet(float seconds)
    {
        CoinMagnetSkill.Start(seconds * (Account.instance.getAttr(3) + 1));
    }

    public void StartCoinMultiplier(float seconds)
    {
        CoinMultiplierSkill.Start((seconds * (1 + Account.instance.getAttr(5))));
        // Must follow Start so that CalculateCoinMultiplier reads the skill's state after it has
        // started.
        UpdateCurrentCoinMultiplier();
    }

    public void StartSpecialProtection(float seconds)
    {
        SpecialProtection.Start(seconds * (1 + Account.instance.getAttr(4)));
    }

    public void StopSpecialProtection()
    {
        SpecialProtection.Stop();
    }

    #endregion

    public void UpdateCurrentCoinMultiplier()
    {
        CurrentCoinMultiplier = CalculateCoinMultiplier();
    }

    private int CalculateCoinMultiplier()
    {
        return CoinMultiplierSkill.IsActive ? 2 : 1;
    }

    private void PlusCoinScore(int oldCount, int newCount)
    {
        if (newCount > 0)
        {
            // Multiplying by the difference means a change of several coins at once, like a gem's
            // 50, scores in one step.
            Score += 10 * (newCount - oldCount);
        }
    }

    private void PlusDistanceScore(int oldDistance, int newDistance)
    {
        if (newDistance > 0)
        {
            // When finish marks exist, distance stops scoring once their Win component reports
            // runTimeOver; without them, distance always scores 5 per unit.
            if (MissionManager.instance.instanceTheFinishMarks != null)
            {
                if (!MissionManager.instance.instanceTheFinishMarks.GetComponent<Win>().runTimeOver)
                {
                    Score += 5 * (newDistance - oldDistance);
                }
            }
            else
            {
                Score += 5 * (newDistance - oldDistance);
            }
        }
    }

    private void PlusComboScore(int oldCombo,int newCombo)
    {
        if (newCombo > 0)
        {
            Score += 80 * (newCombo - oldCombo);
        }
    }

    public void ComboGhostScore(int comboCount)
    {
        // Adds 10 per counted item directly to Score, without touching Combo.
        Score += 10 * (comboCount);
    }

    public void setGhostCount(Vector3 position)
    {
        // Each call adds a flat 50 score; the mission gets the raw _ghostCount, while
        // getGhostCount doubles it in doubleMode.
        _ghostCount++;
        Score += 50;
        AudioManager.instance.PlayerStrikeSound(position);
        //（累计）摔鬼
        MissionManager.instance.getCurrentMissionInfo().setCurrentValue(MissionControlType.MISSION_CONTROL_KICKMOUSE, _ghostCount);
    }

    public int getGhostCount()
    {
        //双倍金币
        return MissionManager.doubleMode ? _ghostCount * 2 : _ghostCount;
    }

    public void SetMushroomCount()
    {
        _mushroomCount++;
        // Each call adds a flat 1000 score; as with ghosts, the mission sees the raw count while
        // GetMushroomCount doubles it in doubleMode.
        Score += 1000;
        //"打开宝箱计数"
        MissionManager.instance.getCurrentMissionInfo().setCurrentValue(MissionControlType.MISSION_CONTROL_BOX, _mushroomCount);
        //"吃到宝箱"
        AudioManager.instance.OnGetBox();
        OnPickupChest();
    }

    public int GetMushroomCount()
    {
        return MissionManager.doubleMode ? _mushroomCount * 2 : _mushroomCount;
    }
}
