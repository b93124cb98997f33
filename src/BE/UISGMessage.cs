/*
 * A single static message box: Show fills the title and text, keeps the callback and activates the
 * object. OK hides it before passing (int)MsgType.Ok, which is 0, to that callback, so a callback
 * that calls Show again leaves the new message visible.
 */
namespace BE
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public enum MsgType
    {
        Ok,
    }

    // The game's message box: a title, a message and an OK button.
    public class UISGMessage : MonoBehaviour
    {
        public static UISGMessage instance;
        public Text textTitle;
        public Text textMessage;
        UnityAction<int> result;

        void Awake()
        {
            instance = this;
        }

        public static void Show(string title, string message, MsgType type, UnityAction<int> result)
        {
            instance.textTitle.text = title;
            instance.textMessage.text = message;
            instance.result = result;
            instance.gameObject.SetActive(true);
        }

        public void OnButtonOk()
        {
            gameObject.SetActive(false);
            result((int)MsgType.Ok);
        }
    }
}
