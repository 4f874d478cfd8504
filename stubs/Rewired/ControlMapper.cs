// Stand-in for the Rewired input plug-in: a plain input source fed by the host program, written for this project.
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

        public bool isOpen => open;
        public ControlsLanguageData language { get; set; }

        public void Open()
        {
            if (open) return;
            open = true;
        }

        public void Close(bool save)
        {
            if (!open) return;
            open = false;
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
