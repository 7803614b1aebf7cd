/// <summary>
/// Three environment kinds, 0 to 2; Length holds their count, 3.
/// </summary>
public enum EnvironmentType
{
	Welkin = 0,
	Clay = 1,
	Landscape = 2,

	Length = 3,
}
