/// <summary>
/// Difficulty levels Easy, Normal and Hard are 0 to 2; Length is 3.
/// </summary>
public enum LevelDifficulty
{
Easy = 0,
Normal = 1,
Hard = 2,

Length = 3,
}
