/*
 * Moves a pickup sprite in diagonal straight lines inside the screen's safe area and bounces it
 * off the edges. SetScreenBounds computes the limits from the camera and the sprite size. Start
 * gives the Rigidbody2D a random diagonal launch. Each FixedUpdate bounces the sprite when it is
 * past a limit and still heading out, and LateUpdate relaunches it if it ever stops. Setting
 * isEaten switches off bouncing and relaunching, and all instances share one static lock object.
 */
using System;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class ArmeLoad : MonoBehaviour,ISpriteMoveLimited
    {
        private Camera camera;
        /// <summary>
        /// Static, so one lock is shared by every instance of this class rather than one per
        /// object.
        /// </summary>
        private readonly static object syncObj = new object();

        public ArmeEnum Type;       
        public int Vitesse;
        /// <summary>
        /// Velocity measured from the change in transform position between physics steps; the
        /// bounce reflects this value rather than rigidbody.velocity.
        /// </summary>
        private Vector3 velocity = new Vector3();
        /// <summary>
        /// Starts at the origin, so the first measurement is the distance from (0,0,0) divided by
        /// the step time.
        /// </summary>
        private Vector3 lastPosition = new Vector3();
        private Rigidbody2D rigidbody;
        /// <summary>
        /// Applied together with Vitesse and the step time; e.g. Vitesse 5 with a 0.02 s step gives
        /// 5 * 0.02 * 100 = 10 units per second on each axis.
        /// </summary>
        private float speedMultiplicator = 100.0f;
        public float minX { get; set; }
        public float maxX { get; set; }
        public float minY { get; set; }
        public float maxY { get; set; }
        public bool isEaten { get; set; }
        /// <summary>
        /// Static, so all instances draw from one generator.
        /// </summary>
        private static readonly System.Random _randomizer = new System.Random();

        void Start()
        {
            lock (syncObj)
            {
                if (camera == null)
                {
                    camera = Camera.main;
                }
                // Must be fetched before SetInitialVelocity, which does nothing while the
                // rigidbody is null.
                rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
                SetInitialVelocity();
            }
        }

        void FixedUpdate()
        {
            lock (syncObj)
            {
                if (!isEaten)
                {
                    MoveAround();
                }

                // Inside FixedUpdate Time.deltaTime equals the fixed step, so this is displacement
                // per second; e.g. a move of 0.2 in x during a 0.02 s step gives 10.
                velocity = (this.transform.position - lastPosition) / Time.deltaTime;
                lastPosition = this.transform.position;
                // Purely horizontal motion is turned diagonal by copying x into y, e.g. (3, 0)
                // becomes (3, 3) and (-3, 0) becomes (-3, -3); purely vertical motion is left as
                // is.
                if (rigidbody.velocity.x != 0 && rigidbody.velocity.y == 0)
                {
                    rigidbody.velocity = new Vector2(rigidbody.velocity.x, rigidbody.velocity.x);
                }
            }
        }

        /// <summary>
        /// Bounces only when the sprite is at or past a limit and its velocity points further out,
        /// so a sprite that has already turned back is left alone. Only one wall is handled per
        /// call, checked left, right, bottom, top, so a corner contact can take more than one step.
        /// </summary>
        private void MoveAround()
        {
            if (rigidbody != null)
            {
                if (((this.transform.position.x <= minX) && rigidbody.velocity.x < 0) ||
                    ((this.transform.position.x >= maxX) && rigidbody.velocity.x > 0) ||
                    ((this.transform.position.y <= minY) && rigidbody.velocity.y < 0) ||
                    ((this.transform.position.y >= maxY) && rigidbody.velocity.y > 0))
                {
                    if ((this.transform.position.x <= minX) && rigidbody.velocity.x < 0)
                    {
                        // Clamps x back into [minX, maxX] so the next step starts inside the
                        // limits.
                        this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x, minX, maxX), this.transform.position.y, this.transform.position.z);
                        Vector2 WallNormal = new Vector2(1, 0);
                        // Reflection about the wall normal flips the component pointing into the
                        // wall: a measured (-4, 2) at the left wall becomes (4, 2), normalized to
                        // about (0.89, 0.45). The speed is then rebuilt from Vitesse, so the
                        // outgoing speed does not depend on the measured one.
                        Vector2 direction = Vector2.Reflect(velocity, WallNormal).normalized;
                        rigidbody.velocity = direction * Vitesse * Time.deltaTime * speedMultiplicator;
                        return;
                    }
                    if ((this.transform.position.x >= maxX) && rigidbody.velocity.x > 0)
                    {
                        this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x, minX, maxX), this.transform.position.y, this.transform.position.z);
                        Vector2 WallNormal = new Vector2(-1, 0);
                        Vector2 direction = Vector2.Reflect(velocity, WallNormal).normalized;
                        rigidbody.velocity = direction * Vitesse * Time.deltaTime * speedMultiplicator;
                        return;
                    }
                    if ((this.transform.position.y <= minY) && rigidbody.velocity.y < 0)
                    {
                        this.transform.position = new Vector3(this.transform.position.x, Mathf.Clamp(this.transform.position.y, minY, maxY), this.transform.position.z);
                        Vector2 WallNormal = new Vector2(0, 1);
                        Vector2 direction = Vector2.Reflect(velocity, WallNormal).normalized;
                        rigidbody.velocity = direction * Vitesse * Time.deltaTime * speedMultiplicator;
                        return;
                    }
                    if ((this.transform.position.y >= maxY) && rigidbody.velocity.y > 0)
                    {
                        this.transform.position = new Vector3(this.transform.position.x, Mathf.Clamp(this.transform.position.y, minY, maxY), this.transform.position.z);
                        Vector2 WallNormal = new Vector2(0, -1);
                        Vector2 direction = Vector2.Reflect(velocity, WallNormal).normalized;
                        rigidbody.velocity = direction * Vitesse * Time.deltaTime * speedMultiplicator;
                    }
                }
            }
        }

        /// <summary>
        /// Relaunches only on a velocity of exactly zero, e.g. after a bounce whose measured
        /// velocity was zero and so normalized to zero.
        /// </summary>
        void LateUpdate()
        {
            if (!isEaten)
            {
                if (rigidbody != null)
                {
                    if (rigidbody.velocity == Vector2.zero)
                    {
                        SetInitialVelocity();
                    }
                }
            }
        }

        private void SetInitialVelocity()
        {
            // Next(-1, 1) excludes its upper bound, so it returns -1 or 0, and the 0 becomes 1:
            // each axis ends as -1 or 1, giving one of four diagonals.
            float x = _randomizer.Next(-1, 1);
            if (x == 0)
            {
                x = 1f;
            }
            float y = _randomizer.Next(-1, 1);
            if (y == 0)
            {
                y = 1f;
            }

            if (rigidbody != null)
            {
                // Uses the fixed step so the launch speed is the same whether this is called from
                // Start or from LateUpdate.
                rigidbody.velocity = new Vector2(x, y) * Vitesse * Time.fixedDeltaTime * speedMultiplicator;
            }
        }

        /// <summary>
        /// Limits keep the sprite's edges, not just its centre, inside the safe area: each bound is
        /// the safe-area edge in world units moved inward by half the sprite's size. E.g. a left
        /// edge at world x -8 and a sprite 1 unit wide give minX = -7.5. Without a SpriteRenderer
        /// the limits are left unchanged.
        /// </summary>
        public void SetScreenBounds(UnityEngine.GameObject uiBarPanel = null, UnityEngine.GameObject bonusBarPanel = null, UnityEngine.GameObject glidyFrog = null, bool isDegagezLesMouchesStage = false)
        {
            UIManager.Instance.SetUiLimitsForSprites();

            if (camera == null)
            {
                camera = Camera.main;
            }

            var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                var sizeObject = spriteRenderer.bounds;

                // Each axis is converted separately and only that coordinate of the result is
                // kept.
                minX = camera.ScreenToWorldPoint(new Vector3(Screen.safeArea.xMin, 0, 0)).x + (sizeObject.size.x / 2.0f);
                maxX = camera.ScreenToWorldPoint(new Vector3(Screen.safeArea.xMax, 0, 0)).x - (sizeObject.size.x / 2.0f);

                minY = camera.ScreenToWorldPoint(new Vector3(0, Screen.safeArea.yMin, 0)).y + (sizeObject.size.y / 2.0f);
                maxY = camera.ScreenToWorldPoint(new Vector3(0, Screen.safeArea.yMax, 0)).y - (sizeObject.size.y / 2.0f);
            }
        }
    }
}
