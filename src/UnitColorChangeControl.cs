/*
 * Pulses a material's colour between a minimum and a maximum RGB. All three channels move together
 * at speed per second. The direction turns down once every channel has reached its maximum and
 * back up once every channel is at its minimum. Each channel is clamped to its own range.
 */
using UnityEngine;

public class UnitColorChangeControl : MonoBehaviour
{
	float color_r;
	float color_g;
	float color_b;
	
	[SerializeField]
	private Material _mater;
	
	[SerializeField]
	private float speed = 10;
	private int colorAdd = 1;
	[SerializeField]
	private float min_color_r = 0.32f;
	[SerializeField]
	private float min_color_g = 0.45f;
	[SerializeField]
	private float min_color_b = 0.72f;
	
	[SerializeField]
	private float max_color_r = 0.78f;
	[SerializeField]
	private float max_color_g = 0.85f;
	[SerializeField]
	private float max_color_b = 1;
	
	void Start ()
	{
		color_r = min_color_r;
		color_g = min_color_g;
		color_b = min_color_b;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Because each channel clamps alone, the turn waits for the widest range: with the
		// defaults, blue (span 0.28) holds at 1 until red (span 0.46) reaches 0.78.
		if(color_r >= max_color_r && color_g >= max_color_g && color_b >= max_color_b)
		{
			colorAdd = -1;
		}
		if(color_r <= min_color_r && color_g <= min_color_g && color_b <= min_color_b)
		{
			colorAdd = 1;
		}
		
		color_r += speed * Time.deltaTime * colorAdd;
		color_g += speed * Time.deltaTime * colorAdd;
		color_b += speed * Time.deltaTime * colorAdd;
		if(color_r > max_color_r)
		{
			color_r = max_color_r;
		}
		if(color_g > max_color_g)
		{
			color_g  = max_color_g;
		}
		if(color_b > max_color_b)
		{
			color_b  = max_color_b;
		}
		
		if(color_r < min_color_r)
		{
			color_r = min_color_r;
		}
		if(color_g < min_color_g)
		{
			color_g = min_color_g;
		}
		if(color_b < min_color_b)
		{
			color_b = min_color_b;
		}
		
		_mater.color = new Color(color_r,color_g,color_b);
		
	}
}
