// Stand-in for Unity's UI Selectable: a plain control base written for this project; it draws nothing.
// As in Unity, a control is interactable only if its own flag is set and no enabled CanvasGroup on
// it or its parents (up to one with ignoreParentGroups) has interactable off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;
        private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        private Graphic m_TargetGraphic;

        protected Selectable()
        {
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value)
                {
                    return;
                }
                m_Interactable = value;
                // Unity drops the selection when the selected control stops being interactable.
                if (!m_Interactable)
                {
                    EventSystem eventSystem = EventSystem.current;
                    if (eventSystem != null && eventSystem.currentSelectedGameObject == gameObject)
                    {
                        eventSystem.SetSelectedGameObject(null);
                    }
                }
            }
        }

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable && ParentGroupAllowsInteraction();
        }

        private bool ParentGroupAllowsInteraction()
        {
            Transform t = transform;
            while (t != null)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        return true;
                    }
                }
                t = t.parent;
            }
            return true;
        }

        public virtual void Select()
        {
            EventSystem eventSystem = EventSystem.current;
            if (eventSystem == null)
            {
                return;
            }
            eventSystem.SetSelectedGameObject(gameObject);
        }
    }
}
