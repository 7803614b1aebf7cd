/*
 * COMBO_TYPE selects the caption sprite for a combo popup. SetComboNum builds a two-digit count
 * from sprite names, and DesIt hides UI_Combo two seconds later.
 */
using UnityEngine;
using System.Collections;

public enum COMBO_TYPE
{
	COMBO_DESTORY=0,
	COMBO_KICKMOUSE=1,
    COMBO_BOSS=2,

}
public class UICombo : UIScene
{
    UISprite m_type;
    UISprite m_Num1;
    UISprite m_Num2;
    protected override void Start()
    {
        base.Start();
		// The lookups run only while m_type is still unset.
		if (m_type==null) {
			m_type = Global.FindChild<UISprite> (transform, "type");
			m_Num1 = Global.FindChild<UISprite> (transform, "Num1");
			m_Num2 = Global.FindChild<UISprite> (transform, "Num2");
		}
    }
    public void SetComboNum(int num, COMBO_TYPE type)
    {
        switch (type)
        {
            case COMBO_TYPE.COMBO_DESTORY:
                m_type.spriteName = "chuihuizhangai";
                break;
            case COMBO_TYPE.COMBO_KICKMOUSE:
                m_type.spriteName = "Ui_Combo_Mouse";
                break;
			case COMBO_TYPE.COMBO_BOSS:
				// The boss type clears the caption, leaving only the digits.
				m_type.spriteName="";
				break;
            default:
                break;
        }
        // Counts under 10 get a leading 0 sprite, so 7 shows 0 and 7. Larger counts use the first
        // two characters of the decimal text, so 25 shows 2 and 5 and 123 shows 1 and 2.
        if (num < 10)
        {
            m_Num1.spriteName = "Ui_Icom_Combo_0";
            m_Num2.spriteName = "Ui_Icom_Combo_" + num.ToString();
        }
        else
        {
           
            m_Num1.spriteName = "Ui_Icom_Combo_" + num.ToString()[0];
            m_Num2.spriteName = "Ui_Icom_Combo_" + num.ToString()[1];
        }
        StartCoroutine("DesIt");
    }
    IEnumerator DesIt()
    {
        yield return new WaitForSeconds(2);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Combo", false);
    }
}
