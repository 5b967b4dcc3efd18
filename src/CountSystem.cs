/// <summary>
/// Counts game events by name in the saved progress. It needs no scene object, so levels use it
/// without the Game scene too.
/// </summary>
public class CountSystem
{
    public static CountSystem instance = new CountSystem();

    public void add(CountObject countObject)
    {
        Progress.SetCounter(countObject.name);
    }
}

public class CountObject
{
    public string name;

    public CountObject(string name)
    {
        this.name = name;
    }
}
