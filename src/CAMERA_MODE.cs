/// <summary>
/// What the follow camera is doing (CameraFollowPlayer).
/// </summary>
public enum CAMERA_MODE
{
	NORMAL,
	TRANSITION,
	TOPPLATFORM,
	FLY_BY_ITEM,
	SPRINT,
	SHOT,
}
