using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GALBENO.Manager
{
    /// <summary>
    /// Put on a button by BaseView: turns the pointer's click, press and release into its events.
    /// </summary>
    public class UIButtonEvent : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public Action onClick;
        public Action onPressDown;
        public Action onPressUp;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
            {
                onClick();
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onPressDown != null)
            {
                onPressDown();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onPressUp != null)
            {
                onPressUp();
            }
        }
    }
}
