using System;
using GALBENO.Manager;
using UnityEngine;

namespace GALBENO.Core.Base
{
    /// <summary>
    /// Base of the views: wires a button's click, press down and press up to a callback that gets
    /// the button and the sender given here. A null button is ignored.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        public void AddButtonEvent(GameObject button, Action<GameObject, object> callback, object sender = null)
        {
            if (button != null)
            {
                GetButtonEvent(button).onClick += () => callback(button, sender);
            }
        }

        public void AddButtonPressDownEvent(GameObject button, Action<GameObject, object> callback, object sender = null)
        {
            if (button != null)
            {
                GetButtonEvent(button).onPressDown += () => callback(button, sender);
            }
        }

        public void AddButtonPressUpEvent(GameObject button, Action<GameObject, object> callback, object sender = null)
        {
            if (button != null)
            {
                GetButtonEvent(button).onPressUp += () => callback(button, sender);
            }
        }

        static UIButtonEvent GetButtonEvent(GameObject button)
        {
            UIButtonEvent buttonEvent = button.GetComponent<UIButtonEvent>();
            if (buttonEvent == null)
            {
                buttonEvent = button.AddComponent<UIButtonEvent>();
            }
            return buttonEvent;
        }
    }
}
