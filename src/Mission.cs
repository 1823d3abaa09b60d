/// <summary>
/// Plain data holder for one mission: an id, a type, a value and a clear flag, all settable.
/// </summary>
public class Mission
{
    public bool isClear
    {
        get;
        set;
    }

    public int MissionType
    {
        get;
        set;
    }

    public int MissionValue
    {
        get;
        set;
    }

    public int MissionID
    {
        get;
        set;
    }

    public Mission()
    {
    }
}
