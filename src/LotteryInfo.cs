/*
 * A mutable pair of a string id and an int ran, each read and set through a property with no
 * checks.
 */
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;

public struct LotteryInfo
{
    string id;
    int ran;
    public LotteryInfo(string id,int ran)
    {
        this.id = id;
        this.ran = ran;
    }

    public string Id
    {
        get { return id; }
        set { id = value; }
    }

    public int Ran
    {
        get { return ran; }
        set { ran = value; }
    }
}
