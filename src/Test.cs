/*
 * Wires two Unity GameObjects to BaseView button callbacks in Awake: one gets a click handler, the
 * other separate press-down and press-up handlers, each writing to the Unity console.
 */
using UnityEngine;
using GALBENO.Core.Base;
using GALBENO.Manager;

public class Test : BaseView {
    public GameObject button;
    public GameObject button1;
	
    
    void Awake() {
        AddButtonEvent(button, OnClick, "我点击了");

                AddButtonPressDownEvent(button1, OnPressDown, "我按下了");
        AddButtonPressUpEvent(button1, OnPressUp, "我抬起了了");
    }
    private void OnPressUp(GameObject btn, object sender = null) {
        Debug.Log("我抬起了了");
    }
    private void OnPressDown(GameObject btn, object sender = null) {
        Debug.Log("我按下了");
    }
    private void OnClick(GameObject btn, object sender = null) {
        // Unlike the press handlers, which log fixed text, this logs whatever value arrives as
        // sender.
        Debug.Log(sender);

    }
}
