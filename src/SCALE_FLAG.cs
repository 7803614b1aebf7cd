/// <summary>
/// Scale flag with normal 0 and bigger 1; with no access modifier, the enum is internal.
/// </summary>
enum SCALE_FLAG
{
SCALE_NORAML = 0,
SCALE_BIGER = 1
}
