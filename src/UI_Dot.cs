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
        int num = spr_dot.Length;
        for (int i = 0; i < num; i++)
        {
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
        int num = spr_dot.Length;
        for (int j_Para = 0; j_Para < num; j_Para++)
        {
            if (j_Para == index)
            {
                spr_dot[j_Para].transform.localScale = Vector3.one * 1.1f;
                spr_dot[j_Para].color = Color.white;
            }
            else
            {
                spr_dot[j_Para].color = Color.gray;
                spr_dot[j_Para].transform.localScale = Vector3.one * 0.9f;   
            }
        }
    }
}
