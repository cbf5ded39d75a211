/*
 * Handles string callbacks from a native ad SDK. Each callback turns a status code or flag into
 * changes to shared state on SDKManager and AdsManager, and may also call into the web view,
 * GameOver or the native loadNextAd function. AdsEventHandler parses codes of the form "code" or
 * "code|id" and records loaded ad IDs. The other callbacks compare their argument with "true" to
 * set a flag or choose a branch. One piece of state links calls: code 2 sets doNotCLOSED, so the
 * next code 3 returns early once and does not run its close handling.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System;
using DG.Tweening;

/// <summary>
/// Acts as a scene-surviving singleton, so other code reaches it through Instance.
/// </summary>
public class SDKArgsEventHandle : MonoBehaviour {
	public string sdkMessage = "";
	public static SDKArgsEventHandle Instance;
	/// <summary>
	/// Kept between calls, but every call to AdsEventHandler overwrites it before the switch runs.
	/// </summary>
	private int eventCode;
	public bool doNotCLOSED;
	/// <summary>
	/// These hold the whole ID text from a code 6 event, not just its type segment.
	/// </summary>
	public string rewardLoadedAd;
	public string insertLoadedAd;
	public bool rewardCanShow;
	public bool insertCanShow;
	public bool willShow;
	public bool completed;
	private void Awake()
	{
		// Whichever instance wakes last becomes Instance.
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}
	public void AdsEventHandler(string eventStr)
	{
		Debug.Log ("接受SDKEvent！！！！");
		// For example, "6|a-3-b" splits into "6" and "a-3-b", and any parts after a second "|" are
		// ignored; Convert.ToInt32 throws on a non-numeric code.
		if(eventStr.Contains("|"))
		{
			string[] strResult = Regex.Split (eventStr, @"\|");
			Debug.Log ("拆分结果为：" + strResult [0]);
			Debug.Log ("拆分结果为：" + strResult [1]);
			eventCode = Convert.ToInt32 (strResult [0]);
			// IDs are read only for code 6; other codes that carry "|" use just their number.
			if (eventCode == 6) {
				if ("112-303-b-1".Equals (strResult [1])) {
					Debug.Log("空ID");
				} else {
					Debug.Log ("回调缓存函数strResult [1]:" + strResult [1]);
					string[] strResultTemp = Regex.Split(strResult[1], @"-");
					Debug.Log ("回调缓存函数strResultTemp [0]:" + strResultTemp [0]);
					Debug.Log ("回调缓存函数strResultTemp [1]:" + strResultTemp [1]);
					// The second "-" segment picks the slot, so "a-3-b" gives 3 and is stored as
					// rewardLoadedAd; int.Parse throws if that segment is not numeric, and types
					// other than 1 and 3 are not stored.
					int cidType = int.Parse (strResultTemp [1]);
					Debug.Log ("返回对应CID类型为：" +  cidType);
					if (cidType == 1) {
						insertLoadedAd = strResult [1];
						Debug.Log ("允许播放的插屏CID为insertLoadedAd：" + insertLoadedAd);
					}
					if (cidType == 3) {
						rewardLoadedAd = strResult [1];
						Debug.Log ("允许播放的奖励CID为rewardLoadedAd" + rewardLoadedAd);
					}
				}
			}
		} else {
			eventCode = Convert.ToInt32(eventStr);
		}
		// Runs for every parsed code, including code 6; codes without a case only update
		// eventCode.
		switch (eventCode){
		case 0:
			sdkMessage = "<color=#ff0000>点击广告条</color>";
			Debug.Log ("点击广告条！");
			break;
		case 1:
			sdkMessage = "<color=#ff0000>断网情况下插屏引导界面播放完成</color>";
			Debug.Log ("断网情况下插屏引导界面播放完成！");
			break;
		case 2:
			sdkMessage = "<color=#ff0000>奖励视频播放中报错</color>";
			Debug.Log ("奖励视频播放中报错！");
			// When offline, both ad flags are reset and the local page is reopened instead of
			// retrying.
			if (!NetWorkManager.Instance.IsCanConnect (null)) {
				SDKManager.instance.OpenWebByGet (WebManager.instance.GetLocalUrl (), true);
				SDKManager.instance.isPlayingAds = false;
				SDKManager.instance.isPointAds = false;
			} else {
				// Marks the close event that follows an error so case 3 skips its normal handling.
				doNotCLOSED = true;
				Debug.Log ("播放下一个兜底广告");
				AdsManager.Instance.videoAction1 ();
				AdsManager.Instance.LoadNextAd (3);
				SDKManager.instance.isPlayingAds = false;
				SDKManager.instance.isPointAds = false;
				Debug.Log ("视频播放错误或未被观看完整，sdkMessage:" + sdkMessage + "调用loadNextAd并回调receiveMessageFromSDK并继续流程");
				AdsManager.Instance.videoAction1 = null;
				AdsManager.Instance.videoAction2 = null;
				AdsManager.Instance.videoAction3 = null;
				AdsManager.Instance.videoAction4 = null;
			}
			break;
		case 3:
			sdkMessage = "<color=#ff0000>奖励视频关闭</color>";
			Debug.Log ("奖励视频关闭！");
			if (!NetWorkManager.Instance.IsCanConnect (null)) {
				SDKManager.instance.OpenWebByGet (WebManager.instance.GetLocalUrl (), true);
				SDKManager.instance.isPlayingAds = false;
				SDKManager.instance.isPointAds = false;
				doNotCLOSED = false;
			} else {
				// Returning here skips clearing the callbacks below, which case 2 has already
				// cleared.
				if (doNotCLOSED) {
					doNotCLOSED = false;
					return;
				}
				// The checks run in priority order, so only the first matching flag or pending
				// callback is handled.
				if (SDKManager.instance.isPointAds) {
					SDKManager.instance.isPointAds = false;		
					//完成奖励视频
					AdsManager.Instance.videoAction2 ();
				} 
				else if (SDKManager.instance.isGameOverAds) {
					GameOver.instance.SubmitScore ();
					SDKManager.instance.isGameOverAds = false;
				}
				else if (SDKManager.instance.isPlayingAds) {
					WebManager.instance._webView.EvaluatingJavaScript ("receiveMessageFromSDK('SDK:未获得奖励，无返回数组为空')");
					//视频播放中出错，播放下一资源或退出……
					AdsManager.Instance.LoadNextAd (3);
					SDKManager.instance.isPlayingAds = false;
				} else if (AdsManager.Instance.videoAction2 != null) {
					AdsManager.Instance.videoAction2 ();
					SDKManager.instance.jsFunctionFromServer = string.Empty;
					SDKManager.instance.playAdsFromServerPost = false;
				} else  {
					Debug.Log ("视频播放错误或未被观看完整，sdkMessage:" + sdkMessage + "调用loadNextAd并回调receiveMessageFromSDK并继续流程");
					//视频播放中出错，播放下一资源或退出……
					AdsManager.Instance.LoadNextAd (3);
					SDKManager.instance.isPlayingAds = false;
					WebManager.instance._webView.EvaluatingJavaScript ("receiveMessageFromSDK('SDK:未获得奖励，无返回数组为空')");
				}
				// Clearing the callbacks stops them from firing again for a later ad.
				AdsManager.Instance.videoAction1 = null;
				AdsManager.Instance.videoAction2 = null;
				AdsManager.Instance.videoAction3 = null;
				AdsManager.Instance.videoAction4 = null;
			}
			break;
		case 4:
			sdkMessage = "<color=#ff0000>广告封装系统错误提示</color>";
			Debug.Log("广告封装系统错误提示！");
			// Type 3 is the number the reward path passes to loadNextAd, and type 1 the number the
			// insert path uses.
			AdsManager.Instance.LoadNextAd (3);
			break;
		case 5:
			sdkMessage = "<color=#ff0000>当前广告条状态</color>";
			Debug.Log ("当前广告条状态！");
			AdsManager.Instance.LoadNextAd (1);
			break;
		case 6:
			sdkMessage = "<color=#ff0000>奖励结束</color>";
			Debug.Log ("奖励结束!");
			break;
		}
	}
	/// <summary>
	/// Resolved at link time from native code built into the app, not from a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void loadNextAd(int type, string cid, string lastPass);
	/// <summary>
	/// 获取当前奖励广告是否成功
	/// </summary>
	/// <param name="canshow">Can show.</param>
	public bool RewardCanShow(string canshow)
	{
		// Only the exact text "true" counts; any other value, null included, takes the false
		// branch, and the assignment both stores and returns the flag.
		if (canshow == "true") {
			Debug.Log ("奖励视频组件已经加用上载成功，可以向服务器申请");
			loadNextAd (3, AdsManager.Instance.cidIOS, FightGameData.Instance.MToken.lastPass);
			return rewardCanShow = true;
		} else {
			Debug.Log ("该广告不足上载，无法上载全渠道应用，转上载第五渠道");
			Debug.Log ("返回canstore：" + canshow);
			return rewardCanShow = false;
		}
	}
	/// <summary>
	/// 获取当前插页广告是否成功
	/// </summary>
	/// <param name="canshow">Can show.</param>
	public bool InsertCanShow(string canshow)
	{
		if (canshow == "true") {
			Debug.Log ("插屏组件已经加用上载成功，可以向服务器申请");
			loadNextAd (1, AdsManager.Instance.cidIOS, FightGameData.Instance.MToken.lastPass);
			return insertCanShow = true;
		} else {
			Debug.Log ("该广告不足上载，无法上载全渠道应用，转上载第五渠道");
			Debug.Log ("返回canstore：" + canshow);
			return insertCanShow = false;
		}
	}
	/// <summary>
	/// Follows the same "true" test as the methods above but makes no native call.
	/// </summary>
	public bool WillShow(string willshow)
	{
		if (willshow == "true") {
			return willShow = true;
		} else {
			Debug.Log ("即将关闭");
			return willShow = false;
		}
	}
	/// <summary>
	/// 获取当前视频是否播放完整
	/// </summary>
	/// <param name="completed">Completed.</param>
	public void HasCompleted(string completed)
	{
		// Offline takes priority; otherwise a true completion with noRewardAds set runs
		// videoAction1, noRewardAds unset submits the score whatever completed says, and the last
		// branch handles an incomplete video while noRewardAds is set.
		if (!NetWorkManager.Instance.IsCanConnect(null)) {
			SDKManager.instance.OpenWebByGet (WebManager.instance.GetLocalUrl (), true);
			SDKManager.instance.isPlayingAds = false;
		} else if (completed == "true" && SDKManager.instance.noRewardAds) {
			//完成奖励视频
			loadNextAd (3, AdsManager.Instance.cidIOS, FightGameData.Instance.MToken.lastPass);
			AdsManager.Instance.videoAction1 ();
			Debug.Log ("视频播放结束，播放激励视频，sdkMessage:" + sdkMessage + "调用loadNextAd并获取返回的allOver数组并清空数组");
		} else if(!SDKManager.instance.noRewardAds)
		{
			Debug.Log ("游戏挑战 继续调用插屏");
			loadNextAd (1, AdsManager.Instance.cidIOS, FightGameData.Instance.MToken.lastPass);
			GameOver.instance.SubmitScore ();
		}else {
			Debug.Log ("视频播放结束但是未被完全观看，准备播放下一个视频，sdkMessage:" + sdkMessage + "调用loadNextAd并回调receiveMessageFromSDK并继续流程");
			loadNextAd (3, AdsManager.Instance.cidIOS, FightGameData.Instance.MToken.lastPass);

			SDKManager.instance.isPlayingAds = false;
			WebManager.instance._webView.EvaluatingJavaScript ("receiveMessageFromSDK('SDK:未获得奖励，无返回数组为空')");
		}
	}
}
