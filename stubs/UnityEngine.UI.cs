// Stand-in for Unity's UI, EventSystems and SceneManagement modules: plain holders of their values,
// buttons and toggles that take taps, and scene loading through the player loop's builders.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class VertexHelper
    {
        public int currentVertCount;
        public void Clear() { currentVertCount = 0; }
    }

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
        /// <summary>
        /// Does nothing here; Unity's Image resizes its rect to the sprite's size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 40;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public Action onClick;
        /// <summary>
        /// Invokes onClick even when interactable is false; Unity ignores clicks on a
        /// non-interactable or inactive button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick?.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField] bool isOnValue;
        public Action<Toggle> onValueChanged;
        public bool isOn
        {
            get { return isOnValue; }
            set { if (isOnValue == value) return; isOnValue = value; onValueChanged?.Invoke(this); }
        }
        /// <summary>
        /// A tap only turns the toggle on here; Unity's flips it, turning it off as well unless its
        /// group forbids that.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { isOn = true; }
    }

    public class Slider : Selectable
    {
        public float minValue = 0;
        public float maxValue = 1;
        [SerializeField] float valueField;
        public float value { get { return valueField; } set { valueField = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }

    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.QueueLoad(sceneName, new AsyncOperation()); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.QueueLoad(sceneName, op);
            return op;
        }
    }
}
