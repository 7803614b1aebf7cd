/*
 * Keeps a reference to the Sprite_Box child sprite, found in Start or again through FindSprite.
 */
using UnityEngine;

public class UIOpenBox : UIScene 
{
	
	public UISprite m_Sprite_Box;
	
	
	
	protected override void Start () 
	{
		base.Start();
		
		m_Sprite_Box = Global.FindChild<UISprite>(this.transform, "Sprite_Box");
		
	
	}
	public void FindSprite(){
		m_Sprite_Box = Global.FindChild<UISprite>(this.transform, "Sprite_Box");
	}

}
