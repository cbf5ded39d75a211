// Stand-in for the UnityAndroidExtras plug-in, the Android share sheet and app launcher: it prints
// what they would do with what they are given.
using UnityEngine;

public class UnityAndroidExtras
{
    public static readonly UnityAndroidExtras instance = new UnityAndroidExtras();

    public void shareText(string text, string appName, string appUrl)
    {
        Debug.Log("share sheet: " + appName + " (" + appUrl + ") text " + text);
    }

    public void shareImage(string text, string imagePath, string appName, string appUrl)
    {
        Debug.Log("share sheet: " + appName + " (" + appUrl + ") text " + text + " image " + imagePath);
    }

    public void startApp(string appPackage, string marketPackage)
    {
        Debug.Log("launcher: start " + appPackage + ", else open it in " + marketPackage);
    }
}
