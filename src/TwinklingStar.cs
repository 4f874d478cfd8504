/*
 * Alternates the attached UI Image between its starting colour and magenta while twinkle is set,
 * and Inanimate stops that and puts the starting colour back. Start captures the Image and its
 * colour first, and all three methods run their bodies under one shared lock.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Star can twinkle and inanimate.
    /// With lock to avoid problems when destroyed (usually by game leaving).
    /// </summary>
    public class TwinklingStar : MonoBehaviour
    {
        /// <summary>
        /// Set by other code to start blinking; Update checks it every frame.
        /// </summary>
        internal bool twinkle;
        private readonly object syncObj = new();
        /// <summary>
        /// Records whether magenta is showing, so the next toggle knows which colour to set.
        /// </summary>
        private bool twinkled;
        private Image star;
        private Color initialColor;
        private float twinkleCounter;

        // Start is called before the first frame update
        private void Start()
        {
            lock (syncObj)
            {
                star = this.gameObject.GetComponent<Image>();
                if (star != null)
                {
                    initialColor = star.color;
                }
            }
        }

        private void Update()
        {
            lock (syncObj)
            {
                if (twinkle)
                {
                    twinkleCounter += Time.deltaTime;
                    // The counter sums scaled time while the threshold scales too, so toggles come
                    // about every 0.2 s of real time: at timeScale 2, frames add twice as much
                    // against a 0.4 threshold.
                    if (twinkleCounter >= 0.2f * Time.timeScale)
                    {
                        twinkleCounter = 0f;
                        if (twinkled)
                        {
                            star.color = initialColor;
                            twinkled = false;
                        }
                        else
                        {
                            star.color = Color.magenta;
                            twinkled = true;
                        }
                    }
                }
            }
        }

        internal void Inanimate()
        {
            lock (syncObj)
            {
                twinkle = false;
                // Cleared as well so a later restart begins by turning magenta.
                twinkled = false;
                if (star != null)
                {
                    star.color = initialColor;
                }
            }
        }
    }
}
