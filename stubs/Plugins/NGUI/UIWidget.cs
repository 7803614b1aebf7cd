// Stand-in for NGUI's UIWidget: a rectangle of the UI, width × height pixels, with a tint colour whose alpha
// channel is the widget's alpha, and the pivot its content is laid out from. Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		Left,
		Center
	}

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
