/// <summary>
/// Holds match settings as static strings that every caller shares; Clear resets all four fields to
/// empty.
/// </summary>
public class FightMatchData
{
    public static string type = string.Empty;
    public static string confId = string.Empty;
    public static string iscup = string.Empty;
    public static string round = string.Empty;

    public FightMatchData()
    {

    }

    public static void Clear()
    {
        type = string.Empty;
        confId = string.Empty;
        iscup = string.Empty;
        round = string.Empty;
    }
}
