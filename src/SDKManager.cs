using UnityEngine;

/// <summary>
/// Holds the ad state that the ad SDK's events read and write, and opens web pages for them.
/// </summary>
public class SDKManager : MonoBehaviour
{
    public static SDKManager instance;

    public bool isPlayingAds;
    public bool isPointAds;
    public bool isGameOverAds;
    public bool noRewardAds;
    public bool playAdsFromServerPost;
    public string jsFunctionFromServer = string.Empty;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 打开网页 (get)
    /// </summary>
    public void OpenWebByGet(string url, bool isShow)
    {
        WebManager.instance.OpenWebViewByGet(url, null, isShow);
    }
}
