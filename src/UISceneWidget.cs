/*
 * A clickable NGUI widget of a UIScene. NGUI's UICamera sends OnClick, OnPress and OnDrag to the
 * object under the touch; each is passed on to the delegate the panel assigned, if any.
 */
using UnityEngine;

public class UISceneWidget : MonoBehaviour
{
    public delegate void onMouseClick(UISceneWidget eventObj);
    public delegate void onMousePress(UISceneWidget eventObj, bool isPressed);
    public delegate void onMouseDrag(UISceneWidget eventObj, Vector2 delta);

    public onMouseClick OnMouseClick;
    public onMousePress OnMousePress;
    public onMouseDrag OnMouseDrag;

    void OnClick()
    {
        if (OnMouseClick != null)
        {
            OnMouseClick(this);
        }
    }

    void OnPress(bool isPressed)
    {
        if (OnMousePress != null)
        {
            OnMousePress(this, isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (OnMouseDrag != null)
        {
            OnMouseDrag(this, delta);
        }
    }
}
