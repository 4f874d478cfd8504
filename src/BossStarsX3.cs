using UnityEngine;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Star burst driven by a frame counter rather than time, so its speed follows the frame rate.
    /// </summary>
    public class BossStarsX3 : MonoBehaviour
    {
        const int INIT = 0;
        int counter;

        public RectTransform rt;
        public Image img;

        float anchorminx;
        float anchorminy;
        float anchormaxx;
        float anchormaxy;
        bool isRed = false;

        bool shown = false;

        private static readonly object syncLock = new object();

        void Awake()
        {
            lock (syncLock) // Initialisation protected from multi thread
            {
                counter = INIT;
                shown = false;
            }
        }

        private void OnEnable()
        {
            lock (syncLock) // Initialisation protected from multi thread
            {
                counter = INIT;
                shown = false;
            }
        }

        void Start()
        {
            lock (syncLock) // Initialisation protected from multi thread
            {

            }
        }

        void Update()
        {
            lock (syncLock) // Animation protected from multi thread
            {
                if (counter == INIT)
                {
                    anchorminx = 0.5f;
                    anchorminy = 0.5f;
                    anchormaxx = 0.5f;
                    anchormaxy = 0.5f;
                    // The rotation is reset here; with counter at INIT this runs on the first frame
                    // after enable and on each 100-frame restart.
                    rt.localRotation = Quaternion.identity;
                    img.color = Color.white;
                    isRed = false;
                }

                // Every third frame the anchors widen by 0.05 per side until anchorMax.x reaches
                // 1, which takes about 10 steps (0.5 to 1.0), so roughly 30 frames.
                if ((counter > INIT) && (rt.anchorMax.x < 1) && (counter % 3 == 0) && (!shown))
                {
                    anchorminx -= 0.05f;
                    anchorminy -= 0.05f;
                    anchormaxx += 0.05f;
                    anchormaxy += 0.05f;
                }

                // Anchors are written every frame, so the values reset at INIT take effect
                // immediately.
                rt.anchorMin = new Vector2(anchorminx, anchorminy);
                rt.anchorMax = new Vector2(anchormaxx, anchormaxy);

                // The color swaps every fifth frame, giving 19 swaps over the 100-frame cycle.
                if ((counter > INIT) && (counter % 5 == 0))
                {
                    img.color = (isRed) ? Color.red : Color.white;
                    isRed = !isRed;
                }

                // Once fully grown the burst spins 30 degrees per frame, so 12 frames make a full
                // turn; the first spin happens on the same frame as the last growth step.
                if ((counter > INIT) && (rt.anchorMax.x >= 1) && (!shown))
                {
                    rt.Rotate(0f, 0f, 30f);
                }

                counter++;

                // Clamp
                if (counter == 100)
                {
                    counter = INIT;
                    shown = true;
                }
            }

        }
    }
}
