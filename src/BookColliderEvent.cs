/*
 * Sits on the choose book. setEnable turns every collider under it on or off (inactive ones
 * included), so the book's buttons take no touches while a dialog is open over it. The book's
 * three tabs (BookEventManager's Juese, Chongwu and Zuoqi) turn the book to the players, the pets
 * or the horses.
 */
using UnityEngine;

public class BookColliderEvent : MonoSingleton<BookColliderEvent>
{
	void Start()
	{
		BookEventManager book = FindObjectOfType<BookEventManager>();
		if (book == null)
		{
			return;
		}
		Tab(book.Juese, ACTOR_TYPE.ACTOR_PLAYER);
		Tab(book.Chongwu, ACTOR_TYPE.ACTOR_PET);
		Tab(book.Zuoqi, ACTOR_TYPE.ACTOR_HORSE);
	}

	void Tab(GameObject tab, ACTOR_TYPE type)
	{
		UISceneWidget widget = tab.GetComponent<UISceneWidget>();
		if (widget == null)
		{
			widget = tab.AddComponent<UISceneWidget>();
		}
		widget.OnMouseClick = delegate
		{
			AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.CHANGE_PAGE);
			MonoSingleton<BookEventManager>.Instance.ChangeType(type);
		};
	}

	public void setEnable(bool enable)
	{
		foreach (Collider collider in GetComponentsInChildren<Collider>(true))
		{
			collider.enabled = enable;
		}
	}
}
