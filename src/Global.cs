/*
 * Helpers shared by the UI and the level code. FindChild searches a transform's descendants by
 * name, depth first and inactive ones included, and returns the first match (or a component on it).
 * HideOrAppear moves a transform far off screen to hide it, or back to its parent's origin to show
 * it, so that it keeps running while hidden. GetCountTime counts a seconds counter down and
 * formats what is left as hours:minutes:seconds.
 */
using UnityEngine;

public static class Global
{
    /// <summary>
    /// 隐藏位置（屏幕外）
    /// </summary>
    public static Vector3 HidePos
    {
        get { return new Vector3(10000f, 10000f, 0f); }
    }

    /// <summary>
    /// 查找子物体上的组件
    /// </summary>
    public static T FindChild<T>(Transform parent, string name) where T : Component
    {
        Transform child = FindTransform(parent, name);
        if (child == null)
        {
            return null;
        }
        return child.GetComponent<T>();
    }

    /// <summary>
    /// 查找子物体
    /// </summary>
    public static GameObject FindChild(Transform parent, string name)
    {
        Transform child = FindTransform(parent, name);
        if (child == null)
        {
            return null;
        }
        return child.gameObject;
    }

    static Transform FindTransform(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindTransform(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// 隐藏或显示（移出屏幕外/移回原点）
    /// </summary>
    public static void HideOrAppear(Transform trans, bool appear)
    {
        trans.localPosition = appear ? Vector3.zero : HidePos;
    }

    /// <summary>
    /// 倒计时：时间减去step秒，返回"时:分:秒"
    /// </summary>
    public static string GetCountTime(ref int time, int step)
    {
        time -= step;
        if (time < 0)
        {
            time = 0;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", time / 3600, time % 3600 / 60, time % 60);
    }
}
