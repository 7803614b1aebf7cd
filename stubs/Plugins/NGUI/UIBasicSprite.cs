// Stand-in for NGUI's UIBasicSprite: a widget showing an image, of which fillAmount (0..1) is shown.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	private float _fillAmount = 1f;

	public float fillAmount
	{
		get { return _fillAmount; }
		set { _fillAmount = Mathf.Clamp(value, 0f, 1f); }
	}
}
