// Stand-in for the Unity engine: the UI Text and Button, and UnityEvent; nothing is drawn.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// A click as the event system gives it: heard only while interactable and active
        /// </summary>
        public void Click()
        {
            if (interactable && gameObject.activeSelf)
            {
                onClick.Invoke();
            }
        }
    }
}
