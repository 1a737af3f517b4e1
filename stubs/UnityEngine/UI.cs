// Stand-in for the Unity engine, written here: UI graphics and buttons, the event system and
// UnityEvent. Nothing is drawn; the host reads the state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct UIVertex { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        protected virtual void OnFillVBO(List<UIVertex> vbo) { }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() { current = this; }

        void OnDisable()
        {
            if (current == this) current = null;
        }

        /// <summary>True when the touch with that id lies on an active object that has a Graphic.</summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return Input.touches.Any(t => t.fingerId == pointerId && t.target != null && t.target.activeInHierarchy
                && t.target.GetComponent<UI.Graphic>() != null);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Listeners are kept as data, so a copied prefab's listeners call the copies.</summary>
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (var call in calls.ToList()) call();
        }
    }
}
