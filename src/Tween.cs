using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween에 관련된 정적(Static) 클래스입니다.
///
/// 설명 :
///  -> Localposition이동, 텍스트 색상 및 값 변경.
///  -> 보간(Interpolation) 이동(최종 목표 지점으로 이동하는 보간).
/// </summary>
public static class Tween
{
    /// <summary>
    /// 트윈 포지션 함수. 
    /// </summary>
    /// <param name="rect">로컬 포지션을 조정할 RectTransform</param>
    /// <param name="to">시작점을 기준으로</param>
    /// <param name="speed">이동할 값 또는 속도 (1이 초당 1의 속도)</param>
    /// <param name="onFinish">종료 이닛</param>
    public static void TweenPosition(this RectTransform rect, Vector3 to, float speed, System.Action onFinish = null)
    {
        // A null RectTransform is ignored, so onFinish is never invoked in that case.
        if (rect == null) return;

        // Reusing a TweenPosition already on the GameObject means there is at most one per object,
        // so a second call re-initialises that one rather than running a second component
        // alongside it.
        TweenPosition tween = rect.gameObject.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = rect.gameObject.AddComponent<TweenPosition>();
        }
        // Each call passes the new target, speed and callback to the same component, so what
        // happens to the previous move and its onFinish is decided by TweenPosition.Init.
        tween.Init(rect, to, speed, onFinish);

    }

    /// <summary>
    /// 트윈 컬러 함수
    /// </summary>
    /// <param name="text">색상을 조정할 Text</param>
    /// <param name="to">목표 색상</param>
    /// <param name="speed">이동할 값 또는 속도 (1이 초당 1의 속도)</param>
    /// <param name="onFinish">종료 이닛</param>
    public static void TweenColor(this Text text, Color to, float speed, System.Action onFinish = null)
    {
        if (text == null) return;

        // As with position, one TweenColor per GameObject is reused across calls.
        TweenColor tween = text.gameObject.GetComponent<TweenColor>();
        if (tween == null)
        {
            tween = text.gameObject.AddComponent<TweenColor>();
        }
        tween.Init(text, to, speed, onFinish);
    }

    /// <summary>
    /// 트윈 밸류 함수.
    /// </summary>
    /// <param name="text">값을 표시할 Text</param>
    /// <param name="from">시작값</param>
    /// <param name="to">끝값</param>
    /// <param name="speed">이동할 값 또는 속도 (1이 초당 1의 속도)</param>
    /// <param name="onFinish">종료 이닛</param>
    public static void TweenValue(this Text text, float from, float to, float speed, System.Action onFinish = null)
    {
        if (text == null) return;

        // One TweenValue per GameObject is reused, so a new count re-initialises that component
        // with the new from value.
        TweenValue tween = text.gameObject.GetComponent<TweenValue>();
        if (tween == null)
        {
            tween = text.gameObject.AddComponent<TweenValue>();
        }
        tween.Init(text, from, to, speed, onFinish);
    }
}
