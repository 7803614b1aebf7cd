// Stand-in for NGUI's UIProgressBar: holds a progress value, kept within 0..1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	private float _value = 1f;

	public float value
	{
		get { return _value; }
		set { _value = Mathf.Clamp(value, 0f, 1f); }
	}
}
