/*
 * A no-connection prompt view with retry and quit buttons: quit hides the web view and closes the
 * prompt, and retry closes it only once the network check passes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UI_NoInter : ViewBase<UI_NoInter>
{
    /// <summary>
    /// 是否已经在页面中
    /// </summary>
    public static bool isOpen = false;
    public static bool isWeb = false;
    public GameObject retryBtn;

    public GameObject quitBtn;

    public Image showWebBg;
    void Awake()
    {
        // Handlers are wired in Awake so they exist before Open calls Setup.
        AddButtonEvent(retryBtn,OnClickRetry);
        AddButtonEvent(quitBtn, OnClickQuit);
    }


    private void Start()
    {
    }

    void OnClickQuit(GameObject btn,object sender)
    {
        if (WebManager.instance != null)
        {
            WebManager.instance.HideWebView();
        }
        Close();
    }
    void OnClickRetry(GameObject btn, object sender)
    {
        //判断是否网络连接成功
        if (NetWorkManager.Instance.IsCanConnect())
        {
            Close();

        }
    }
}
