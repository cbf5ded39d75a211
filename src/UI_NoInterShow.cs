/*
 * A no-connection view where a tap anywhere on it retries, closing the view once the network check
 * reports it can connect.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_NoInterShow : ViewBase<UI_NoInterShow>
{

    void Awake()
    {
       
        AddButtonEvent(this.gameObject,OnClickRetry);
    }
    void OnClickQuit(GameObject btn,object sender)
    {
        if (WebManager.instance != null)
        {
            WebManager.instance.HideWebView();
        }
    }
    void OnClickRetry(GameObject btn, object sender)
    {
        if (NetWorkManager.Instance.IsCanConnect())
        {
            Close();

        }
    }
}
