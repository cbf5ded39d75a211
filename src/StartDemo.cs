/*
 * Test screen that wires five buttons to CookieSDKManager. It saves and loads the token, checks
 * whether a package is installed and launches it, using the input field's text, and shows the
 * results in the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartDemo : MonoBehaviour
{

    public Button btn1, btn2, btn3, btn4, btn5;
    public Text showLabel;
    public InputField input;


    private void Start()
    {
        btn1.onClick.AddListener(OnClickSaveData);
        btn2.onClick.AddListener(OnClickLoadData);
        btn3.onClick.AddListener(OnClickCheckHad);
        btn4.onClick.AddListener(OnClickOpenGame);
        btn5.onClick.AddListener(OnClickClearTxt);
    }


    void OnClickSaveData()
    {
        // The raw input text is stored as the token, not Token JSON.
        CookieSDKManager.Instance.SetToken(input.text);
        showLabel.text = "Save Token:" + input.text;
    }

    void OnClickLoadData()
    {
        showLabel.text = "Token: " + CookieSDKManager.Instance.GetToken();
    }

    void OnClickCheckHad()
    {
        // This shows false on builds other than Android.
        showLabel.text = "游戏：" + CookieSDKManager.Instance.IsHasGame(input.text);
    }

    void OnClickOpenGame()
    {
        CookieSDKManager.Instance.StartGame(input.text);
    }

    void OnClickClearTxt()
    {
        showLabel.text = string.Empty;
    }




}
