// Stand-in for NGUI's UISlider: a progress bar the player can set (its value, 0..1).
public class UISlider : UIProgressBar
{
}
