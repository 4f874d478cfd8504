using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Carries a value on a scene object, such as the level that a button buys.
    /// </summary>
    public class DataTag : MonoBehaviour
    {
        public string value1;
    }
}
