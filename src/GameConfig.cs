/*
 * Short names for the run's tuning numbers, which live in the ScriptableGameConfig asset:
 * DifficultySegments are the distances at which the run gets harder, and Player_SpeedShifts the
 * player's forward speed for each of those stretches.
 */
using System.Collections.Generic;

public static class GameConfig
{
    public static List<int> DifficultySegments
    {
        get { return Fennerel.ScriptableGameConfig.Instance.DifficultySegments; }
    }

    public static List<float> Player_SpeedShifts
    {
        get { return Fennerel.ScriptableGameConfig.Instance.Player.SpeedShifts; }
    }
}
