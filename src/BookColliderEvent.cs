/*
 * Sits on the choose book. setEnable turns every collider under it on or off (inactive ones
 * included), so the book's buttons take no touches while a dialog is open over it.
 */
using UnityEngine;

public class BookColliderEvent : MonoSingleton<BookColliderEvent>
{
	public void setEnable(bool enable)
	{
		foreach (Collider collider in GetComponentsInChildren<Collider>(true))
		{
			collider.enabled = enable;
		}
	}
}
