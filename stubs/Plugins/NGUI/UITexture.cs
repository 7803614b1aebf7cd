// Stand-in for NGUI's UITexture: a widget showing a whole texture (not drawn here).
public class UITexture : UIBasicSprite
{
}
