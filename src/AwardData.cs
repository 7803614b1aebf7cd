/// <summary>
/// One prize of the lottery table: item id, probability out of 10000 and the count range.
/// </summary>
public struct AwardData
{
	public int id;
	public int proba;
	public int countMin;
	public int countMax;
}
