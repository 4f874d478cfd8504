// Stand-in for the Rewired input plug-in: a plain input source fed by the host program, written for this project.
using System;
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
    /// <summary>
    /// The controls remapping screen, reduced to its open/closed state and its label language. No
    /// screen is drawn. While open, a press of the "UICancel" action closes it.
    /// </summary>
    public class ControlMapper : MonoBehaviour
    {
        private const string CancelAction = "UICancel";
        private bool open;

        public event Action ScreenOpenedEvent;
        public event Action ScreenClosedEvent;

        public bool isOpen => open;
        public ControlsLanguageData language { get; set; }

        public void Open()
        {
            if (open) return;
            open = true;
            ScreenOpenedEvent?.Invoke();
        }

        public void Close(bool save)
        {
            if (!open) return;
            open = false;
            ScreenClosedEvent?.Invoke();
        }

        private void Update()
        {
            if (open && ReInput.players.GetPlayer(0).GetButtonDown(CancelAction)) Close(true);
        }
    }

    /// <summary>Label set for the remapping screen.</summary>
    public class ControlsLanguageData : ScriptableObject
    {
        public string language;
    }
}
