/// <summary>
/// Indices 0 to 4 for role, pet, horse, patch and gems; IDX__SIZE is 5.
/// </summary>
public enum GiftBagTimeIndex
{
	IDX_ROLE = 0,
	IDX_PET = 1,
	IDX_HORSE = 2,
	IDX_PATCH = 3,
	IDX_GEMS = 4,
	IDX__SIZE = 5,
}
