/*
 * Unity view that keeps a static handle to itself and shows or hides a clickable GameObject. On
 * click, it asks the SDK manager to open a web page built from a fixed home address; the handler
 * is registered in Start through the base view's AddButtonEvent.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using GALBENO.Core.Base;
using UnityEngine.UI;
using DG.Tweening;

public class FakeViewManager : BaseView
{
    public static FakeViewManager instance;

    public Image fakeShow;

    public GameObject fakeMid;

    private string curUrl;
    private string lastUrl;
    private int lastIdx = -1;

    private void Awake()
    {
        // The most recently awakened instance replaces the static handle.
        instance = this;
        curUrl = "https://www.play-portal.example/page/home";
    }

    // Start is called before the first frame update
    void Start()
    {
        AddButtonEvent(fakeMid, OnClickResetWeb, null);
    }

    private void OnClickResetWeb(GameObject btn, object sender)
    {
        // The click does nothing when no SDK manager instance exists.
        if (SDKManager.instance)
        {
            SDKManager.instance.OpenWebByGet(WebManager.instance.GetCurViewUrl("https://www.play-portal.example/page/home"), true);
        }
    }

    public void ShowHideFakeView(bool isShow)
    {
        // SetActive is called only when the visible state actually changes.
        if (fakeMid.activeSelf != isShow)
        {
            fakeMid.SetActive(isShow);
        }
    }
}
