// Stand-in for the UniWebView plug-in, the native web view: it fetches and renders nothing. A load
// begins on the next frame, raising OnLoadBegin, then OnLoadComplete: a file:// page succeeds when
// its file exists, an http(s) page when the device has a network. It prints each load, post, show
// and hide.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UniWebViewMessage
{
}

public class UniWebView : MonoBehaviour
{
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public event ReceivedMessageDelegate OnReceivedMessage;
    public event Action<UniWebView, string> OnLoadBegin;
    public event Action<UniWebView, bool, string> OnLoadComplete;

    public string url;
    public bool backButtonEnable, zoomEnable, toolBarShow, autoShowWhenLoadComplete;
    public bool shown { get; private set; }
    public string currentUrl { get; private set; }
    readonly List<string> history = new List<string>();
    string loading;

    public void Load(string url)
    {
        this.url = url;
        Load(false);
    }

    /// <summary>Loads url; a new load replaces one that has not begun.</summary>
    public void Load(bool clearCache)
    {
        Debug.Log("web view: load " + url);
        loading = url;
    }

    public void Post(string url, string data)
    {
        this.url = url;
        Post(data);
    }

    public void Post(string data)
    {
        Debug.Log("web view: post " + url + " " + data);
        loading = url;
    }

    void Update()
    {
        string page = loading;
        if (page == null)
        {
            return;
        }
        loading = null;
        currentUrl = page;
        OnLoadBegin?.Invoke(this, page);
        if (loading != null)
        {
            return;
        }
        bool success = page.StartsWith("file://") ? File.Exists(new Uri(page).LocalPath)
            : page.StartsWith("http") && Application.internetReachability != NetworkReachability.NotReachable;
        Debug.Log("web view: " + (success ? "loaded " : "failed to load ") + page);
        if (success)
        {
            history.Add(page);
        }
        OnLoadComplete?.Invoke(this, success, success ? null : "net::ERR_FAILED");
        if (success && autoShowWhenLoadComplete)
        {
            Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
    }

    public void Show(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
    {
        shown = true;
        Debug.Log("web view: show " + url);
        // The stub shows at once and calls finishAction right away, ignoring fade, direction and
        // duration; UniWebView animates the transition first.
        finishAction?.Invoke();
    }

    public void Hide(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
    {
        shown = false;
        Debug.Log("web view: hide");
        finishAction?.Invoke();
    }

    public bool CanGoBack()
    {
        return history.Count > 1;
    }

    public string GetCurViewUrl(string url)
    {
        return currentUrl ?? url;
    }

    public void EvaluatingJavaScript(string javaScript)
    {
        // Only printed here; UniWebView runs the script in the page.
        Debug.Log("web view: javascript " + javaScript);
    }

    /// <summary>
    /// Empty here, like the two setters below; UniWebView applies these settings to the native
    /// view.
    /// </summary>
    public void SetBackgroundColor(Color color)
    {
    }

    public void SetUseWideViewPort(bool use)
    {
    }

    public void LoadWithOverviewMode(bool overview)
    {
    }
}

public static class UniWebViewHelper
{
    public static string streamingAssetURLForPath(string path)
    {
        return "file://" + Path.Combine(Application.streamingAssetsPath, path);
    }
}
