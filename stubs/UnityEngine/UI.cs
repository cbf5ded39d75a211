// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): the
// components the scripts use, and a Text's mesh, one quad a character, that its mesh effects modify.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = "";

        /// <summary>
        /// Lays one 10 by 10 quad a character, '\n' included, left to right, a line 20 below the
        /// one before, then lets the mesh effects on the object modify it, as a rebuild does.
        /// </summary>
        public List<UIVertex> BuildMesh()
        {
            var vh = new VertexHelper();
            float x = 0, y = 0;
            foreach (char c in text)
            {
                foreach (var corner in new[] { new Vector3(0, 0, 0), new Vector3(0, 10, 0), new Vector3(10, 10, 0), new Vector3(10, 0, 0) })
                {
                    vh.vertices.Add(new UIVertex { position = new Vector3(x, y, 0) + corner });
                }
                x = c == '\n' ? 0 : x + 10;
                y = c == '\n' ? y - 20 : y;
            }
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
            {
                effect.ModifyMesh(vh);
            }
            return vh.vertices;
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call)
            {
                listeners += call;
            }

            public void Invoke()
            {
                listeners?.Invoke();
            }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
    }

    /// <summary>Four vertices a quad; the stream gives six a quad, in the order 0,1,2,2,3,0.</summary>
    public class VertexHelper
    {
        internal readonly List<UIVertex> vertices = new List<UIVertex>();

        public int currentVertCount
        {
            get { return vertices.Count; }
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            for (int quad = 0; quad < vertices.Count; quad += 4)
            {
                foreach (int corner in new[] { 0, 1, 2, 2, 3, 0 })
                {
                    stream.Add(vertices[quad + corner]);
                }
            }
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            vertices[i] = vertex;
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
