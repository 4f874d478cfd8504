/*
 * Waits until the FullwidthSprite on the same object reports fullwidthed, then sets a
 * Rigidbody2D's velocity once from xvel and yvel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class ScrollingObject : MonoBehaviour {
        Rigidbody2D rigidbody;

        public float xvel;
        public float yvel;

        FullwidthSprite fssprite;

        IEnumerator Start()
        {
            fssprite = this.gameObject.GetComponent<FullwidthSprite>();
            yield return new WaitUntil(() => fssprite.fullwidthed);

            // Unity's bool conversion makes this false when no Rigidbody2D exists, so the object
            // does not move.
            if (rigidbody = this.gameObject.GetComponent<Rigidbody2D>())
            {
                rigidbody.velocity = new Vector2(xvel, yvel);
            }
        }
    }
}
