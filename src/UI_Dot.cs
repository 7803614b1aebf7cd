/*
 * Drives a row of dot sprites under a UIGrid as a page indicator: SetDot sets how many dots show,
 * and Turn highlights one of them.
 */
using UnityEngine;

public class UI_Dot : MonoBehaviour {

    UISprite[] spr_dot;
    UIGrid grid;
    void Awake()
    {
        spr_dot = GetComponentsInChildren<UISprite>();
        grid = GetComponent<UIGrid>();
    }


    public void SetDot(int count)
	{
        for (int i = 0; i < spr_dot.Length; i++)
        {
            // i <= count shows count + 1 dots; count = 2 shows dots 0, 1 and 2, and Reposition
            // then lays out the active ones.
            if (i <= count)
            {
                spr_dot[i].gameObject.SetActive(true);
            }
            else
            {
                spr_dot[i].gameObject.SetActive(false);
            }
        }
        grid.Reposition();
	}

    public void Turn(int index)
    {
        for (int i = 0; i < spr_dot.Length; i++)
        {
            // The selected dot is white at 1.1 scale, and every other dot is grey at 0.9.
            if (i == index)
            {
                spr_dot[i].transform.localScale = Vector3.one * 1.1f;
                spr_dot[i].color = Color.white;
            }
            else
            {
                spr_dot[i].color = Color.gray;
                spr_dot[i].transform.localScale = Vector3.one * 0.9f;   
            }
        }
    }
}
