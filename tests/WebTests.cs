/*
 * Checks the WebManager's single web view and the ad SDK event handler through the World harness.
 * Results are read from printed log lines, the view's url and shown flags, and, by reflection, its
 * private message delegate. Net off and net on commands switch reachability. Offline, or after a
 * failed load, the manager opens the bundled offline page. Ad events lead to video callbacks,
 * score posts or the offline page, depending on SDKManager's flags. Short waits let a load finish
 * on a later frame.
 */
using System;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WebTests
{
    const string Home = "https://www.play-portal.example/page/home";

    [Fact]
    public void FakeOverlayOpensThePortalHomeOrOfflineTheLocalPage()
    {
        World.Start(1);
        World.Play("click FakeMid");
        UniWebView view = WebManager.instance._webView;
        Assert.Equal(Home, view.currentUrl);
        Assert.True(view.shown);
        // Reading the log here discards earlier output, so the next check sees only the offline
        // load.
        World.Log();
        World.Play("net off", "click FakeMid", "wait 0.1");
        Assert.Contains("web view: loaded file://", World.Log());
        Assert.EndsWith("/StreamingAssets/UniWebViewDemo/LoseAndError/nointer2048.html", view.currentUrl);
        Assert.True(view.shown);
        WebManager.instance.HideWebView();
        Assert.False(view.shown);
        // Hiding the view also removes the FakeMid overlay.
        Assert.Null(GameObject.Find("FakeMid"));
        // A no-op handler lets the test check by identity that opening with false leaves the view
        // hidden and exactly this one delegate subscribed.
        UniWebView.ReceivedMessageDelegate handler = (webView, message) => { };
        World.Play("net on");
        WebManager.instance.OpenWebViewByGet(Home, handler, false);
        World.Play("wait 0.1");
        Assert.False(view.shown);
        Assert.Equal(new Delegate[] { handler }, ((Delegate)typeof(UniWebView).GetField("OnReceivedMessage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).GetInvocationList());
    }

    [Fact]
    public void AFailedLoadOpensTheOfflinePageUnlessItIsTheOfflinePage()
    {
        World.Start(1);
        // A missing page redirects to the offline page, but an address already named nointer.html
        // is left as it is.
        WebManager.instance.OpenWebViewByGet("file:///missing/page.html");
        World.Play("wait 0.1");
        Assert.EndsWith("nointer2048.html", WebManager.instance._webView.currentUrl);
        WebManager.instance.OpenWebViewByGet("file:///missing/nointer.html");
        World.Play("wait 0.1");
        Assert.Equal("file:///missing/nointer.html", WebManager.instance._webView.currentUrl);
    }

    [Fact]
    public void SubmitScorePostsTheMatchToItsAddressOrTheCurrentPage()
    {
        World.Start(1);
        FightMatchData.type = "single";
        FightMatchData.confId = "7";
        FightMatchData.round = "2";
        FightMatchData.iscup = "1";
        GameOver.instance.score = 30;
        // Because iscup is 1, the match is posted to the championship address as Base64 JSON, with
        // score written as 30.0 and confId and round as numbers; submitting then empties iscup and
        // type.
        GameOver.instance.SubmitScore();
        Match post = Regex.Match(World.Log(), "web view: post (\\S+) (\\S+)");
        Assert.Equal(NetworkPath.PostChampionshipsScore, post.Groups[1].Value);
        Assert.Equal("{\"type\":\"single\",\"score\":30.0,\"confId\":7,\"round\":2}", Encoding.UTF8.GetString(Convert.FromBase64String(post.Groups[2].Value)));
        Assert.Equal("", FightMatchData.iscup + FightMatchData.type);
        // With iscup now empty, the second submit targets the match score address instead.
        GameOver.instance.SubmitScore();
        Assert.Equal(NetworkPath.PostMatchScore, WebManager.instance._webView.url);
        // A null address posts to the view's current url, here the match score address, and false
        // keeps the view hidden.
        WebManager.instance.OpenWebViewByPost(null, "data", null, false);
        World.Play("wait 0.1");
        Assert.Contains("web view: post " + NetworkPath.PostMatchScore + " data", World.Log());
        Assert.False(WebManager.instance._webView.shown);
    }

    [Fact]
    public void WebViewGoesBackHidesShowsAndIsMadeAnewAfterItIsDestroyed()
    {
        World.Start(1);
        WebManager web = WebManager.instance;
        // Before any view exists, GetCurViewUrl returns the given default and GoBackView reports
        // false.
        Assert.Equal("u", web.GetCurViewUrl("u"));
        Assert.False(web.GoBackView());
        web.OpenWebViewByGet(Home);
        World.Play("wait 0.1");
        UniWebView view = web._webView;
        Assert.Equal(Home, web.GetCurViewUrl("u"));
        // On the home page GoBackView returns true and hides the view; after GoToHome it returns
        // false and the view stays shown.
        Assert.True(web.GoBackView());
        Assert.False(view.shown);
        web.ShowWebView();
        Assert.True(view.shown);
        web.OpenWebViewByGet(NetworkPath.GoToHome);
        World.Play("wait 0.1");
        Assert.False(web.GoBackView());
        Assert.True(view.shown);
        // A destroyed view compares false as a Unity object, and the next open builds a new one.
        web.DestroyWebView();
        Assert.False(view);
        Assert.Null(GameObject.Find("FakeMid"));
        web.OpenWebViewByGet(Home);
        Assert.True(web._webView);
        Assert.NotSame(view, web._webView);
    }

    [Fact]
    public void AdEventsKeepTheCidsAndFollowTheNetwork()
    {
        World.Start(1);
        SDKArgsEventHandle ads = SDKArgsEventHandle.Instance;
        SDKManager sdk = SDKManager.instance;
        // A 6 event stores an id whose middle part is 1 as the insert id and one whose middle part
        // is 3 as the reward id; the four-part id changes neither and logs a message.
        ads.AdsEventHandler("6|a-1-b");
        ads.AdsEventHandler("6|a-3-b");
        ads.AdsEventHandler("6|112-303-b-1");
        Assert.Equal("a-1-b a-3-b", ads.insertLoadedAd + " " + ads.rewardLoadedAd);
        Assert.Contains("空ID", World.Log());
        // Events 0, 1, 4, 5 and 6 without an id each set sdkMessage to text containing the paired
        // phrase.
        foreach (var message in new[] { "0 点击广告条", "1 断网情况下插屏引导界面播放完成", "4 广告封装系统错误提示", "5 当前广告条状态", "6 奖励结束" })
        {
            ads.AdsEventHandler(message.Split(' ')[0]);
            Assert.Contains(message.Split(' ')[1], ads.sdkMessage);
        }

        // Offline, event 2 clears isPlayingAds and opens the offline page; online it sets
        // doNotCLOSED and runs then clears videoAction1, and event 3 resets doNotCLOSED.
        sdk.isPlayingAds = true;
        World.Play("net off");
        ads.AdsEventHandler("2");
        Assert.False(sdk.isPlayingAds);
        Assert.Contains("nointer2048.html", WebManager.instance._webView.url);
        World.Play("net on");
        int played = 0;
        AdsManager.Instance.videoAction1 = () => played++;
        ads.AdsEventHandler("2");
        Assert.True(ads.doNotCLOSED);
        Assert.Null(AdsManager.Instance.videoAction1);
        ads.AdsEventHandler("3");
        Assert.False(ads.doNotCLOSED);

        sdk.isPointAds = true;
        AdsManager.Instance.videoAction2 = () => played += 10;
        ads.AdsEventHandler("3");
        sdk.isGameOverAds = true;
        ads.AdsEventHandler("3");
        // The 11 is 1 from videoAction1, run by the online event 2, plus 10 from videoAction2 on
        // the point-ad close; the game-over close posts the match score.
        Assert.Equal(11, played);
        Assert.Contains("web view: post " + NetworkPath.PostMatchScore, World.Log());
        sdk.isPlayingAds = true;
        ads.AdsEventHandler("3");
        Assert.Contains("receiveMessageFromSDK", World.Log());
        // Each close handled here also clears its flag, so all three end false.
        Assert.False(sdk.isPointAds || sdk.isGameOverAds || sdk.isPlayingAds);
    }

    [Fact]
    public void AdCallbacksAnswerAndFinishTheVideo()
    {
        World.Start(1);
        SDKArgsEventHandle ads = SDKArgsEventHandle.Instance;
        // Each callback answers true only for the text true; both false and the empty string give
        // false.
        Assert.True(ads.RewardCanShow("true") && ads.InsertCanShow("true") && ads.WillShow("true"));
        Assert.False(ads.RewardCanShow("false") || ads.InsertCanShow("") || ads.WillShow("false"));
        World.Play("net off");
        ads.HasCompleted("true");
        Assert.Contains("nointer2048.html", WebManager.instance._webView.url);
        World.Play("net on");
        int played = 0;
        AdsManager.Instance.videoAction1 = () => played++;
        // With noRewardAds set, a true completion runs videoAction1, so played becomes 1, and a
        // false one logs receiveMessageFromSDK; without the flag a true completion posts the match
        // score.
        SDKManager.instance.noRewardAds = true;
        ads.HasCompleted("true");
        Assert.Equal(1, played);
        World.Log();
        ads.HasCompleted("false");
        Assert.Contains("receiveMessageFromSDK", World.Log());
        SDKManager.instance.noRewardAds = false;
        ads.HasCompleted("true");
        Assert.Contains("web view: post " + NetworkPath.PostMatchScore, World.Log());
    }
}
