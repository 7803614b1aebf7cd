// Stand-in for NGUI's UIButton: a clickable widget. isEnabled says whether it takes touches: it is its collider's
// enabled flag (UICamera sends nothing to an object whose collider is off). A click makes the calls of its onClick
// list, as the scene sets them.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	private bool _isEnabled = true;

	private void OnClick()
	{
		if (isEnabled)
			foreach (EventDelegate del in onClick.ToArray())
				del.Execute();
	}

	public bool isEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return c != null ? c.enabled : _isEnabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null)
				c.enabled = value;
			_isEnabled = value;
		}
	}
}
