using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the value shown in a Text, as a whole number, from one value toward another at speed
/// units a second, then calls onFinish once. A new Init replaces the running count and its onFinish.
/// </summary>
public class TweenValue : MonoBehaviour
{
    private Text text;
    private float value;
    private float to;
    private float speed;
    private Action onFinish;

    public void Init(Text text, float from, float to, float speed, Action onFinish)
    {
        this.text = text;
        this.value = from;
        this.to = to;
        this.speed = speed;
        this.onFinish = onFinish;
        text.text = from.ToString("0");
        enabled = true;
    }

    void Update()
    {
        value = Mathf.MoveTowards(value, to, speed * Time.deltaTime);
        text.text = value.ToString("0");
        if (value == to)
        {
            enabled = false;
            if (onFinish != null)
            {
                onFinish();
            }
        }
    }
}
