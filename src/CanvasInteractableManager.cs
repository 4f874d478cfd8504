using UnityEngine;
using Rewired.UI.ControlMapper;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class CanvasInteractableManager : Singleton<CanvasInteractableManager>
    {
        public CanvasGroup canvasMenu;
        public ControlMapper controlMapper;

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // The menu is locked while the Rewired control mapper is open and unlocked when it
            // closes; the interactable checks avoid rewriting the value every frame.
            if (controlMapper != null && controlMapper.isOpen && canvasMenu.interactable) {
                canvasMenu.interactable = false;
            } else if (controlMapper != null && !controlMapper.isOpen && !canvasMenu.interactable) {
                canvasMenu.interactable = true;
            }
        }
    }

}
