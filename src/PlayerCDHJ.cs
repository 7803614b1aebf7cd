/// <summary>
/// Player ids. GOERGELEI is 101, the first player every account owns and UIManager's default actor.
/// </summary>
public static class PlayerCDHJ
{
	public const int GOERGELEI = 101;
}
