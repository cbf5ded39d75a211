/*
 * Loading screen that starts loading the scene at build index 1 in the background, shows a counter
 * climbing from 0 to 100 percent, and lets that scene activate once the counter finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region  游戏场景加载
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#endregion

public class UI_Loading : MonoBehaviour
{

    private float time = 0;
    private float fps = 10f;

    private int nowFrame = 0;

    #region  游戏场景加载
    private AsyncOperation async;
    private int progress = 0;
    public Text label;
    private int startInt;
    #endregion

    void Start()
    {
        startInt = 0;
        StartCoroutine(loadScene());
    }

    #region  游戏场景加载
    IEnumerator loadScene()
    {
        yield return new WaitForEndOfFrame();
        async = SceneManager.LoadSceneAsync(1);
        // With activation disabled, the load holds at progress 0.9 and does not complete, so the
        // yield below waits until FixedUpdate allows activation.
        async.allowSceneActivation = false;
        yield return async;
    }

    void FixedUpdate()
    {
        // The percentage advances by one per fixed step, independent of the real load progress, so
        // the label reads 100% after 100 fixed steps.
        if (startInt < 100)
        {
            startInt++;
            label.text = "Loading：" + startInt + "%";
        }
        else if (async != null)
        {
            // Activation is allowed only once the counter is done and the coroutine has started
            // the load.
            async.allowSceneActivation = true;
        }



        if (async != null)
        {
            progress = (int)(async.progress * 100);
        }
    }
    #endregion
}
