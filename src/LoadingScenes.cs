/*
 * Loading-screen panel that shows one random tip from a text resource. Its enter button and prompt
 * label stay hidden until LoadingIt reveals them. Clicking enter switches to in-game music, plays
 * the start animation if one exists and calls LoadingIt.EnterGame.
 */
using UnityEngine;

public class LoadingScenes : UIScene
{
    [HideInInspector]
    public UISceneWidget m_Button_Enter;
    public UILabel Label_PointAnyWhere;
    public UILabel Label_Info;

    protected override void Start()
    {
        base.Start();
        m_Button_Enter = GetWidget("Button_Enter");
        Label_PointAnyWhere = Global.FindChild<UILabel>(transform, "Label_PointAnyWhere");

        Label_Info = Global.FindChild<UILabel>(transform, "Label_Info");
        Label_Info.text = LoadText();
        // The prompt label is hidden only inside this branch, so it stays visible whenever the
        // button widget is not found.
        if (m_Button_Enter != null)
        {
            m_Button_Enter.OnMouseClick = ButtonEnterOnClick;
            m_Button_Enter.gameObject.SetActive(false);
            Label_PointAnyWhere.gameObject.SetActive(false);
        }
    }

    void ButtonEnterOnClick(UISceneWidget eventObj)
    {
        AudioManager.instance.CloseMusic(AudioManager.instance.getLastMusicState());

        AudioManager.instance.PlayBGMIngame();

        StartAnimControl startAnimControl = FindObjectOfType<StartAnimControl>();
        if (startAnimControl != null)
        {
            startAnimControl.StartAnim();
        }
        LoadingIt load = FindObjectOfType<LoadingIt>();
        if (load != null)
        {
            load.EnterGame();
        }
    }

    private string LoadText() {
       var loadText = Resources.Load("LoadingText");
       var allText = loadText.ToString();
        // Tips in the resource are separated by '*'. The integer Random.Range excludes its upper
        // bound, so the index runs from 0 to Length-1.
        var array = allText.Split('*');
       var index = Random.Range(0, array.Length);
       return array[index].Trim();
    }

}
