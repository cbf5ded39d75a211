using UnityEngine;

//网址常量

public class NetworkPath
{
    //外网地址
    private const string webServerUrl = "https://www.game-portal.example/";
    /// <summary>
    /// Each {n} is a string.Format slot; passing fewer arguments than the highest slot throws
    /// FormatException.
    /// </summary>
    public const string GetInfoDataUrl = webServerUrl + "user/getGameInitData?gameId={0}";
    //进入web页面
    public const string EnterWebUrl = webServerUrl + "user/open?gameId={0}&pass={1}&lastPass={2}&guide={3}";
    //提交分数
    public const string PostMatchScore = webServerUrl + "single/submit";
    //锦标赛提交分数
    public const string PostChampionshipsScore = webServerUrl + "cupGame/cupSubmit";
    //回到首页,重新加载
    public const string GoToHome = webServerUrl + "page/home";
    //扫码切换账号
    public const string SwitchUsers = webServerUrl + "user/userSwitch?gameId={0}&pass={1}";
    //游戏内头像进行网络上传,参数是base64
    public const string UpImage = webServerUrl + "user/changeIcon?imgStr={0}";
    //游戏头像获取
    public const string PostIcon = webServerUrl + "user/postIcon";
    //广告回调
    public const string AdReward = webServerUrl + "callback/advCallback";
    //积分兑换获取token
    public const string Integral = @"https://exchange.integral.ink/Exchange/ec/extoken.shtml?cid={0}&token={1}";
      /// <summary>
      /// Built on webServerUrl like every endpoint except Integral, so changing the base address
      /// moves it too.
      /// </summary>
      public const string LocalError = webServerUrl + "single/gobackGame";
}
