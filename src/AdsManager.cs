using System;

/// <summary>
/// The video ad callbacks and the ad SDK's CID; asks the SDK for the next ad.
/// </summary>
public class AdsManager
{
    private static AdsManager instance;

    public Action videoAction1;
    public Action videoAction2;
    public Action videoAction3;
    public Action videoAction4;
    public string cidIOS;

    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdsManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// 加载下一个广告 (1 插屏, 3 奖励视频)
    /// </summary>
    public void LoadNextAd(int type)
    {
        SDKArgsEventHandle.loadNextAd(type, cidIOS, FightGameData.Instance.MToken.lastPass);
    }
}
