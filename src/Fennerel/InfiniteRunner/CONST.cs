/*
 * Groups scene and tag names as string constants, so callers share one spelling instead of
 * repeating literals.
 */
namespace Fennerel.InfiniteRunner
{
	public static class Scenes
	{
		public const string GAME = "Game";
	}

	/// <summary>
	/// These match Unity's built-in tag names; tag comparisons need the exact string.
	/// </summary>
	public static class Tags
	{
		public const string UNTAGGED = "Untagged";
		public const string RESPAWN = "Respawn";
		public const string FINISH = "Finish";
		public const string EDITOR_ONLY = "EditorOnly";
		public const string MAIN_CAMERA = "MainCamera";
		public const string PLAYER = "Player";
		public const string GAME_CONTROLLER = "GameController";
	}
}
