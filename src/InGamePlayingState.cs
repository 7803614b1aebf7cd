/*
 * While the playing state is active, its handlers are subscribed to the level model's distance,
 * combo count, coin count and enemy-strike events. begin adds them and end removes the same four,
 * so the subscription lasts exactly as long as the state.
 */
using UnityEngine;
using Prime31.StateKit;

/// <summary>
/// 游戏进行
/// </summary>
public class InGamePlayingState : SKState<InGame> {

	public override void begin()
	{
		_context.Player.LevelModel.OnIntDistanceChange += OnIntDistanceChange;
		_context.Player.LevelModel.Combo.OnCountChange += OnComboCountChange;
		_context.Player.LevelModel.OnCoinCountChange += OnCoinCountChange;
		_context.Player.LevelModel.OnStrikeEnemy += OnStrikeEnemy;
	}

	/// <summary>
	/// Removing the handlers keeps them from firing outside this state and from stacking up when
	/// the state is entered again.
	/// </summary>
	public override void end() {
		_context.Player.LevelModel.OnIntDistanceChange -= OnIntDistanceChange;
		_context.Player.LevelModel.Combo.OnCountChange -= OnComboCountChange;
		_context.Player.LevelModel.OnCoinCountChange -= OnCoinCountChange;
		_context.Player.LevelModel.OnStrikeEnemy -= OnStrikeEnemy;
	}

	void OnIntDistanceChange(int oldDistance, int newDistance) {
	}

	void OnComboCountChange(int oldCount, int newCount) {
	}

	void OnCoinCountChange(int oldCount, int newCount) {
	}

	void OnStrikeEnemy(Vector3 position) {
	}


}
