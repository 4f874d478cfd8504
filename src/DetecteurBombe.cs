/*
 * Watches the frog for taps and jump input, plays the jump animation and reacts when a bomb
 * touches the frog's trigger. Start waits for the shared loaders, then loads the two frog sprites
 * and three sounds one after another, reporting each to the loading screen. Each Update counts
 * taps on the frog's own collider and starts the Jump coroutine on a double tap or the Rewired
 * Jump button. It also ends any jump that has lasted one unscaled second. OnTriggerEnter2D treats
 * an object whose name starts with the bomb prefix as a hit when the frog is not jumping and as a
 * dodge while it jumps, handing the blast to the Explosion component through its mustExplode flag.
 */
using Rewired;
using System;
using System.Collections;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    [RequireComponent(typeof(CharacterController))]
    public class DetecteurBombe : MonoBehaviour
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of this component, around both Update
        /// and the trigger handler.
        /// </summary>
        private static readonly object syncLock = new object();
        /// <summary>
        /// One generator shared by all instances, used to pick the speech bubble shown on a hit or
        /// a dodge.
        /// </summary>
        private static readonly System.Random _randomizer = new System.Random();

        private new Collider2D collider;
        public Explosion expl;
        /// <summary>
        /// True only on frames where the mouse button is pressed or held over this frog's own
        /// collider, and cleared on every other unpaused frame.
        /// </summary>
        internal bool frogTapped;
        int tapCount = 0; 	// number of times tap has been pressed
        float doubleTapTimer = 0; // time between taps
        /// <summary>
        /// Set when a jump starts and cleared both at the end of Jump and by the one-second guard
        /// in Update; while true, bombs are dodged instead of hitting.
        /// </summary>
        internal bool isJumping = false;
        /// <summary>
        /// Unscaled seconds spent jumping, counted only while the game is neither paused nor in a
        /// menu; reaching 1 forces the jump to end.
        /// </summary>
        private float jumpingTimer = 0;

        public SpriteRenderer flyingfrogSR;
        private Sprite jumpingFrog;
        private Sprite flyingFrog;

        public GameObject ventremask;
        public GameObject bouche;
        public GameObject bouchedessus;

        private AudioSource audiosrcBomb;
        private AudioSource audiosrcDodge;

        private const string BOMB_APPROACHING = "sf-alarmradar";
        private const string BOMB_INCOMING = "vol";
        private const string BOMB_AVOIDED = "sf-crowd8";

        private AudioClip bombApproaching;
        private AudioClip bombIncoming;
        private AudioClip bombAvoided;

        public GameObject warningDeBombe;

        /// <summary>
        /// Bombs are recognized only by this prefix of their GameObject name, not by tag or type.
        /// </summary>
        private const string bombStartsWith = "bomb";

        public int playerId = 0; // The Rewired player id of this fgrog
        private Player player; // The Rewired Player

        private void Awake()
        {
            // Get the Rewired Player object for this player.
            player = ReInput.players.GetPlayer(playerId);
        }

        IEnumerator Start() // start is "interrupted" to continue later on. THis is usefull for waiting for an event to append such as a game load
        {
            // Nothing below runs until both singletons report ready, since the asset bundles come
            // from the loading helper.
            yield return new WaitUntil(() => { return Singleton<AssetsLoadingHelper>.Instance.isInitialized && Singleton<LoadingScreen>.Instance.isInitialized; });

            collider = gameObject.GetComponent<Collider2D>();

            AssetBundle sprites = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sprites);
            // Each asset is awaited before the next is requested, and the loading screen is
            // advanced once per asset, five times in all.
            AssetBundleRequest jumpingFrogRQ = sprites.LoadAssetAsync<Sprite>("jumpingfrog");
            yield return new WaitUntil(() => jumpingFrogRQ.isDone);
            jumpingFrog = jumpingFrogRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest flyingFrogRQ = sprites.LoadAssetAsync<Sprite>("flyingfrog");
            yield return new WaitUntil(() => flyingFrogRQ.isDone);
            flyingFrog = flyingFrogRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundle sounds = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sounds);
            // Two separate sources let the dodge sound play without cutting off the warning sound
            // on audiosrcBomb.
            audiosrcBomb = gameObject.AddComponent<AudioSource>();
            audiosrcBomb.priority = 3;
            audiosrcBomb.playOnAwake = false;
            audiosrcBomb.loop = false;
            audiosrcDodge = gameObject.AddComponent<AudioSource>();
            audiosrcDodge.priority = 3;
            audiosrcDodge.playOnAwake = false;
            audiosrcDodge.loop = false;
            AssetBundleRequest bombApproachingRQ = sounds.LoadAssetAsync<AudioClip>(BOMB_APPROACHING);
            yield return new WaitUntil(() => bombApproachingRQ.isDone);
            bombApproaching = bombApproachingRQ.asset as AudioClip;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();
            AssetBundleRequest bombIncomingRQ = sounds.LoadAssetAsync<AudioClip>(BOMB_INCOMING);
            yield return new WaitUntil(() => bombIncomingRQ.isDone);
            bombIncoming = bombIncomingRQ.asset as AudioClip;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();
            AssetBundleRequest bombAvoidedRQ = sounds.LoadAssetAsync<AudioClip>(BOMB_AVOIDED);
            yield return new WaitUntil(() => bombAvoidedRQ.isDone);
            bombAvoided = bombAvoidedRQ.asset as AudioClip;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            // The dodge source keeps this one clip, so PlaySoundAvoided only restarts it, while
            // the bomb source has its clip swapped on each call.
            audiosrcDodge.clip = bombAvoided;
        }

        private void Update()
        {
            lock (syncLock)
            {

                // Input and jump timing are frozen while paused or while a menu is open; the audio
                // pause further down runs whether or not a menu is open.
                if (!Singleton<Deroulement>.Instance.jeuEnPause && !Singleton<UIManager>.Instance.isMenuOpen)
                {
                    // RESET JUMP ANIM COUNTER
                    if (isJumping)
                    {
                        jumpingTimer += Time.unscaledDeltaTime;
                    }
                    // Fallback: if the jump has not finished within one unscaled second, the
                    // coroutine is stopped and everything it changed is restored here, mirroring
                    // the end of Jump.
                    if (jumpingTimer >= 1)
                    {
                        StopCoroutine("Jump");
                        // Berserk frogs rest at the kingsize scale, others at 1.
                        this.gameObject.transform.localScale = Singleton<RobotFrog>.Instance.isBerserk ? Constantes.kingsize : new Vector3(1f, 1f, 1f);
                        isJumping = false;
                        jumpingTimer = 0;

                        flyingfrogSR.sprite = flyingFrog;
                        // Undoes the 0.33 upward offset Jump gave the mask and mouth pieces so
                        // they sit on the flying sprite again.
                        ventremask.transform.position = flyingfrogSR.gameObject.transform.position;
                        bouche.transform.position = flyingfrogSR.gameObject.transform.position;
                        bouchedessus.transform.position = flyingfrogSR.gameObject.transform.position;

                        Singleton<StuffManager>.Instance.UnsetJumpingEquipment();
                    }

                    // DETECT INPUTS
                    // catch the clic (it CAN work w/ only 1 clic, not sure)
                    if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
                    {
                        // Touch detected !
                        RaycastHit2D hitinfo = Physics2D.Raycast(Helpers.ScreenToWorldPosition2D(Input.mousePosition), Vector2.zero);
                        // A ray with zero direction only finds the collider under the cursor, and
                        // the tap counts only when that collider is this frog's.
                        if (hitinfo.collider != null && hitinfo.collider == collider)
                        {
                            frogTapped = true;
                            // count the 2 pressed to intercept the jump
                            if (Input.GetMouseButtonDown(0))
                            {
                                // Only the press frame counts, so holding the button adds a single
                                // tap while GetMouseButton keeps frogTapped true.
                                tapCount += 1;
                            }
                        }
                        else
                        {
                            frogTapped = false;
                        }
                    }
                    else
                    {
                        frogTapped = false;
                    }

                    // The window opens at the first tap. Example: two taps 0.3 s apart give
                    // tapCount 2 with doubleTapTimer at 0.3, so the jump fires before the 0.5 s
                    // reset.
                    if (tapCount > 0)
                    {
                        // start double tap timer
                        doubleTapTimer += Time.unscaledDeltaTime;
                    }

                    // execute double tap task
                    if (tapCount >= 2 || player.GetButtonDown("Jump"))
                    {
                        // While a jump is already running the taps are not reset here; they are
                        // cleared once doubleTapTimer passes 0.5.
                        if (!isJumping)
                        {
                            // Coroutines started by name can only be stopped by that same name, so
                            // both calls use "Jump".
                            StopCoroutine("Jump");
                            isJumping = true;
                            StartCoroutine("Jump");

                            // reset double tap timer
                            doubleTapTimer = 0f;
                            tapCount = 0;
                        }
                    }
                    // if the user has waited to long between tabs, reset the system
                    if (doubleTapTimer > .5f)
                    {
                        doubleTapTimer = 0f;
                        tapCount = 0;
                    }
                }

                if (Singleton<Deroulement>.Instance.jeuEnPause)
                {
                    // The null checks cover frames before Start has created the sources; sounds
                    // are paused here but not resumed in this method.
                    if (audiosrcBomb != null && audiosrcBomb.isPlaying)
                    {
                        audiosrcBomb.Pause();
                    }
                    if (audiosrcDodge != null && audiosrcDodge.isPlaying)
                    {
                        audiosrcDodge.Pause();
                    }
                }
            }
        }

        internal void PlaySoundApproaching()
        {
            // Both warning sounds share audiosrcBomb, so starting one cuts off the other.
            audiosrcBomb.Stop();
            audiosrcBomb.clip = bombApproaching;
            audiosrcBomb.Play();
        }

        internal void PlaySoundIncoming()
        {
            audiosrcBomb.Stop();
            audiosrcBomb.clip = bombIncoming;
            audiosrcBomb.Play();
        }

        internal void PlaySoundAvoided()
        {
            audiosrcDodge.Stop();
            audiosrcDodge.Play();
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            lock (syncLock)
            {

                // collission avec une bombe
                if (!isJumping && collision != null && collision.gameObject.name.StartsWith(bombStartsWith))
                {
                    // On a hit while not jumping, the damage flag is skipped in training mode or
                    // when the anti-bomb shield bonus is active.
                    if (!Singleton<Deroulement>.Instance.trainingMode && !Singleton<Deroulement>.Instance.bonus2Activebouclierantibombe)
                    {
                        Singleton<Deroulement>.Instance.hasBeenBombed = true;
                    }

                    if (Singleton<Deroulement>.Instance.bonus2Activebouclierantibombe)
                    {
                        // The shield absorbs this hit and is used up, and no bubble or blush is
                        // shown.
                        Singleton<Deroulement>.Instance.StopBonus(BonusEnum.Bonus_002);
                    }
                    else
                    {
                        // Next(0, 2) returns 0 or 1, so each bubble has an even chance.
                        switch (_randomizer.Next(0, 2))
                        {
                            case 0:
                                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_ILL_BE_BACK");
                                break;
                            case 1:
                                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_IT_HURTS");
                                break;
                            default:
                                break;
                        }

                        // Stopping first makes Rougir restart from its beginning on repeated hits.
                        Singleton<RobotFrog>.Instance.StopCoroutine("Rougir");
                        Singleton<RobotFrog>.Instance.StartCoroutine("Rougir");
                    }

                    // Explosion.Update watches this flag and runs the blast; it is set even when
                    // the shield took the hit.
                    expl.mustExplode = true;
                    Destroy(collision.gameObject);
                }

                // Dodge branch, which excludes the one above because it needs isJumping; it is
                // skipped while an explosion is already playing.
                if (isJumping && !expl.isExploding && collision != null && collision.gameObject.name.StartsWith(bombStartsWith))
                {
                    PlaySoundAvoided();
                    // Next(-1, 1) returns -1 or 0, so each line has an even chance.
                    if (_randomizer.Next(-1, 1) == 0)
                    {
                        Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_OLE");
                    }
                    else
                    {
                        Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_NO_PROBLEMO");
                    }
                }
            }
        }

        /// <summary>
        /// Swaps in the jumping sprite and grows the frog for half an unscaled second, then shrinks
        /// it back until one second has passed in total, then restores sprite, pieces and scale.
        /// </summary>
        internal IEnumerator Jump()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => { return !Singleton<Deroulement>.Instance.jeuEnPause; });

            flyingfrogSR.sprite = jumpingFrog;
            // The jumping sprite needs the mask and mouth pieces 0.33 units higher.
            ventremask.transform.position = flyingfrogSR.gameObject.transform.position + new Vector3(0, 0.33f, 0);
            bouche.transform.position = flyingfrogSR.gameObject.transform.position + new Vector3(0, 0.33f, 0);
            bouchedessus.transform.position = flyingfrogSR.gameObject.transform.position + new Vector3(0, 0.33f, 0);

            Singleton<StuffManager>.Instance.SetJumpingEquipment();

            float initscale = Singleton<RobotFrog>.Instance.isBerserk ? Constantes.kingsize.x : 1f;
            float scale = initscale;
            float jumpscale = scale * 2;
            float pas = 0.1f;
            float jumptimer = 0;
            float jumpduration = 0.5f;
            // Example with initscale 1: scale rises 0.1 per frame until it passes 2, then holds
            // there for the rest of the 0.5 s.
            while (jumptimer < jumpduration)
            {
                if (scale <= jumpscale)
                {
                    scale += pas;
                    this.transform.localScale = new Vector3(scale, scale, scale);
                }

                // While paused the coroutine waits here, and jumptimer grows only after the wait
                // ends.
                yield return waituntilNonJeuEnPause;
                yield return waitEndOfFrame;
                jumptimer += Time.unscaledDeltaTime;
            }
            // Shrinking stops at the start scale, at one second in total, or when the guard in
            // Update has cleared isJumping.
            while (jumptimer < jumpduration * 2 && isJumping && scale > initscale)
            {
                if (scale > initscale)
                {
                    scale -= pas;
                    this.transform.localScale = new Vector3(scale, scale, scale);
                }

                yield return waituntilNonJeuEnPause;
                yield return waitEndOfFrame;
                jumptimer += Time.unscaledDeltaTime;
            }

            flyingfrogSR.sprite = flyingFrog;
            ventremask.transform.position = flyingfrogSR.gameObject.transform.position;
            bouche.transform.position = flyingfrogSR.gameObject.transform.position;
            bouchedessus.transform.position = flyingfrogSR.gameObject.transform.position;

            Singleton<StuffManager>.Instance.UnsetJumpingEquipment();

            // Sets the exact rest scale, since 0.1 steps can leave scale slightly off initscale.
            this.transform.localScale = Singleton<RobotFrog>.Instance.isBerserk ? Constantes.kingsize : new Vector3(1f, 1f, 1f);
            isJumping = false;
            // Zeroing the guard timer here gives the next jump a full second.
            jumpingTimer = 0;
        }
    }
}
