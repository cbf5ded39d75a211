/// <summary>
/// Each value equals its constant name, except close, whose summary shows closegame.
/// </summary>
public class MessagePath
{
    /// <summary>
    /// Message<closegame></closegame>
    /// </summary>
    public const string close = "close";
    public const string showVungle = "showVungle";

    /// <summary>
    /// Message<showApplovin></showApplovin>
    /// </summary>
    public const string showApplovin = "showApplovin";

    /// <summary>Message<play></play>
    /// 游戏操作回调：游戏状态   游戏状态截至时间
    /// </summary>
    public const string play = "play";
}
