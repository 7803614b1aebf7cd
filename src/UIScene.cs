/*
 * Base of every NGUI panel. UIManager finds the panels in a scene and shows or hides them by
 * name; showing or hiding a panel turns its game object on or off. Subclasses override Awake,
 * Start and Update (calling the base) and look up their buttons with GetWidget, which finds the
 * named child (inactive ones included) and returns its UISceneWidget, adding one if it has none.
 */
using UnityEngine;

public class UIScene : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// 显示/隐藏界面
    /// </summary>
    public virtual void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public bool IsVisible()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// 获取子控件
    /// </summary>
    protected UISceneWidget GetWidget(string name)
    {
        GameObject go = Global.FindChild(transform, name);
        if (go == null)
        {
            return null;
        }
        UISceneWidget widget = go.GetComponent<UISceneWidget>();
        if (widget == null)
        {
            widget = go.AddComponent<UISceneWidget>();
        }
        return widget;
    }
}
