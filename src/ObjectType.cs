/// <summary>
/// Object categories are 0 to 2; Length is 3, the category count.
/// </summary>
public enum ObjectType
{
Platform = 0,
Scene = 1,
FunctionalUnit = 2,


Length = 3,
}
