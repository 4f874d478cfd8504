using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Turns its object by x, y and z degrees per second around each axis.
    /// </summary>
    public class RotatingObject : MonoBehaviour
    {
        public float x;
        public float y;
        public float z;

        private void Update()
        {
            this.transform.Rotate(new Vector3(x, y, z) * Time.deltaTime);
        }
    }
}
