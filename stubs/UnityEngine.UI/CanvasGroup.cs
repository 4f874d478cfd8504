// Stand-in for Unity's CanvasGroup (UnityEngine namespace, kept with the UI stand-ins): a plain component written for this project.
// Selectable.IsInteractable reads interactable and ignoreParentGroups.

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float m_Alpha = 1f;
        private bool m_Interactable = true;
        private bool m_IgnoreParentGroups;

        public CanvasGroup()
        {
        }

        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
    }
}
