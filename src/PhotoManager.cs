/*
 * Bridges to Android native code for avatar selection and turns Base64 or raw image bytes into
 * Unity textures. The constructor fetches the current Unity activity and creates the Java helper
 * once; Instance then shares them, and SettingAvaterFormMobile passes that activity to the helper.
 * GetCutSize is a standalone helper that computes a scaled size fitting a target box.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class PhotoManager
{
    private static PhotoManager instance;

    private AndroidJavaObject unityActivity;

    private AndroidJavaObject m_PhotoManagerObj;

    [DllImport("__Internal")]
    private static extern void SettingAvaterFormiOS(string strObjectName, string strFuncName, string strFileName);

    public PhotoManager()
    {
        // Runs once, on first access to Instance.
        AndroidJavaClass _playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        unityActivity = _playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            m_PhotoManagerObj = new AndroidJavaObject("com.unity.photo.spider.SDKManager");
    }

    public static PhotoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PhotoManager();
            }

            return instance;
        }
    }

    public void SettingAvaterFormMobile(string strObjectName, string strFuncName, string strFileName)
    {
        // All three names must be non-empty; otherwise it logs and returns without calling Java.
        if (string.IsNullOrEmpty(strObjectName) || string.IsNullOrEmpty(strFuncName) || string.IsNullOrEmpty(strFileName))
        {
            Debug.Log("NativeHandle::SettingAvaterFormMobile params is invalid");
            return;
        }

        Debug.Log("NativeHandle::SettingAvaterFormMobile no handle at this Modlue");
        if (m_PhotoManagerObj == null) { return; }
        // Calls the Java method by name with the activity and the object and function names; the
        // file name is only checked above.
        m_PhotoManagerObj.Call("SettingAvaterFormMobile", unityActivity, strObjectName, strFuncName);
    }

    public Texture2D SavePhoto(string base64)
    {
        // FromBase64String throws on malformed input.
        byte[] buff = System.Convert.FromBase64String(base64);
        return ByteToPicByByte(buff);
    }
    public Texture2D SaveMiniPhoto(string base64)
    {
        byte[] buff = System.Convert.FromBase64String(base64);
        return ByteToPicByByte(buff);
    }


    private Texture2D ByteToPic(string base64)
    {
        Texture2D tex1 = new Texture2D(600, 400);
        byte[] buff = System.Convert.FromBase64String(base64);
        tex1.LoadImage(buff);
        return tex1;
    }

    public Texture2D ByteToPicByByte(byte[] bytes)
    {
        // The 600x400 size is only initial: LoadImage replaces both size and pixels with those of
        // the decoded PNG or JPG data.
        Texture2D tex1 = new Texture2D(600, 400);
        tex1.LoadImage(bytes);
        return tex1;
    }

    /// <summary>
    /// 获取中间裁剪参数
    /// </summary>
    /// <param name="targetHeight"></param>
    /// <param name="targetWidth"></param>
    /// <param name="curHeight"></param>
    /// <param name="curWidth"></param>
    /// <param name="newHeight"></param>
    /// <param name="newWidth"></param>
    public static void GetCutSize(int targetHeight, int targetWidth, int curHeight, int curWidth, ref int newHeight, ref int newWidth)
    {
        // Scales down to fit the target width, then, if the height is still too tall, recomputes
        // the rate from height alone. The rate never exceeds 1, so images are never enlarged.
        // Target 400x600 (height x width) with current 1000x1200: the width rate 0.5 gives height
        // 500 > 400, so the rate becomes 0.4 and the result is 400x480.
        float newRate = 1f;
        if (curWidth > targetWidth)
        {
            newRate = targetWidth * 1.0f / curWidth;
        }
        //计算长宽比例
        newHeight = (int)(curHeight * newRate);
        //如果高度不够
        if (newHeight > targetHeight)
        {
            newRate = targetHeight * 1.0f / curHeight;
        }
        //新的适配比例
        newHeight = (int)(curHeight * newRate);
        //对原图的宽度进行缩放，得到新的宽度；
        newWidth = (int)(curWidth * newRate);
    }
}
