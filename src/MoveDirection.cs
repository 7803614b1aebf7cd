/// <summary>
/// Directions are 1 to 4, plus UpAndDown at 5; Unknow is 0 and Size is 6.
/// </summary>
public enum MoveDirection
{
Unknow = 0,

Up = 1,
Down = 2,
Left = 3,
Right = 4,

UpAndDown = 5,

Size,
}
