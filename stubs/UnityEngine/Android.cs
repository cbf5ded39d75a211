// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the device and
// the Java plug-ins the scripts call through it. Their state is in the device folder: "cookie"
// (the cookie store all apps share), "apps" (the installed apps, one package a line) and "gallery"
// (the gallery's photo).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        /// <summary>
        /// The arguments are ignored here; Unity passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Invoke(fieldName, null);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        object Invoke(string member, object[] args)
        {
            string cookie = Application.DevicePath("cookie"), photo = Application.DevicePath("gallery");
            switch (className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "com.android.unitysdk.cookie.MyCookie.SetCookie":
                    File.WriteAllText(cookie, (string)args[1]);
                    return null;
                case "com.android.unitysdk.cookie.MyCookie.GetCookie":
                    return File.Exists(cookie) ? File.ReadAllText(cookie) : "";
                case "com.android.unitysdk.cookie.MyCookie.isAvilible":
                    return Installed((string)args[1]);
                case "com.android.unitysdk.cookie.MyCookie.startActivityForPackage":
                    if (Installed((string)args[1]))
                    {
                        Debug.Log("device: started " + args[1]);
                    }
                    return null;
                case "com.unity.photo.spider.SDKManager.SettingAvaterFormMobile":
                    if (File.Exists(photo))
                    {
                        GameObject.Find((string)args[1])?.SendMessage((string)args[2], Convert.ToBase64String(File.ReadAllBytes(photo)));
                    }
                    return null;
            }
            // Any other member throws a plain Exception here, where Unity throws an
            // AndroidJavaException.
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + member);
        }

        static bool Installed(string package)
        {
            string apps = Application.DevicePath("apps");
            return package == Application.identifier || File.Exists(apps) && File.ReadAllLines(apps).Contains(package);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
