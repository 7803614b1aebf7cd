/// <summary>
/// Values 0 to 4, where 0 is unknown; there is no size entry.
/// </summary>
public enum TRADITION_TYPE
{
	TRAIDTION_UNKNOWN = 0,
	TRADITION_MASTER = 1,
	TRADITION_LEFT = 2,
	TRADITION_BOTTOM = 3,
	TRADITION_TOP = 4,
}
