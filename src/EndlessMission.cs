/// <summary>
/// Three ints, id, lv and platform, set by the constructor and read or changed through unchecked
/// properties; as a struct, each copy changes on its own.
/// </summary>
public struct EndlessMission
{
    int id;
    int lv;
    int platform;
    public EndlessMission(int id,int lv,int platform)
    {
        this.id = id;
        this.lv = lv;
        this.platform = platform;
    }
    public int ID
    {
        set { id = value; }
        get { return id; }
    }
    public int Lv
    {
        set { lv = value; }
        get { return lv; }
    }
    public int Platform
    {
        set { platform = value; }
        get { return platform; }
    }
}
