/// <summary>
/// Directions for UI_Guide.ArrowGuide(int): 0 points left, 2 right, 3 down.
/// </summary>
public static class ArrowGuide
{
	public const int ArrowRight = 2;
}
