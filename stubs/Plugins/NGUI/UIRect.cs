// Stand-in for NGUI's UIRect: the base of the UI elements; alpha is the element's opacity (0..1).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}
