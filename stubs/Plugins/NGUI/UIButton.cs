// Stand-in for NGUI's UIButton: a clickable widget. isEnabled says whether it takes touches: it is its collider's
// enabled flag (UICamera sends nothing to an object whose collider is off).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	private bool _isEnabled = true;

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
