using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves a Text's color toward the target at speed units a second on each channel, then calls
/// onFinish once. A new Init replaces the running move and its onFinish.
/// </summary>
public class TweenColor : MonoBehaviour
{
    private Text text;
    private Color to;
    private float speed;
    private Action onFinish;

    public void Init(Text text, Color to, float speed, Action onFinish)
    {
        this.text = text;
        this.to = to;
        this.speed = speed;
        this.onFinish = onFinish;
        enabled = true;
    }

    void Update()
    {
        float step = speed * Time.deltaTime;
        Color color = text.color;
        text.color = new Color(Mathf.MoveTowards(color.r, to.r, step), Mathf.MoveTowards(color.g, to.g, step),
            Mathf.MoveTowards(color.b, to.b, step), Mathf.MoveTowards(color.a, to.a, step));
        if (text.color == to)
        {
            enabled = false;
            if (onFinish != null)
            {
                onFinish();
            }
        }
    }
}
