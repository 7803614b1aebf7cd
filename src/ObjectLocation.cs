/// <summary>
/// Lanes are 0 to 2, left to right; Length is 3, the lane count.
/// </summary>
public enum ObjectLocation
{
	Left = 0,
	Center = 1,
	Right = 2,

	Length = 3,
}
