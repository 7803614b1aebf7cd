// Stand-in for NGUI's UIGrid: Reposition lines up the active children in one row, cellWidth pixels apart,
// in child order; inactive children take no place.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(x * cellWidth, 0f, child.localPosition.z);
			x++;
		}
	}
}
