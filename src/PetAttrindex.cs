/// <summary>
/// Indices into ActorInfo.getAttr. Attr_attendance is the number of revives a player or horse gives.
/// </summary>
public static class PetAttrindex
{
	public const int Attr_attendance = 8;
}
