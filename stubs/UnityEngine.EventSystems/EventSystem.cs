// Stand-in for Unity's EventSystem: it keeps the selected UI object, written for this project; there is no pointer or input module.
// As in Unity, current is the first EventSystem enabled among those still enabled.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        private GameObject m_CurrentSelected;

        protected EventSystem()
        {
        }

        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(e => e == null || !e.isActiveAndEnabled);
                if (s_EventSystems.Count == 0)
                {
                    // Found before its OnEnable ran (or without one): adopt it the way OnEnable would.
                    EventSystem found = FindObjectOfType<EventSystem>();
                    if (found == null || !found.isActiveAndEnabled)
                    {
                        return null;
                    }
                    s_EventSystems.Add(found);
                }
                return s_EventSystems[0];
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            m_CurrentSelected = selected;
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        protected virtual void OnEnable()
        {
            if (!s_EventSystems.Contains(this))
            {
                s_EventSystems.Add(this);
            }
        }

        protected virtual void OnDisable()
        {
            s_EventSystems.Remove(this);
        }
    }
}
