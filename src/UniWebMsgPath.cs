using UnityEngine;

/// <summary>
/// webview数据交互相关参数
/// </summary>
public class UniWebMsgPath
{
    /// <summary>
    /// SDK前端关闭页面
    /// </summary>
    public static string CS_Close = "close";
    /// <summary>
    /// SDK前端打开页面
    /// </summary>
    public static string CS_Play = "play";
    /// <summary>
    /// CS端向SDK算发送成绩
    /// </summary>
    public static string CS_Submit = "submit";

    /// <summary>
    /// CS端向SDK获取上次成绩
    /// </summary>
    public static string CS_GetLastPass = "getLastPass";
}
