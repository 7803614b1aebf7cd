/*
 * Implements the activities panel. Start turns on the camera tagged MCamera, runs the base scene
 * setup, then binds handlers to the two buttons it finds. Closing plays the normal click sound and
 * hides the panel through the UIManager singleton under the name UI_Activities, the same name
 * UIMode uses to show it.
 */
using UnityEngine;

public class UIActivities : UIScene
{
	protected UISceneWidget mButtonMaoxian;
	protected UISceneWidget mButtonClose;

	protected override void Start()
    {
        // Requires an object tagged MCamera that carries a Camera component; without one this line
        // throws before base.Start runs.
        GameObject.FindGameObjectWithTag("MCamera").GetComponent<Camera>().enabled = true;
        base.Start();

        // Each button is optional: if it is not found, the field stays null and gets no handler.
        mButtonMaoxian = GetWidget("Button_Maoxian");
        if (mButtonMaoxian != null)
        {
            mButtonMaoxian.OnMouseClick = ButtonMaoxianOnClick;
        }

        mButtonClose = GetWidget("Button_Close");
        if (mButtonClose != null)
        {
            mButtonClose.OnMouseClick = ButtonCloseOnClick;
        }
    }

    protected void ButtonMaoxianOnClick(UISceneWidget eventObj)
    {
	}

    protected void ButtonCloseOnClick(UISceneWidget eventObj)
    {
        print(1);
		AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
		MonoSingleton<UIManager>.Instance.SetVisible("UI_Activities", false);
    }
}
