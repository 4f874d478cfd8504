// Stand-in for Unity's UI ContentSizeFitter: a plain component written for this project; there is no layout, so it resizes nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ContentSizeFitter : UIBehaviour
    {
        protected ContentSizeFitter()
        {
        }

        public virtual void SetLayoutHorizontal()
        {
        }
    }
}
