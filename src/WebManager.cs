/*
 * Keeps one persistent UniWebView that opens pages by GET or POST, shows or hides it with a
 * 0.4-second transition, and mirrors its visibility in isWebShow and FakeViewManager. The first
 * open creates the view and hooks its load events; later opens reuse it and only swap the message
 * handler. A page that starts loading without a connection, or fails to load, sends SDKManager to
 * a bundled local page whose path contains "nointer", and that marker stops the redirect from
 * repeating.
 */
using UnityEngine;


/// <summary>
/// webview管理器
/// </summary>
public class WebManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake; the most recently woken instance wins.
    /// </summary>
    public static WebManager instance;

    /// <summary>
    /// webView 对象
    /// </summary>
    public UniWebView _webView = null;
    /// <summary>
    /// web界面是否显示
    /// </summary>
    public bool isWebShow=false;
    /// <summary>
    /// 上次打开链接
    /// </summary>
    string lastUrl = null;
    /// <summary>
    /// 当前消息回调
    /// </summary>
    UniWebView.ReceivedMessageDelegate receivedMessage = null;

    /// <summary>
    ///  awake
    /// </summary>
    void Awake()
    {
        instance = this;
        // Keeps the manager, and the web view parented under it, across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 请求open接口 （get）
    /// </summary>
    /// <param name="url"></param>
    /// <param name="onReceivedMessage"></param>
    /// <param name="isShow"></param>
    public void OpenWebViewByGet(string url = null, UniWebView.ReceivedMessageDelegate onReceivedMessage=null,bool isShow = true)
    {
        Debug.LogError("打开Web界面");
        // An empty or null url reopens the last url, so OpenWebViewByGet() with no arguments
        // reloads the previous page.
        if (string.IsNullOrEmpty(url))
        {
            url = lastUrl;
        }
        lastUrl = url;
        //打开返回页面
        isWebShow = isShow;
        if (FakeViewManager.instance)
        {
            FakeViewManager.instance.ShowHideFakeView(isShow);
        }
        // Load events are hooked only when the view is created, so reusing it does not add a
        // second subscription.
        if (_webView != null)
        {
            SetReceivedMessage(onReceivedMessage);
            _webView.autoShowWhenLoadComplete = isShow;
            _webView.Load(url);
        }
        else
        {
            _webView = CreateWebView();
            _webView.backButtonEnable = true;
            _webView.SetBackgroundColor(new Color(1f, 1f, 1f, 0f));
            _webView.zoomEnable = false;
            _webView.url = url;
            SetReceivedMessage(onReceivedMessage);
            _webView.OnLoadBegin += OnLoadBegin;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.autoShowWhenLoadComplete = isShow;
            _webView.Load(false);
        }
        //其他动画
        if (isShow)
        {
            _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
        else
        {
            _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
    }

    /// <summary>
    /// 获取本地加载页面地址
    /// </summary>
    /// <returns></returns>
    public string GetLocalUrl()
    {
        string path1 = "UniWebViewDemo/LoseAndError/nointer2048.html";
        // The path is resolved against streaming assets; it contains "nointer", which the load
        // handlers use to tell this page from others.
        return UniWebViewHelper.streamingAssetURLForPath(path1);
    }

    /// <summary>
    /// 页面进入方法
    /// </summary>
    /// <param name="webview"></param>
    /// <param name="loadingurl"></param>
    void OnLoadBegin(UniWebView webview, string loadingurl)
    {
        // 对相应的url进行操作
        Debug.LogError("当前进入页面：" + loadingurl);
        
        // Only runs when the device cannot connect; pages whose url contains "nointer" are let
        // through, so loading the local error page here does not trigger another redirect.
        if (!NetWorkManager.Instance.IsCanConnect() && !loadingurl.Contains("nointer"))
        {
            //请求失败，进入错误页面
            Debug.LogError("进入本地错误页面");
            string url = GetLocalUrl();
            SDKManager.instance.OpenWebByGet(url,true);
        }
    }

    /// <summary>
    /// 页面网络加载完成
    /// </summary>
    /// <param name="webView"></param>
    /// <param name="success"></param>
    /// <param name="errorMessage"></param>
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        // Successful loads need nothing; a failed one redirects to the local page unless the
        // failing url is that page, which would loop.
        if (!success) 
        {
            if (!webView.currentUrl.Contains("nointer"))
            {
                //请求失败，进入错误页面
                Debug.LogError("网络连接状态：" + errorMessage);
                string url = GetLocalUrl();
                SDKManager.instance.OpenWebByGet(url, true);
            }
            
        }
    }

    /// <summary>
    /// 请求成绩提交get或者post接口 （post）
    /// </summary>
    /// <param name="url"></param>
    /// <param name="base64Str"></param>
    /// <param name="onReceivedMessage"></param>
    /// <param name="isShow"></param>
    public void OpenWebViewByPost(string url = null,string base64Str=null, UniWebView.ReceivedMessageDelegate onReceivedMessage = null, bool isShow = true)
    {
        Debug.LogError("打开Web界面");
        isWebShow = isShow;
        if (FakeViewManager.instance)
        {
            FakeViewManager.instance.ShowHideFakeView(isShow);
        }
        if (_webView != null)
        {
            SetReceivedMessage(onReceivedMessage);
            _webView.autoShowWhenLoadComplete = isShow;
            // Unlike the GET path there is no lastUrl fallback: a null url, or one equal to the
            // current url, posts base64Str to the url the view already has.
            if (_webView.url != url && url != null)
            {
                _webView.Post(url, base64Str);
            }
            else
            {
                _webView.Post(base64Str);
            }
        }
        else
        {
            // The POST view additionally turns on wide viewport and overview mode, which the GET
            // path does not set.
            _webView = CreateWebView();
            _webView.backButtonEnable = true;
            _webView.SetUseWideViewPort(true);
            _webView.LoadWithOverviewMode(true);
            _webView.SetBackgroundColor(new Color(1f, 1f, 1f, 0f));
            _webView.zoomEnable = false;
            _webView.url = url;
            SetReceivedMessage(onReceivedMessage);
            _webView.OnLoadBegin += OnLoadBegin;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.autoShowWhenLoadComplete = isShow;
            _webView.Post(base64Str);
        }
        //其他动画
        if (isShow)
        {
            _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
        else
        {
            _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
    }

    /// <summary>
    /// A given handler replaces the one the view has; null keeps it.
    /// </summary>
    void SetReceivedMessage(UniWebView.ReceivedMessageDelegate onReceivedMessage)
    {
        // Dropping the stored handler before adding the new one keeps at most one handler from
        // this manager on the view across repeated opens.
        if (onReceivedMessage != null)
        {
            _webView.OnReceivedMessage -= receivedMessage;
            _webView.OnReceivedMessage += onReceivedMessage;
            receivedMessage = onReceivedMessage;
        }
    }

    UniWebView CreateWebView()
    {
        // An existing scene object named WebView is reused; each call adds a fresh UniWebView
        // component to it and moves it under this manager.
        GameObject obj = GameObject.Find("WebView");
        if (obj == null)
        {
            obj = new GameObject("WebView");
        }
        UniWebView webView = obj.AddComponent<UniWebView>();
        webView.transform.parent = this.transform;
        webView.toolBarShow = false;
        return webView;
    }

    /// <summary>
    /// 返回键回退
    /// </summary>
    /// <returns></returns>
    public bool GoBackView()
    {
        // Returns true and hides the view only when there is a view with no back history;
        // otherwise returns false and leaves navigation unchanged.
        if (_webView != null&&!_webView.CanGoBack())
        {
            HideWebView();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 隐藏web界面
    /// </summary>
    public void HideWebView()
    {
        isWebShow = false;
        if (_webView != null)
        {
            _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
        if (FakeViewManager.instance)
        {
            FakeViewManager.instance.ShowHideFakeView(false);
        }
    }

    /// <summary>
    /// 获取当前显示View加载的url
    /// </summary>
    public string GetCurViewUrl(string url)
    {
        if (_webView != null)
        {
            return _webView.GetCurViewUrl(url);
        }
        return url;
    }


    public void DestroyWebView()
    {
        // Only the UniWebView component is destroyed; its WebView GameObject stays, so
        // CreateWebView can find it and add a new component.
        Destroy(_webView);
        if (FakeViewManager.instance)
        {
            FakeViewManager.instance.ShowHideFakeView(false);
        }
    }



    /// <summary>
    /// 显示隐藏的webview
    /// </summary>
    public void ShowWebView()
    {
        if (_webView != null)
        {
            // Only the view is shown; isWebShow and the fake view keep their current state.
            _webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
    }
    void OnApplicationQuit()
    {
        Destroy(_webView);
    }

}
