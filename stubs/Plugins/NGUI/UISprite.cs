// Stand-in for NGUI's UISprite: a sprite widget that shows the atlas sprite named spriteName (not drawn here).
public class UISprite : UIBasicSprite
{
	public string spriteName;
}
