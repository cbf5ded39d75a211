using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 饼干SDK
/// </summary>
public class CookieSDKManager
{
    #region 单例

    private static CookieSDKManager instance;

    [DllImport("__Internal", EntryPoint = "_SaveToken")]
    private static extern void _SaveToken(string str);

    [DllImport("__Internal", EntryPoint = "_GetToken")]
    private static extern string _GetToken();

    public CookieSDKManager()
    {
    }

    public static CookieSDKManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CookieSDKManager();
            }
            return instance;
        }
    }

    #endregion

    public void SetToken(string token)
    {

        PlayerPrefs.SetString("token", token);

#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject obj = new AndroidJavaObject("com.android.unitysdk.cookie.MyCookie");
        obj.Call("SetCookie", new object[] { jo, token });
#elif UNITY_IOS && !UNITY_EDITOR
		_SaveToken(token);
#endif
    }

    public string GetToken()
    {

        string id = string.Empty;
#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject obj = new AndroidJavaObject("com.android.unitysdk.cookie.MyCookie");
        id = obj.Call<string>("GetCookie", new object[] { jo });

#elif UNITY_IOS && !UNITY_EDITOR
	    id = _GetToken();
#endif
        return id;
    }

    /// <summary>
    /// 通过包名是否是安装了此游戏
    /// </summary>
    public bool IsHasGame(string packageName)
    {
        bool isHas = false;
#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject obj = new AndroidJavaObject("com.android.unitysdk.cookie.MyCookie");
        isHas = obj.CallStatic<bool>("isAvilible", new object[] { jo , packageName});
#endif

        return isHas;
    }

    /// <summary>
    /// 启动游戏活动
    /// </summary>
    public void StartGame(string packageName)
    {

#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject obj = new AndroidJavaObject("com.android.unitysdk.cookie.MyCookie");
        obj.CallStatic("startActivityForPackage", new object[] { jo, packageName });
#endif


    }
}
