/*
 * Sends share requests by their type string to Android text or image sharing through
 * UnityAndroidExtras.instance. For an image share, a coroutine first downloads the picture, writes
 * it to one fixed file under persistentDataPath, and stores both the local path and the source
 * address, so sharing the same address again skips the download. The static instance is set in
 * Awake, so the component must be awake before calls go through it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;

public class ShareData {
    public string type;
    public string title;
    public string picture;
    public string url;
    public string appUrl;
}

public class ShareManager : MonoBehaviour {
    /// <summary>
    /// Each Awake overwrites this, so it refers to the component that woke most recently.
    /// </summary>
    public static ShareManager instance;
    /// <summary>
    /// Holds the file path of the last downloaded picture, and together with imgPathUrl forms a
    /// one-entry cache that ShareImage checks.
    /// </summary>
    private string imgPath;
    private string imgPathUrl;
    void Awake()
    {
        instance = this;
    }

    public void ShowShareView(ShareData data)
    {
        // Facebook shares only the link as text; twitter and all other types share the title and
        // url, joined by a tab and newline, along with the picture.
        switch (data.type)
        {
            case "facebook":
                ShareText(data.url, "facebook", "https://www.facebook.com/");
                break;
            case "twitter":
                ShareImage(data.title + "\t\n" + data.url, data.picture, "twitter", "https://twitter.com/sampleapp");
                break;
            default:
                // The default case logs an error but still shares, using data.type and
                // data.appUrl.
                ShareImage(data.title + "\t\n" + data.url, data.picture, data.type, data.appUrl);
                Debug.LogError("没有此平台！");
                break;
        }
        
    }

    public void ShareText(string fblink, string appName, string appUrl)
    {
        UnityAndroidExtras.instance.shareText(fblink, appName, appUrl);
    }

    public void ShareImage(string content, string imgUrl, string appName, string appUrl)
    {
        
        // The picture is downloaded only while no local path is stored for this address yet.
        if (string.IsNullOrEmpty(imgPath) || imgPathUrl != imgUrl)
        {
            // Here the share happens only inside the callback, so a failed download shares
            // nothing.
            WriteIntoPic(imgUrl, () =>
            {
                UnityAndroidExtras.instance.shareImage(content, imgPath, appName, appUrl);
            });
        }
        else
        {
            UnityAndroidExtras.instance.shareImage(content, imgPath, appName, appUrl);
        }
    }

    public void StartApp(string appPkg, string marketPkg)
    {
        UnityAndroidExtras.instance.startApp(appPkg, marketPkg);
    }

    public void WriteIntoPic(string imgUrl, Action action)
    {
        StartCoroutine(WritePic(imgUrl, action));
    }

    IEnumerator WritePic(string imgUrl, Action action)
    {
        using (WWW www = new WWW(imgUrl))
        {
            yield return www;
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                // Every download overwrites the same test.png, so only one picture is kept at a
                // time.
                File.WriteAllBytes(Application.persistentDataPath + "/test.png", www.bytes);
                imgPath = "file://" + Application.persistentDataPath + "/test.png";
                imgPathUrl = imgUrl;
                yield return new WaitForSeconds(0.02f);
                if (action != null)
                {
                    action();
                }
            }
            else
            {
                // On failure the stored paths stay unchanged and the action is never called.
                Debug.LogError(www.error);
            }
        }
    }
}
