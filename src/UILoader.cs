/*
 * Loads a UI prefab asynchronously from Resources under the type's name, running the load as a
 * coroutine on a UILoader instance created on first use, then hands the prefab to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILoader : MonoBehaviour
{
    const string uiPath = "UI/";
    public static UILoader uiloader;
    public static void Load(System.Type type, Action<GameObject> onLoad)
    {
        if (uiloader == null)
        {
            uiloader = new GameObject("uiloader", typeof(UILoader)).GetComponent<UILoader>();
        }

        uiloader.StartCoroutine(uiloader.AsyncLoadUI(type, onLoad));
    }
    private IEnumerator AsyncLoadUI(Type type, Action<GameObject> onLoad)
    {
        // For UI_NoInter the path is "UI/UI_NoInter".
        ResourceRequest request = Resources.LoadAsync<GameObject>(uiPath + type.Name);
        while (!request.isDone)
            yield return null;
        GameObject go = request.asset as GameObject;

        if (onLoad != null)
        {
            onLoad(go);
        }
    }

}
