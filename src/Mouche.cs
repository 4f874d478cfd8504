/*
 * Runs one enemy fly: its random drift, its descent or path-following, its shots at the frog, and
 * the damage it takes until it falls and is deactivated. Start caches components, picks the idle
 * sound and, for the first fly only, fills a static table of -1/0/+1 steps that every fly reads at
 * its own offset. FixedUpdate and Update switch the body between kinematic and physics control
 * depending on whether any object tagged "BombePackante" exists. Trigger, particle and bomb hits
 * all reach TakeDamage, whose falling animation sets CanBeDestroyed so the waiting hit coroutine
 * can deactivate the object. SetScreenBounds must run first to supply the clamp limits used by the
 * drift.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class Mouche : MonoBehaviour, ISpriteMoveLimited
    {
        /// <summary>
        /// Taken from Camera.main in Start or SetScreenBounds when unset; OnBecameInvisible only
        /// checks it for null.
        /// </summary>
        private Camera camera;
        /// <summary>
        /// World-space clamp limits for the random drift in Update, filled by SetScreenBounds.
        /// </summary>
        public float minX { get; set; }
        public float maxX { get; set; }
        public float minY { get; set; }
        public float maxY { get; set; }
        /// <summary>
        /// Set on death (at once for ordinary flies, after the fall for bosses); it blocks trigger
        /// hits, path following, shooting and the kinematic switching.
        /// </summary>
        public bool isEaten { get; set; }
        public MouchesEnum TypeMouche;
        /// <summary>
        /// Score added to killedOpponents on death, except for ordinary flies in the
        /// clear-the-flies stage, which add 1.
        /// </summary>
        public float ResistanceInitiale;
        /// <summary>
        /// Remaining hit points; reaching zero or below in TakeDamage starts the fall.
        /// </summary>
        public float ResistanceActuelle;
        public float Vitesse;
        public bool toxic;
        /// <summary>
        /// Two minY candidates computed by SetScreenBounds: the first is used by bosses and the
        /// clear-the-flies stage, the second otherwise.
        /// </summary>
        internal float minYisDegagezLesMouchesStage;
        internal float minYclassicStage;
        internal Rigidbody2D rigidbody;

        private Collider2D collider;
        private SpriteRenderer sr;
        internal bool canBeEaten;
        public bool isBoss;
        /// <summary>
        /// FixedUpdate only pushes the fly downward while this is set.
        /// </summary>
        internal bool isActivated;

        /// <summary>
        /// False while AnimateFallingFly runs and true when it ends; the hit coroutines wait on it
        /// before deactivating the object.
        /// </summary>
        internal bool CanBeDestroyed;
        /// <summary>
        /// Set when the fall starts; it keeps the fly out of the kinematic switching in FixedUpdate
        /// and Update.
        /// </summary>
        internal bool isFalling;
        /// <summary>
        /// Set when the fly drops below the screen; it stops all movement and shooting.
        /// </summary>
        internal bool isLost;

        #region PROUT

        /// <summary>
        /// Clip names matched against the attached AudioSources in Start to pick the hit sound and
        /// the boss or normal idle sound.
        /// </summary>
        private const string TOUCHED_AUDIO_FILE = "prout";
        private const string IDLE_AUDIO_FILE = "sf_mouche_01";
        private const string BOSS_AUDIO_FILE = "sf_guepe";

        private AudioSource touchedaudioSource;
        private AudioSource idleaudioSource;

        #endregion PROUT

        /// <summary>
        /// Offset into the shared step table; flies with different values read different step
        /// sequences.
        /// </summary>
        internal int moucheRndNumber;
        /// <summary>
        /// Grows by two each Update (one read per axis) and is reset once it passes
        /// maxClampCounter.
        /// </summary>
        private int moucheRndCounter;

        /// <summary>
        /// Effect objects shown on hit or death; impact effects are switched off and then on so
        /// they re-activate even if already active.
        /// </summary>
        internal SpriteRenderer maleficeSR;
        internal GameObject fumeeMoucheAbattue;
        internal GameObject fumeeToxique;
        internal GameObject bulletDeMouche;
        internal GameObject impactDeBalle;
        internal GameObject impactDeFlammes;
        internal GameObject impactDeLaser;
        internal GameObject impactDeSlash;
        internal GameObject mortDeBoss;

        /// <summary>
        /// While set, the fly follows fileIndiennePath instead of falling; it is cleared as soon as
        /// a "BombePackante" object exists.
        /// </summary>
        internal bool isFileMouche;
        internal bool isLeaderFileMouche;

        /// <summary>
        /// Index of the waypoint being approached; 0 means the path has not started or has just
        /// wrapped.
        /// </summary>
        private int destPoint = 0;
        /// <summary>
        /// Length of the current segment, used to make progress per step inversely proportional to
        /// distance.
        /// </summary>
        private float distanceACouvrir = 0;
        /// <summary>
        /// Progress from 0 to 1 along the current segment; reaching 1 moves on to the next
        /// waypoint.
        /// </summary>
        private float distanceProgressCounter = 0;
        internal Vector3[] fileIndiennePath;

        /// <summary>
        /// Set on quit or destroy so Update, OnBecameInvisible, TakeDamage and the coroutines
        /// return early.
        /// </summary>
        private bool m_ShuttingDown;

        private void OnApplicationQuit()
        {
            m_ShuttingDown = true;
        }

        private void OnDestroy()
        {
            m_ShuttingDown = true;
        }

        #region Mouvement aléatoire
        /// <summary>
        /// Shared by all flies, as is the lock object.
        /// </summary>
        private static readonly System.Random _randomizer = new System.Random();
        private static readonly object syncObj = new object();
        /// <summary>
        /// Table size; the counter reset bound is twice this, and the modulo in Update wraps the
        /// index back into the table.
        /// </summary>
        private const int maxRndMvt = 6000;
        private const int maxClampCounter = 12000;
        private const int zero = 0;
        /// <summary>
        /// Built once by the first fly to start, then read by every fly.
        /// </summary>
        private static int[] rndMvt;
        #endregion Mouvement aléatoire
        private void Start()
        {
            lock (syncObj)
            {
                if (camera == null)
                { camera = Camera.main; }
                rigidbody = gameObject.GetComponent<Rigidbody2D>();
                collider = gameObject.GetComponent<Collider2D>();
                sr = gameObject.GetComponent<SpriteRenderer>();

                // If several sources match the same role, the last one found is kept.
                AudioSource[] source = gameObject.GetComponents<AudioSource>();
                for (short fid = zero; source != null && fid < source.Length; ++fid)
                {
                    if (source[fid].clip.name.Equals(TOUCHED_AUDIO_FILE))
                    {
                        touchedaudioSource = source[fid]; // Affectation du son de coaxage
                    }
                    else if (isBoss && source[fid].clip.name.Equals(BOSS_AUDIO_FILE))
                    {
                        idleaudioSource = source[fid];  // Affectation du son du combat
                    }
                    else if (!isBoss && source[fid].clip.name.Equals(IDLE_AUDIO_FILE))
                    {
                        idleaudioSource = source[fid];  // Affectation du son du combat
                    }
                }
                // The idle sound starts later for larger z: z = 10 gives a 0.2 s delay.
                idleaudioSource.PlayDelayed(gameObject.transform.position.z / 50f);
                moucheRndCounter = zero;
                // Random.Next's upper bound is exclusive, so each entry is -1, 0 or +1.
                if(rndMvt == null)
                {
                    rndMvt = new int[maxRndMvt];
                    while (moucheRndCounter < maxRndMvt)
                    {
                        rndMvt[moucheRndCounter] = _randomizer.Next(-1, 2);
                        ++moucheRndCounter;
                    }
                    moucheRndCounter = zero;
                }
            }
        }

        private void FixedUpdate()
        {
            lock (syncObj)
            {
                // While a bomb object exists, physics takes over the body and path following is
                // abandoned.
                if (GameObject.FindGameObjectsWithTag("BombePackante").Length != 0 && rigidbody.isKinematic && !isLost && !isEaten && !isFalling)
                {
                    rigidbody.isKinematic = false;
                    isFileMouche = false;
                }
                else if (GameObject.FindGameObjectsWithTag("BombePackante").Length == 0 && !rigidbody.isKinematic && !isLost && !isEaten && !isFalling)
                {
                    gameObject.transform.rotation = Quaternion.identity;
                    rigidbody.AddForce(new Vector2(0f, -2f));
                    rigidbody.isKinematic = true;
                }
                else if (GameObject.FindGameObjectsWithTag("BombePackante").Length == 0 && gameObject.transform.rotation != Quaternion.identity && !isLost && !isEaten && !isFalling)
                {
                    gameObject.transform.rotation = Quaternion.identity;
                }

                if (!isLost && isActivated)
                {
                    // Speed is only set while the fly is not already moving down, so a set
                    // downward velocity is kept on later steps.
                    if (rigidbody.velocity.y >= 0.0f)
                    {
                        if (!Singleton<Deroulement>.Instance.jeuEnPause)
                        {
                            if (!isBoss)
                            {
                                if (!Singleton<Deroulement>.Instance.isDegagezLesMouchesStage)
                                {
                                    if (!isFileMouche)
                                    {
                                        if (GameObject.FindGameObjectsWithTag("BombePackante").Length == 0)
                                        {
                                            // Example: Vitesse 2, level 8, no boss level gives 2 +
                                            // 1 = 3; with a 0.02 step, 3 * 0.02 * 25 = 1.5, so y
                                            // velocity is -1.5. The clamp keeps at least -0.1.
                                            rigidbody.velocity = new Vector2(0f, Mathf.Clamp(
                                                -((
                                                Vitesse + (Singleton<Deroulement>.Instance.bossLevel ? Singleton<Deroulement>.Instance.level / 2f : Singleton<Deroulement>.Instance.level / 8f))
                                                *
                                                Time.deltaTime * 25f)
                                                , -25000f, -.1f));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        void Update()
        {
            lock (syncObj)
            {
                // Stops here once the object is quitting or destroyed.
                if (m_ShuttingDown)
                { return; }
                if (!isLost)
                {
                    if (!Singleton<Deroulement>.Instance.jeuEnPause)
                    {
                        // Same kinematic switching as FixedUpdate, repeated every rendered frame.
                        if (GameObject.FindGameObjectsWithTag("BombePackante").Length != 0 && rigidbody.isKinematic && !isLost && !isEaten && !isFalling)
                        {
                            rigidbody.isKinematic = false;
                            isFileMouche = false;
                        }
                        else if (GameObject.FindGameObjectsWithTag("BombePackante").Length == 0 && !rigidbody.isKinematic && !isLost && !isEaten && !isFalling)
                        {
                            gameObject.transform.rotation = Quaternion.identity;
                            rigidbody.AddForce(new Vector2(0f, -2f));
                            rigidbody.isKinematic = true;
                        }
                        else if (GameObject.FindGameObjectsWithTag("BombePackante").Length == 0 && gameObject.transform.rotation != Quaternion.identity && !isLost && !isEaten && !isFalling)
                        {
                            gameObject.transform.rotation = Quaternion.identity;
                        }

                        // Path following runs only on even frames and only while no bomb object
                        // exists.
                        if (isFileMouche && !isEaten && ResistanceActuelle > 0f && Time.frameCount % 2 == 0 && fileIndiennePath != null && fileIndiennePath.Length != 0 && GameObject.FindGameObjectsWithTag("BombePackante").Length == 0)
                        {
                            // Distance ratio per frame
                            if (destPoint == 0 || distanceProgressCounter >= 1f)
                            {
                                // On passe au point suivant
                                destPoint = (destPoint + 1) % fileIndiennePath.Length;

                                distanceProgressCounter = 0f;
                                // After a wrap nothing moves on this frame; the next even frame
                                // restarts at waypoint 1.
                                if (destPoint > 0)
                                {
                                    // On calcule la portion de chemin à couvrir
                                    distanceACouvrir = Vector3.Distance(fileIndiennePath[destPoint - 1], fileIndiennePath[destPoint]);
                                }
                            }
                            if (destPoint > 0)
                            {
                                // On incrémente le distanceProgressCounter selon la distance à couvrir
                                distanceProgressCounter += (Time.deltaTime / distanceACouvrir) * 8f;
                                // On avance entre les deux positions, d’une quantité en fonction du distanceProgressCounter
                                gameObject.transform.position = Vector3.Lerp(fileIndiennePath[destPoint - 1], fileIndiennePath[destPoint], Mathf.Clamp01(distanceProgressCounter));
                            }
                        }

                        if (rigidbody != null)
                        {
                            // Each axis adds -1, 0 or +1 times a speed, then is clamped into
                            // minX..maxX and minY..maxY.
                            if (Singleton<Deroulement>.Instance.isDegagezLesMouchesStage)
                                transform.position = new Vector3(
                                    Mathf.Clamp(transform.position.x + (rndMvt[(moucheRndNumber + ++moucheRndCounter) % maxRndMvt] * Time.fixedDeltaTime * 0.75f * Vitesse), minX, maxX),
                                    Mathf.Clamp(transform.position.y + (rndMvt[(moucheRndNumber + ++moucheRndCounter) % maxRndMvt] * Time.fixedDeltaTime * 0.75f * Vitesse), minY, maxY),
                                    transform.position.z);
                            else if (isBoss)
                                transform.position = new Vector3(
                                    Mathf.Clamp(transform.position.x + (rndMvt[(moucheRndNumber + ++moucheRndCounter) % maxRndMvt] * Time.deltaTime * Vitesse), minX, maxX),
                                    Mathf.Clamp(transform.position.y + (rndMvt[(moucheRndNumber + ++moucheRndCounter) % maxRndMvt] * Time.deltaTime * Vitesse), minY, maxY),
                                    transform.position.z);
                            else
                                transform.position = new Vector3(
                                    Mathf.Clamp(transform.position.x + (rndMvt[(moucheRndNumber + ++moucheRndCounter) % maxRndMvt] * Time.deltaTime * ((int)TypeMouche * 5 + 1)), minX, maxX),
                                    Mathf.Clamp(transform.position.y + (rndMvt[(moucheRndNumber + ++moucheRndCounter) % maxRndMvt] * Time.deltaTime * Vitesse), minY, maxY),
                                    transform.position.z);

                            // Example: offset 100 and counter 5999 read index 6099 % 6000 = 99.
                            if (moucheRndCounter > maxClampCounter)
                            { moucheRndCounter = zero; }
                        }

                        if (!isEaten && ResistanceActuelle > 0.0F)
                        {
                            // Only these fly types and the boss shoot at the frog.
                            if (TypeMouche == MouchesEnum.Mouche_003
                                || TypeMouche == MouchesEnum.Mouche_005
                                || TypeMouche == MouchesEnum.Mouche_006
                                || TypeMouche == MouchesEnum.Mouche_007)
                            {
                                if (Time.frameCount % 100 == 0)
                                {
                                    // Random.Next(-1, 1) returns -1 or 0, so half of these frames
                                    // fire: on average one shot every 200 frames.
                                    if (_randomizer.Next(-1, 1) == 0)
                                    {
                                        GameObject bullet = Instantiate(bulletDeMouche, gameObject.transform.position, Quaternion.identity);
                                        Rigidbody2D rigidbodybullet = bullet.GetComponent<Rigidbody2D>();
                                        // Aims at the frog; the bullet's up axis is turned to face
                                        // the same way.
                                        var direction = (Singleton<RobotFrog>.Instance.gameObject.transform.position - gameObject.transform.position).normalized;
                                        bullet.gameObject.transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
                                        var force = Constantes.munitionSpeed / 3f;
                                        bullet.SetActive(true);
                                        rigidbodybullet.velocity = direction * force;
                                        // Bullets that hit nothing are removed after 10 seconds.
                                        Destroy(bullet, 10f);
                                    }
                                }
                            }
                            else if (isBoss)
                            {
                                // The boss checks twice as often, with the same one-in-two chance.
                                if (Time.frameCount % 50 == 0)
                                {
                                    if (_randomizer.Next(-1, 1) == 0)
                                    {
                                        GameObject bullet = Instantiate(bulletDeMouche, gameObject.transform.position, Quaternion.identity);
                                        Rigidbody2D rigidbodybullet = bullet.GetComponent<Rigidbody2D>();
                                        var direction = (Singleton<RobotFrog>.Instance.gameObject.transform.position - gameObject.transform.position).normalized;
                                        bullet.gameObject.transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
                                        var force = Constantes.munitionSpeed / 3f;
                                        bullet.SetActive(true);
                                        rigidbodybullet.velocity = direction * force;
                                        Destroy(bullet, 10f);
                                    }
                                }
                            }
                        }
                    }
                }
                // Keeps the idle sound in step with the game's pause state.
                if (Singleton<Deroulement>.Instance.jeuEnPause && idleaudioSource != null && idleaudioSource.isPlaying)
                { idleaudioSource.Pause(); }
                else if (!Singleton<Deroulement>.Instance.jeuEnPause && idleaudioSource != null && !idleaudioSource.isPlaying)
                { idleaudioSource.UnPause(); }
                // Makes the sprite face the frog: flipX is true when the frog is at or to the
                // right of the fly.
                if (TypeMouche != MouchesEnum.Mouche_Boss_007 && null != sr)
                {
                    if (sr.flipX && Singleton<RobotFrog>.Instance.gameObject.transform.position.x < gameObject.transform.position.x)
                    {
                        sr.flipX = false;
                        return;
                    }
                    else if (!sr.flipX && Singleton<RobotFrog>.Instance.gameObject.transform.position.x >= gameObject.transform.position.x)
                    {
                        sr.flipX = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the fly as lost only when it leaves through the bottom of the safe area; flies
        /// leaving by the sides or top stay active.
        /// </summary>
        private void OnBecameInvisible()
        {
            lock (syncObj)
            {
                if (m_ShuttingDown)
                { return; }
                try
                {
                    if (null != transform)
                    {
                        if (camera != null && !isLost && !isEaten)
                        {
                            var v3Pos = Helpers.WorldToScreenPosition2D(transform.position);
                            if (null != Singleton<Deroulement>.Instance && !Singleton<Deroulement>.Instance.jeuEnPause && !isBoss && v3Pos.y < Screen.safeArea.yMin)
                            {
                                if (null != idleaudioSource)
                                {
                                    idleaudioSource.Stop();
                                }

                                isLost = true;
                                enabled = false;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("#### com.FenviTor.TerminafrogHellOWorld Exception dans Mouche.OnBecameInvisible");
                    Debug.LogException(e);
                    isLost = true;
                    enabled = false;
                } 
            }
        }

        #region Gestion des dégâts

        /// <summary>
        /// Munitions and the player hit the fly here; the effect shown depends on the collider's
        /// name prefix or tag.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D collision)
        {
            lock (syncObj)
            {
                if (!isEaten && ResistanceActuelle >= 0)
                {
                    if (collision.tag.Equals("munition") || collision.tag.Equals("Player"))
                    {
                        if (ResistanceActuelle >= 0)
                        {
                            if (collision.gameObject.name.StartsWith("bullet"))
                            {
                                impactDeBalle.transform.position = collision.gameObject.transform.position;
                                impactDeBalle.SetActive(false);
                                impactDeBalle.SetActive(true);
                            }
                            else if (collision.gameObject.name.StartsWith("laser"))
                            {
                                impactDeLaser.SetActive(false);
                                impactDeLaser.SetActive(true);
                            }
                            else if (collision.tag.Equals("Player"))
                            {
                                impactDeSlash.transform.position = collision.gameObject.transform.position;
                                impactDeSlash.SetActive(false);
                                impactDeSlash.SetActive(true);
                            }
                        }
                        // FrappeMouche reads a Munition component from the colliding object, the
                        // player included.
                        StartCoroutine("FrappeMouche", collision.gameObject);
                    }
                }
            }
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            lock (syncObj)
            {
                // A gear wheel keeps dealing damage every third frame while it stays in contact.
                if (collision.gameObject.name.Equals("rouedentee") && Time.frameCount % 3 == 0)
                {
                    impactDeBalle.SetActive(false);
                    impactDeBalle.transform.position = collision.gameObject.transform.position;
                    StartCoroutine("FrappeMouche", collision.gameObject);
                    impactDeBalle.SetActive(true);
                    Singleton<RobotFrog>.Instance.VibrateMedium(.2f);
                } 
            }
        }

        public void OnParticleCollision(GameObject other)
        {
            lock (syncObj)
            {
                // Particle hits, such as flames, are also applied every third frame.
                if (other.tag.Equals("munition") && Time.frameCount % 3 == 0)
                {
                    StartCoroutine("FrappeMouche", other);
                    if (other.name.StartsWith("flame"))
                    {
                        impactDeFlammes.SetActive(false);
                        impactDeFlammes.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Bomb damage that is ignored outside the blast radius; the death handling matches
        /// FrappeMouche.
        /// </summary>
        internal IEnumerator ToucheeParUneBombe(Vector3 bombWorldPosition)
        {
            if (Vector3.Distance(gameObject.transform.position, bombWorldPosition) > Constantes.BOMB_RANGE_RADIUS_IN_WORLD_SIZE )
            {
                yield break;
            }
            if (isBoss)
            {
                // A boss advances the road by the lesser of the damage and its remaining points:
                // 30 points left and a bomb of 50 give 30.
                if(ResistanceActuelle > Constantes.DEGATS_DE_BOMBE)
                {
                    Singleton<UIManager>.Instance.ProgressOnRoad(Constantes.DEGATS_DE_BOMBE);
                }
                else
                {
                    Singleton<UIManager>.Instance.ProgressOnRoad((int)ResistanceActuelle);
                }
            }
            TakeDamage(Constantes.DEGATS_DE_BOMBE);
            StopCoroutine("Rougir");
            StartCoroutine("Rougir");
            // On death, score is added, the idle sound stops, and deactivation waits for the fall
            // animation.
            if (ResistanceActuelle <= 0)
            {
                if (isBoss)
                {
                    Singleton<Deroulement>.Instance.killedOpponents += (int)ResistanceInitiale;
                }
                else
                {
                    if (Singleton<Deroulement>.Instance.isDegagezLesMouchesStage)
                    {
                        ++Singleton<Deroulement>.Instance.killedOpponents;
                        Singleton<UIManager>.Instance.ProgressOnRoad(1);
                    }
                    else
                    {
                        Singleton<Deroulement>.Instance.killedOpponents += (int)ResistanceInitiale;
                    }
                }
                if (isBoss)
                {
                    Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_HASTA_LA_VISTA");
                }
                if (!isBoss)
                {
                    isEaten = true;
                }
                if (idleaudioSource != null)
                {
                    idleaudioSource.Stop();
                }
                // Resumes only after AnimateFallingFly sets CanBeDestroyed.
                yield return new WaitUntil(() => CanBeDestroyed);
                if (isBoss)
                {
                    isEaten = true;
                    // Restores normal speed after the slow motion that TakeDamage starts on boss
                    // death.
                    Time.timeScale = 1f;
                }
                gameObject.SetActive(false);
            }
            yield return null;
        }

        /// <summary>
        /// Applies one projectile's damage; like the bomb path, it waits for the fall before
        /// deactivating the fly.
        /// </summary>
        private IEnumerator FrappeMouche(GameObject other)
        {
            Munition munition = other.GetComponent<Munition>();
            if (isBoss)
            {
                if (ResistanceActuelle > munition.Force)
                {
                    Singleton<UIManager>.Instance.ProgressOnRoad(munition.Force);
                }
                else
                {
                    Singleton<UIManager>.Instance.ProgressOnRoad((int)ResistanceActuelle);
                }
            }
            TakeDamage(munition.Force);
            StopCoroutine("Rougir");
            StartCoroutine("Rougir");
            // Piercing projectiles stay alive after the hit; others are destroyed.
            if (other != null && !munition.Traverse)
                Destroy(other);
            if (ResistanceActuelle <= 0)
            {
                if (isBoss)
                {
                    Singleton<Deroulement>.Instance.killedOpponents += (int)ResistanceInitiale;
                }
                else
                {
                    if (Singleton<Deroulement>.Instance.isDegagezLesMouchesStage)
                    {
                        ++Singleton<Deroulement>.Instance.killedOpponents;
                        Singleton<UIManager>.Instance.ProgressOnRoad(1);
                    }
                    else
                    {
                        Singleton<Deroulement>.Instance.killedOpponents += (int)ResistanceInitiale;
                    }
                }
                if (isBoss)
                {
                    Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_HASTA_LA_VISTA");
                }
                if (!isBoss)
                {
                    isEaten = true;
                }
                if (idleaudioSource != null)
                {
                    idleaudioSource.Stop();
                }
                yield return new WaitUntil(() => CanBeDestroyed);
                if (isBoss)
                {
                    isEaten = true;
                    Time.timeScale = 1f;
                }
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Subtracts damage and, at zero or below, starts the death effects and the fall; the hit
        /// sound plays while the object is active.
        /// </summary>
        internal void TakeDamage(int damage)
        {
            if (m_ShuttingDown)
            { return; }
            ResistanceActuelle -= damage;
            if (ResistanceActuelle <= 0)
            {
                // Disabling the collider stops further trigger hits on a dying fly.
                if (collider != null) collider.enabled = false;
                if (fumeeMoucheAbattue != null) fumeeMoucheAbattue.SetActive(true);
                if (toxic && !isBoss)
                {
                    if (fumeeToxique != null) fumeeToxique.SetActive(true);
                }
                if (isBoss)
                {
                    // Boss death runs at half speed until the hit coroutine resets timeScale to 1.
                    Time.timeScale = .5f;
                    mortDeBoss.SetActive(true);
                }
                StartCoroutine("AnimateFallingFly");
            }
            if (gameObject.activeSelf)
            { StartCoroutine("PlayProut"); }
        }

        internal IEnumerator PlayProut()
        {
            if(m_ShuttingDown)
            { yield break; }
            if (null != touchedaudioSource)
            {
                touchedaudioSource.Play();
            }
            yield return null;
        }

        #endregion Gestion des dégâts

        /// <summary>
        /// Computes world clamp limits from the safe area, the UI bars and the sprite's on-screen
        /// size.
        /// </summary>
        public void SetScreenBounds(GameObject uiBarPanel = null, GameObject bonusBarPanel = null, GameObject glidyFrog = null, bool isDegagezLesMouchesStage = false)
        {
            //Define the bounderies
            if (m_ShuttingDown)
            { return; }
            // Refreshes the UI limits read just below through uiBarScreenPointMinY and
            // glidyScreenPointMaxY.
            Singleton<UIManager>.Instance.SetUiLimitsForSprites();
            if (camera == null)
            { camera = Camera.main; }

            var safeArea = Screen.safeArea;
            var pixelsScreenLeft = safeArea.xMin;
            var pixelsScreenRight = safeArea.xMax;
            var pixelsScreenBottom = safeArea.yMin;
            var pixelsScreenTop = safeArea.yMax;

            // The upper limit in stage mode stays 30 pixels below the UI bar.
            float stageNoFlyArea = Singleton<UIManager>.Instance.uiBarScreenPointMinY - 30f;

            float stageFlyMinY = Singleton<UIManager>.Instance.glidyScreenPointMaxY;
            // SI TU CHANGE CETTE VALEUR IL FAUT CHANGER LA VARIABLE minYisDegagezLesMouchesStage

            var renderer = GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                Bounds bounds = renderer.bounds;
                // The sprite's size in pixels is the screen distance between its world size and
                // the world origin.
                var spriteScreenWidth = Helpers.Distance2D(
                    Helpers.WorldToScreenPosition2D(new Vector3(bounds.size.x, 0, 0)),
                    Helpers.WorldToScreenPosition2D(Vector3.zero));
                var spriteScreenHeight = Helpers.Distance2D(
                    Helpers.WorldToScreenPosition2D(new Vector3(0, bounds.size.y, 0)),
                    Helpers.WorldToScreenPosition2D(Vector3.zero));

                // Example: safe area left 0, sprite 40 px wide gives a left limit 70 px in from
                // the edge; the right limit mirrors it.
                minX = Helpers.ScreenToWorldPosition2D(new Vector3(pixelsScreenLeft + (30f + spriteScreenWidth), 0, 0)).x;
                maxX = Helpers.ScreenToWorldPosition2D(new Vector3(pixelsScreenRight - (30f + spriteScreenWidth), 0, 0)).x;

                // In normal stages, minY is two sprite heights below the screen bottom, so flies
                // can drift out and be marked lost by OnBecameInvisible.
                minYclassicStage = Helpers.ScreenToWorldPosition2D(new Vector3(0, pixelsScreenBottom - (spriteScreenHeight * 2f), 0)).y;

                minYisDegagezLesMouchesStage = Helpers.ScreenToWorldPosition2D(new Vector3(0, stageFlyMinY + spriteScreenHeight, 0)).y;

                minY = (isBoss || isDegagezLesMouchesStage) ? minYisDegagezLesMouchesStage : minYclassicStage;

                // maxY sits half a sprite height below the UI bar in stage mode, and below the top
                // of the safe area otherwise.
                maxY = (isBoss || isDegagezLesMouchesStage) ? Helpers.ScreenToWorldPosition2D(new Vector3(0, stageNoFlyArea - (spriteScreenHeight / 2f), 0)).y : Helpers.ScreenToWorldPosition2D(new Vector3(0, pixelsScreenTop - (spriteScreenHeight / 2f), 0)).y;
            }
        }

        /// <summary>
        /// Spins and shrinks the fly, then sets CanBeDestroyed to release the waiting hit
        /// coroutine.
        /// </summary>
        private IEnumerator AnimateFallingFly()
        {
            if(m_ShuttingDown)
            { yield break; }
            isFalling = true;
            CanBeDestroyed = false;
            if (null != rigidbody)
            {
                // Rigidbody2D velocity is a Vector2, so the z part is dropped and the body is
                // stopped.
                rigidbody.velocity = new Vector3(0, 0, -5);
            }
            // Example: at 60 fps each pass adds 3 * 0.0167 ≈ 0.05, so an ordinary fly (5) takes
            // about 100 passes and shrinks to 0.95^100 ≈ 0.006 of its size.
            var maxcounter = isBoss ? 4 : (toxic ? 15 : 5);
            var counter = 0f;
            while (counter < maxcounter)
            {
                transform.Rotate(0, 0, 60);
                transform.localScale = new Vector3(transform.localScale.x * .95f, transform.localScale.y * .95f, transform.localScale.z * .95f);
                // The animation holds while the game is paused.
                yield return new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);

                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                counter += 3 * Time.deltaTime;
                // Non-toxic flies move behind the scene after about a fifth of the way into the
                // fall.
                if(counter >= 1 && !toxic && sr.sortingLayerName != "Background")
                {
                    sr.sortingLayerName = "Background";
                    sr.sortingOrder = 1;
                }
            }
            CanBeDestroyed = true;
        }

        /// <summary>
        /// Flashes the fly red for three frames; callers stop any running flash first so repeated
        /// hits restart it.
        /// </summary>
        private IEnumerator Rougir()
        {
            if (m_ShuttingDown)
            { yield break; }
            if (null != sr)
            {
                sr.color = Color.red;
            }
            if (null != maleficeSR)
            {
                maleficeSR.color = Color.red;
            }
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            if (null != sr)
            {
                sr.color = Color.white;
            }
            if (null != maleficeSR)
            {
                maleficeSR.color = Color.white;
            }
        }
    }
}
