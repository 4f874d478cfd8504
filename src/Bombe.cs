/*
 * Drops a bomb straight down from the top edge of the safe area, at either the frog's current
 * screen x or a preset x, and destroys it once no camera renders it.
 */
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class Bombe : MonoBehaviour
    {
        private Rigidbody2D rigidbody;
        /// <summary>
        /// Set this and wantedScreenXPosition right after instantiating, before Start runs;
        /// otherwise the frog's position is used.
        /// </summary>
        internal bool fixedXPosition = false;
        internal float wantedScreenXPosition;

        void Start()
        {
            rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
            if (!fixedXPosition)
            {
                Vector3 screenPosition = new Vector3(RobotFrog.Instance.currentXScreenPosition, Screen.safeArea.yMax);
                this.transform.position = Helpers.ScreenToWorldPosition2D(screenPosition);
            }
            else
            {
                Vector3 screenPosition = new Vector3(wantedScreenXPosition, Screen.safeArea.yMax);
                this.transform.position = Helpers.ScreenToWorldPosition2D(screenPosition);
            }
            rigidbody.velocity = new Vector2(0, -20f);
        }

        void OnBecameInvisible()
        {
            Destroy(this.gameObject);
        }
    }
}
