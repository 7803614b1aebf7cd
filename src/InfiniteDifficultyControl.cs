using UnityEngine;

/// <summary>
/// A script to control the difficulty according to the currently traveled distance.
/// </summary>
public class InfiniteDifficultyControl
{
    LevelDifficulty _currentDifficulty;
    LevelDifficulty _nextDifficulty;
    float _nextDistanceToUpdateDifficulty;

    /// <summary>
    /// Constructor call the reset to set the difficulty to easy at initialization.
    /// </summary>
    public InfiniteDifficultyControl()
    {
        Reset();
    }

    /// <summary>
    /// Resets the difficulty to easy at re-initialization.
    /// </summary>
    public void Reset()
    {
        _nextDifficulty = LevelDifficulty.Easy; // Set it to easy
        UpdateDifficulty();
    }
	
    /// <summary>
    /// Gets the current difficulty for spawning next platform.
    /// </summary>
    /// <param name="distance">The distance travelled.</param>
    public LevelDifficulty GetCurrentDifficulty(float distance)
    {
        if (distance > _nextDistanceToUpdateDifficulty)
        {
            UpdateDifficulty();
        }
        return _currentDifficulty;
    }
	
    /// <summary>
    /// Updates the current level difficulty.
    /// </summary>
    private void UpdateDifficulty()
    {
        _currentDifficulty = _nextDifficulty;
        if ((int)_nextDifficulty < ((int)LevelDifficulty.Hard) && 
            (int)_nextDifficulty >= ((int)LevelDifficulty.Easy))
        {
            _nextDifficulty = (LevelDifficulty)((int)_nextDifficulty + 1); // Increment the next difficulty
            _nextDistanceToUpdateDifficulty = GameConfig.DifficultySegments[(int)_nextDifficulty - 1];
        }
        else
        {
            _nextDistanceToUpdateDifficulty = float.PositiveInfinity;
        }
    }
}
