// Stand-in for Unity's UI Mask: a plain component written for this project; it clips nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
        protected Mask()
        {
        }
    }
}
