using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Peut override le script Fullheightened fait par un autre dev, vu que ce dernier ne gere pas
    /// bien la camera orthographique (souvent utilisee pour la 2D)
    /// </summary>
    public class FullwidthSprite : MonoBehaviour
    {

        private new Camera camera;
        private static readonly object syncobj = new object();
        internal bool fullwidthed;

        // Use this for initialization
        void Start()
        {
            lock (syncobj)
            {
                camera = Camera.main;
                if (!fullwidthed)
                {
                    SetFullwidth();
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            lock (syncobj)
            {
                if (!fullwidthed)
                {
                    SetFullwidth();
                }
            }
        }

        internal void SetFullwidth()
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            // With no sprite yet, fullwidthed stays false and Update tries again.
            if (sr != null && sr.sprite != null)
            {
                Vector2 size = sr.sprite.bounds.size;

                // The visible width is 2 × orthographicSize × aspect, plus one extra world unit.
                // For example, a size of 5 at 16:9 gives about 17.78 + 1 = 18.78 units.
                var worldScreenWidth = camera.orthographicSize * 2f * camera.aspect + 1f;

                float scaleWidth = worldScreenWidth / size.x;
                // The scale is multiplied so its proportions stay, and divided by the current x
                // scale so the width fills the screen. The fullwidthed flag keeps this from
                // running twice.
                transform.localScale *= scaleWidth / transform.localScale.x;

                fullwidthed = true;
            }
        }
    }
}
