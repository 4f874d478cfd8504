/*
 * Keeps a bonus sprite drifting diagonally inside the screen's safe area, bouncing it off each
 * edge. SetScreenBounds fixes the limits from the camera and the sprite's bounds, and Start
 * launches the Rigidbody2D in a random diagonal. FixedUpdate measures the actual velocity and
 * bounces on an outward-moving edge contact, while LateUpdate relaunches a stopped sprite. Setting
 * isEaten stops bouncing and relaunching, and every instance locks on the same static object.
 */
using UnityEngine;
namespace FenviTor.ArmedFlyingRobotFrog
{
    public class Bonus : MonoBehaviour, ISpriteMoveLimited
    {
        private Camera camera;
        /// <summary>
        /// Static, so every Bonus shares this one lock.
        /// </summary>
        private static readonly object syncObj = new object();

        public BonusEnum TypeBonus;
        public int Vitesse;
        /// <summary>
        /// Speed measured from the position change per physics step; bounces are reflected from
        /// this, not from rigidbody.velocity.
        /// </summary>
        private Vector3 velocity = new Vector3();
        /// <summary>
        /// Starts at the origin, so the first measured velocity is the distance from (0,0,0) over
        /// one step.
        /// </summary>
        private Vector3 lastPosition = new Vector3();
        private Rigidbody2D rigidbody;
        /// <summary>
        /// Multiplies Vitesse and the step time: Vitesse 3 with a 0.02 s step gives 3 * 0.02 * 100
        /// = 6 per axis.
        /// </summary>
        private float speedMultiplicator = 100.0f;
        public float minX { get; set; }
        public float maxX { get; set; }
        public float minY { get; set; }
        public float maxY { get; set; }
        public bool isEaten { get; set; }
        /// <summary>
        /// One generator shared by all bonuses.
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
                // Must be set before SetInitialVelocity, which skips a null rigidbody.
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

                // Time.deltaTime reads as the fixed step inside FixedUpdate, so a move of 0.1 in y
                // over 0.02 s measures 5.
                velocity = (this.transform.position - lastPosition) / Time.deltaTime;
                lastPosition = this.transform.position;
                // Motion along x only gets y set equal to x, e.g. (-2, 0) becomes (-2, -2); motion
                // along y only is not changed.
                if (rigidbody.velocity.x != 0 && rigidbody.velocity.y == 0)
                {
                    rigidbody.velocity = new Vector2(rigidbody.velocity.x, rigidbody.velocity.x);
                }
            }
        }

        /// <summary>
        /// Acts only when a limit is reached while the rigidbody still moves past it; a sprite
        /// already heading back inside is ignored. The checks run left, right, bottom, top and stop
        /// at the first match, so a corner can take more than one step to resolve.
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
                        // Pulls x back within [minX, maxX] before reflecting.
                        this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x, minX, maxX), this.transform.position.y, this.transform.position.z);
                        Vector2 WallNormal = new Vector2(1, 0);
                        // Reflecting a measured (-4, 2) on the left wall, normal (1, 0), gives (4,
                        // 2), normalized to about (0.89, 0.45); the new speed then comes from
                        // Vitesse alone.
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
        /// Runs after physics; a velocity of exactly zero, e.g. from normalizing a zero measured
        /// velocity, gets a fresh random launch unless the bonus is eaten.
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
            // Next(-1, 1) gives -1 or 0, and 0 is changed to 1, so each axis is -1 or 1 and the
            // launch is one of four diagonals.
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
                // The fixed step keeps the launch speed the same from Start and from LateUpdate.
                rigidbody.velocity = new Vector2(x, y) * Vitesse * Time.fixedDeltaTime * speedMultiplicator;
            }
        }

        /// <summary>
        /// Each limit is the safe-area edge in world units pulled inward by half the sprite size,
        /// so the whole sprite stays inside the safe area. With a top edge at world y 5 and a
        /// sprite 2 units tall, maxY is 4. Without a SpriteRenderer the limits keep their previous
        /// values.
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

                // Converts one screen axis at a time and keeps only that coordinate.
                minX = camera.ScreenToWorldPoint(new Vector3(Screen.safeArea.xMin, 0, 0)).x + (sizeObject.size.x / 2.0f);
                maxX = camera.ScreenToWorldPoint(new Vector3(Screen.safeArea.xMax, 0, 0)).x - (sizeObject.size.x / 2.0f);

                minY = camera.ScreenToWorldPoint(new Vector3(0, Screen.safeArea.yMin, 0)).y + (sizeObject.size.y / 2.0f);
                maxY = camera.ScreenToWorldPoint(new Vector3(0, Screen.safeArea.yMax, 0)).y - (sizeObject.size.y / 2.0f);
            }
        }
    }
}
