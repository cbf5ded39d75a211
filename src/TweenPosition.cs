using System;
using UnityEngine;

/// <summary>
/// Moves a RectTransform's localPosition toward the target at speed units a second, then calls
/// onFinish once. A new Init replaces the running move and its onFinish.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    private RectTransform rect;
    private Vector3 to;
    private float speed;
    private Action onFinish;

    public void Init(RectTransform rect, Vector3 to, float speed, Action onFinish)
    {
        this.rect = rect;
        this.to = to;
        this.speed = speed;
        this.onFinish = onFinish;
        enabled = true;
    }

    void Update()
    {
        rect.localPosition = Vector3.MoveTowards(rect.localPosition, to, speed * Time.deltaTime);
        if (rect.localPosition == to)
        {
            enabled = false;
            if (onFinish != null)
            {
                onFinish();
            }
        }
    }
}
