/// <summary>
/// Indices into Account.getAttr. BounsCoin is the coin bonus rate, index 2.
/// </summary>
public static class AttName
{
	public const int BounsCoin = 2;
}
