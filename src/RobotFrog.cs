/*
 * Drives the player's flying robot as a Unity singleton component. Start waits for the
 * AssetsLoadingHelper and Deroulement singletons, loads the weapon and berserk sounds one clip at
 * a time, and only then sets isInitialized; Update does nothing until that flag and
 * MunitionsManager's own flag are both set. Each frame Update reads the Rewired player to move the
 * body or a crosshair in clamped screen space, latch dodges and slash requests, and start the Fire
 * coroutine on the current weapon's cadence. Trigger hits and smoke particles lower vieCounter,
 * while shots and slashes fill four fury counters whose sum drives BarreDeFureur. A full bar
 * starts DemoAngerDestruction, which waits on flags set by the size, color and roueDentee
 * coroutines, cycles through scripted weapon phases, and then starts their reverse versions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using Rewired;
namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Deriving from Singleton&lt;RobotFrog&gt; makes the instance reachable as
    /// Singleton&lt;RobotFrog&gt;.Instance, and Rougir reads the singleton's m_ShuttingDown flag.
    /// Unity adds a CharacterController when this component is attached, but the code below only
    /// fetches a Rigidbody2D and a Collider2D.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class RobotFrog : Singleton<RobotFrog>
    {
        /// <summary>
        /// Shared by every instance. Start, Update, OnParticleCollision and ReinitFrog take this
        /// lock around their whole bodies. The coroutines and OnTriggerEnter2D do not take it.
        /// </summary>
        private static readonly object syncLock = new object();
        protected RobotFrog() { } // guard against the accidental use of a new operator.
        /// <summary>
        /// Start caches Camera.main here, but the mouse handling in Update calls Camera.main
        /// directly.
        /// </summary>
        private Camera camera;

        /// <summary>
        /// bullet and laser are templates that Fire and DemoAngerDestruction clone with
        /// Instantiate, one clone per shot. Each clone is destroyed 5 seconds later.
        /// </summary>
        public GameObject bullet;
        public GameObject laser;
        /// <summary>
        /// The flame is never cloned. The same object is repositioned and toggled active for weapon
        /// 3. Start passes it to DontDestroyOnLoad, so it is kept when a new scene loads.
        /// </summary>
        public GameObject flame;
        /// <summary>
        /// Both velocities are set once in Start and point straight up (x = 0). Fire divides them
        /// by Time.timeScale, but DemoAngerDestruction applies them unchanged.
        /// </summary>
        private Vector2 munitionVelocity;
        private Vector2 munitionLaserVelocity;
        /// <summary>
        /// Grows by unscaled delta time at the end of each unblocked Update. A shot is allowed once
        /// it reaches CurrentWeapon.Cadence, and the timer is then reset to zero.
        /// </summary>
        private float munitionTimer;
        /// <summary>
        /// The mouth objects are shown while Fire is held or a berserk phase is shooting, and
        /// hidden on release. Every toggle checks activeSelf first, so SetActive is only called
        /// when the state actually changes.
        /// </summary>
        public GameObject bouche;
        public GameObject dessusBouche;
        /// <summary>
        /// Set to true for the whole Malade coroutine and cleared by ReinitFrog.
        /// </summary>
        internal bool malade = false;
        /// <summary>
        /// While detecteurBombe.isJumping is true, toxic smoke particles and enemy bullets have no
        /// effect on the frog.
        /// </summary>
        public DetecteurBombe detecteurBombe;

        /// <summary>
        /// Asset names looked up in the sounds AssetBundle during Start. The clips are stored in
        /// the fields below.
        /// </summary>
        private const string MUNITION_BULLET_AUDIO_FILE = "sfb-gunshot2";
        private const string MUNITION_BULLET_RICOCHET_AUDIO_FILE = "sf-ricochet-4";
        private const string MUNITION_LASER_AUDIO_FILE = "sfb-bladerunner-gun";
        private const string MUNITION_LASER2_AUDIO_FILE = "heat-vision";
        private const string MUNITION_LASER3_AUDIO_FILE = "pistolet-laser-19sf";
        private const string MUNITION_FLAME_AUDIO_FILE = "flame";
        private const string MUNITION_DESINTEGRATION_AUDIO_FILE = "desintegration";
        private const string TO_BERSERK_SOUND = "toberserk";
        private const string FROM_BERSERK_SOUND = "fromberserk";
        /// <summary>
        /// Three channels let one shot layer up to three clips. SetWeaponSoundEffect assigns their
        /// clips per weapon. PlayWeaponSound always plays the first channel and sometimes the other
        /// two.
        /// </summary>
        private AudioSource munitionDingAudioSource;
        private AudioSource munitionBisDingAudioSource;
        private AudioSource munitionTerDingAudioSource;
        private AudioSource toOrFromBerserkAudioSource;
        /// <summary>
        /// A clip stays null if its asset is missing from the bundle, because the loads use an "as"
        /// cast.
        /// </summary>
        private AudioClip bulletDing_clip;
        private AudioClip bulletRicochetDing_clip;
        private AudioClip laserDing_clip;
        private AudioClip laser2Ding_clip;
        private AudioClip laser3Ding_clip;
        private AudioClip flameDing_clip;
        private AudioClip desintegrationDing_clip;
        private AudioClip toberserkAudioClip;
        private AudioClip fromberserkAudioClip;

        /// <summary>
        /// Set as the last step of Start. Update skips all gameplay logic until it is true.
        /// </summary>
        internal bool isInitialized = false;
        /// <summary>
        /// These fields cache the frog's position after every move (stick, dodge, slash, mouse move
        /// and ReinitFrog) so other code can read it without reprojecting. On a mouse move the
        /// screen values are the raw mouse coordinates from before clamping.
        /// </summary>
        internal float currentXWorldPosition;
        internal float currentXScreenPosition;
        internal float currentYWorldPosition;
        internal float currentYScreenPosition;
        /// <summary>
        /// Together these flags play the berserk sequence once as a demo behind the menu.
        /// mustDemoAngerDestruction is true while the menu demo runs and keeps DemoAngerDestruction
        /// looping. hasDemoAngerDestruction becomes true when the menu closes, and nothing in this
        /// class sets it back to false, so later menu openings do not replay the demo.
        /// </summary>
        internal bool mustDemoAngerDestruction = false;
        internal bool hasDemoAngerDestruction = false;

        /// <summary>
        /// BarreDeVie shows vieCounter clamped to 0..1. BarreDeFureur shows the sum of the four
        /// fury counters divided by 100, also clamped to 0..1.
        /// </summary>
        public Image BarreDeVie;
        public Image BarreDeFureur;
        public Button uiBtnBarreFureur;
        /// <summary>
        /// Fire caps each weapon counter at 33, so weapons alone reach at most 99.
        /// fureurbonusCounter is uncapped and rises by 0.1 per shot and by 0.2 per slash. Example:
        /// 33 + 33 + 33 plus 1.0 bonus (ten shots) gives 100/100, which is the exact 1f the fury
        /// button needs.
        /// </summary>
        public float fureurArme2Counter = 0;
        public float fureurArme3Counter = 0;
        public float fureurArme4Counter = 0;
        /// <summary>
        /// None of the counters change in training mode. The fury trigger zeroes all four, except
        /// in training mode.
        /// </summary>
        public float fureurbonusCounter = 0;
        /// <summary>
        /// True from the fury trigger until DemoAngerDestruction finishes one cycle or the level
        /// ends. While it is true, normal firing is blocked, and the code that hides the mouth and
        /// flame on release is skipped.
        /// </summary>
        internal bool isBerserk = false;

        /// <summary>
        /// The four renderers always receive the same color: true color, blinking transitions or
        /// the red hit flash.
        /// </summary>
        public SpriteRenderer flyingfrogSR;
        public SpriteRenderer boucheSR;
        public SpriteRenderer bouche_dessusSR;
        public SpriteRenderer ventre_maskSR;
        /// <summary>
        /// These are set only when their progressive coroutine has fully finished.
        /// DemoAngerDestruction waits until all three of these flags, plus isRoueDenteeVisible, are
        /// true.
        /// </summary>
        private bool isReversedColored = false;
        private bool isKingSize = false;
        /// <summary>
        /// Becomes true once the pop-in fade completes and false once the fade-out completes.
        /// </summary>
        public bool isRoueDenteeVisible = false;
        public GameObject roueDentee;
        public SpriteRenderer roueDenteeSR;

        /// <summary>
        /// Set to false when Aim plus a Fire press requests a slash. Set back to true on any later
        /// frame where Aim is up or Fire was not freshly pressed. This limits a slash request to
        /// one per press.
        /// </summary>
        bool hasReleasedSlash = true;
        /// <summary>
        /// Clamp limits in screen pixels, set by SetScreenBounds. All stick, dodge and mouse
        /// positions are clamped to them before being converted to world space.
        /// </summary>
        private float minX, maxX, minY, maxY;
        /// <summary>
        /// Start clones this template once into impactDeBalle. That single copy is moved to each
        /// enemy bullet hit and re-enabled there.
        /// </summary>
        public GameObject impactDeBalleDoNotUse;
        GameObject impactDeBalle;
        /// <summary>
        /// Speeds in screen pixels per second of unscaled time, scaled by the stick axis. Example:
        /// a full deflection at 60 fps moves the body about 1000/60 ≈ 16.7 px and the crosshair 25
        /// px per frame.
        /// </summary>
        private float robotSpeed = 1000f;
        private float aimSpeed = 1500f;

        #region Vibrations
        /// <summary>
        /// Motor 0 intensities from 0 to 1 and durations in seconds. The Vibrate helpers only
        /// replace a weaker vibration that is already running.
        /// </summary>
        private const float VIBRATION_LEVEL_VERY_LOW = 0.1f;
        private const float VIBRATION_LEVEL_LOW = 0.2f;
        private const float VIBRATION_LEVEL_MEDIUM = 0.5f;
        private const float VIBRATION_LEVEL_HARD = 1f;
        private const float VIBRATION_DURATION_ARME002 = 0.2f;
        private const float VIBRATION_DURATION_ARME003 = 0.2f;
        private const float VIBRATION_DURATION_ARME004 = 0.2f;
        private const float VIBRATION_DURATION_FURY = 2f;
        private const float VIBRATION_DURATION_FROG_SHOT = 0.5f;
        #endregion
        /// <summary>
        /// Latched by a Dodge press and cleared by the next movement that uses it. Aiming movement
        /// uses it to teleport to the crosshair; plain movement uses it for an extra horizontal
        /// jump of DODGE_X_MOVE pixels. With no stick input, the flag stays pending.
        /// </summary>
        private bool dodge = false;
        private const float DODGE_X_MOVE = 200;

        /// <summary>
        /// Shown when aiming starts and hidden when aiming stops. Its position is the target for
        /// dodge teleports and slashes.
        /// </summary>
        public GameObject crosshairs;
        /// <summary>
        /// True for the whole Slash coroutine. While true, stick movement of the body and new
        /// slashes are blocked.
        /// </summary>
        internal bool isSlashing = false;
        public GameObject slashTrail;
        /// <summary>
        /// Both components are fetched in Start. Slash and ReinitFrog toggle the collider's
        /// isTrigger.
        /// </summary>
        private Rigidbody2D rigidbody;
        private Collider2D collider;
        /// <summary>
        /// A Munition added to the frog's own GameObject in Start with Force 5 and Traverse set. It
        /// is enabled only while a slash is running.
        /// </summary>
        private Munition slashSaber;
        private bool mustSlash = false;
        /// <summary>
        /// Selects which Rewired player Awake binds to this frog.
        /// </summary>
        public int playerId = 0;
        private Rewired.Player player;
        /// <summary>
        /// Shared by all instances and used only by PlayWeaponSound to pick the optional extra
        /// clips.
        /// </summary>
        private static System.Random _randomizer = new System.Random();

        private void Awake()
        {
            // Awake runs before Start, so the Rewired player is bound before Update, ReinitFrog or
            // the Vibrate helpers use it.
            player = ReInput.players.GetPlayer(playerId);
        }

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine. The frog is placed and colored
        /// immediately, while audio, slashSaber and the remaining setup happen only after the
        /// singletons are ready and each clip has loaded.
        /// </summary>
        IEnumerator Start()
        {
            lock (syncLock)
            {
                camera = Camera.main;
                rigidbody = gameObject.GetComponent<Rigidbody2D>();
                collider = gameObject.GetComponent<Collider2D>();

                // The frog starts green and at normal scale; the roueDentee starts hidden.
                SetFrogTrueColor();

                roueDentee.SetActive(false);
                isRoueDenteeVisible = false;

                // The start position uses safe-area width and height only, without its x/y offset.
                // Example: a 1920×1080 safe area puts the frog at pixel (1440, 135) before it is
                // converted to world space.
                gameObject.transform.position = Helpers.ScreenToWorldPosition2D(new Vector2(Screen.safeArea.width * 6 / 8, Screen.safeArea.height / 8));

                // The sounds bundle and Deroulement's flags are read below and in ReinitFrog, so
                // setup waits here until both singletons report ready.
                yield return new WaitUntil(() => Singleton<AssetsLoadingHelper>.Instance.isInitialized && Singleton<Deroulement>.Instance.isInitialized);
                // Created only after the wait. Until this point, ReinitFrog's slashSaber.enabled
                // would have nothing to act on.
                slashSaber = gameObject.AddComponent<Munition>();
                slashSaber.Force = 5;
                slashSaber.Traverse = true;
                slashSaber.enabled = false;

                // AddComponent always returns the new component, so in practice the null check
                // below does not skip loading.
                munitionDingAudioSource = gameObject.AddComponent<AudioSource>();
                munitionBisDingAudioSource = gameObject.AddComponent<AudioSource>();
                munitionTerDingAudioSource = gameObject.AddComponent<AudioSource>();
                if (munitionDingAudioSource != null)
                {
                    // In Unity a lower priority value means a higher priority, so these sources
                    // are less likely to be culled than default sources (128).
                    munitionDingAudioSource.priority = 2;
                    munitionBisDingAudioSource.priority = 2;
                    munitionTerDingAudioSource.priority = 2;
                    // This initial volume is overwritten whenever SetWeaponSoundEffect runs.
                    munitionDingAudioSource.volume = 0.2f;
                    // All clips come from the same bundle. Each request is awaited before the next
                    // one starts, so the loads happen one after another, not in parallel.
                    AssetBundle soundsBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sounds);
                    AssetBundleRequest bulletDing_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_BULLET_AUDIO_FILE);
                    yield return new WaitUntil(() => bulletDing_clipRQ.isDone);
                    bulletDing_clip = bulletDing_clipRQ.asset as AudioClip;
                    // Only this first clip is assigned to a source here. The other clips are
                    // assigned later by SetWeaponSoundEffect.
                    if (bulletDing_clip != null)
                    {
                        munitionDingAudioSource.clip = bulletDing_clip;
                        munitionDingAudioSource.loop = false;
                        munitionDingAudioSource.playOnAwake = false;
                    }

                    // Each clip below is loaded and cast the same way. A missing asset leaves its
                    // field null.
                    AssetBundleRequest flameDing_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_FLAME_AUDIO_FILE);
                    yield return new WaitUntil(() => flameDing_clipRQ.isDone);
                    flameDing_clip = flameDing_clipRQ.asset as AudioClip;

                    AssetBundleRequest desintegrationDing_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_DESINTEGRATION_AUDIO_FILE);
                    yield return new WaitUntil(() => desintegrationDing_clipRQ.isDone);
                    desintegrationDing_clip = desintegrationDing_clipRQ.asset as AudioClip;

                    AssetBundleRequest laserDing_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_LASER_AUDIO_FILE);
                    yield return new WaitUntil(() => laserDing_clipRQ.isDone);
                    laserDing_clip = laserDing_clipRQ.asset as AudioClip;

                    AssetBundleRequest laser2Ding_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_LASER2_AUDIO_FILE);
                    yield return new WaitUntil(() => laser2Ding_clipRQ.isDone);
                    laser2Ding_clip = laser2Ding_clipRQ.asset as AudioClip;

                    AssetBundleRequest laser3Ding_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_LASER3_AUDIO_FILE);
                    yield return new WaitUntil(() => laser3Ding_clipRQ.isDone);
                    laser3Ding_clip = laser3Ding_clipRQ.asset as AudioClip;

                    AssetBundleRequest ricochetDing_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_BULLET_RICOCHET_AUDIO_FILE);
                    yield return new WaitUntil(() => ricochetDing_clipRQ.isDone);
                    bulletRicochetDing_clip = ricochetDing_clipRQ.asset as AudioClip;

                    // The berserk sound source is created only at this point. Until then,
                    // KingSizeProgressive's null check lets it resize silently.
                    toOrFromBerserkAudioSource = this.gameObject.AddComponent<AudioSource>();
                    toOrFromBerserkAudioSource.priority = 3;
                    toOrFromBerserkAudioSource.loop = false;
                    toOrFromBerserkAudioSource.playOnAwake = false;
                    AssetBundleRequest toberserkAudioClipRQ = soundsBundle.LoadAssetAsync<AudioClip>(TO_BERSERK_SOUND);
                    yield return new WaitUntil(() => toberserkAudioClipRQ.isDone);
                    toberserkAudioClip = toberserkAudioClipRQ.asset as AudioClip;
                    AssetBundleRequest fromberserkAudioClipRQ = soundsBundle.LoadAssetAsync<AudioClip>(FROM_BERSERK_SOUND);
                    yield return new WaitUntil(() => fromberserkAudioClipRQ.isDone);
                    fromberserkAudioClip = fromberserkAudioClipRQ.asset as AudioClip;
                }

                // One reusable clone of the impact effect. OnTriggerEnter2D moves it to each enemy
                // bullet hit.
                impactDeBalle = Instantiate(impactDeBalleDoNotUse);
                // ReinitFrog needs the collider, slashSaber and the Rewired player, so it must run
                // after they are set.
                ReinitFrog();
                // Keeps the flame object and the two templates when a new scene loads.
                DontDestroyOnLoad(flame);
                DontDestroyOnLoad(bullet);
                DontDestroyOnLoad(laser);

                // Speeds come from Constantes and point along +y only, so every shot flies
                // straight up.
                munitionVelocity = new Vector2(0, Constantes.munitionSpeed);
                munitionLaserVelocity = new Vector2(0, Constantes.munitionLaserSpeed);

                // The click handler is attached only after all the state it uses is ready.
                uiBtnBarreFureur.onClick.AddListener(uiBtnBarreFureur_onClick);
                // Last step of Start. Update begins gameplay on the next frame in which
                // MunitionsManager is also initialized.
                isInitialized = true;
            }
        }
        /// <summary>
        /// Entered from the fury button or the Fury input in Update. The coroutine is stopped by
        /// name before it is restarted, so a second trigger restarts the sequence instead of
        /// running two copies side by side. Outside training mode the bar and all four counters are
        /// emptied, so the bar must fill again before the next trigger.
        /// </summary>
        void uiBtnBarreFureur_onClick()
        {
            isBerserk = true;
            StopCoroutine("DemoAngerDestruction");
            StartCoroutine("DemoAngerDestruction");
            if (!Singleton<Deroulement>.Instance.trainingMode)
            {
                fureurArme2Counter = 0;
                fureurArme3Counter = 0;
                fureurArme4Counter = 0;
                fureurbonusCounter = 0;
                BarreDeFureur.fillAmount = 0;
            }
        }

        /// <summary>
        /// Inverts each RGB channel of the body color and applies the result to all four renderers.
        /// Example: green (0, 1, 0) becomes (1, 0, 1). Alpha is set to 1.
        /// </summary>
        private void ReverseColor()
        {
            float r = flyingfrogSR.color.r;
            float g = flyingfrogSR.color.g;
            float b = flyingfrogSR.color.b;
            // The Color constructor that takes three arguments sets alpha to 1 regardless of the
            // original alpha.
            Color newcolor = new Color(1 - r, 1 - g, 1 - b);
            flyingfrogSR.color = newcolor;
            boucheSR.color = newcolor;
            bouche_dessusSR.color = newcolor;
            ventre_maskSR.color = newcolor;
        }

        /// <summary>
        /// Resets all four renderers to plain green, the color that ReverseColorProgressive and
        /// Rougir return to outside berserk.
        /// </summary>
        internal void SetFrogTrueColor()
        {
            Color truecolor = Color.green;
            flyingfrogSR.color = truecolor;
            boucheSR.color = truecolor;
            bouche_dessusSR.color = truecolor;
            ventre_maskSR.color = truecolor;
        }

        /// <summary>
        /// first cycle is from none to berserk red-then-back-to-green inverted, second cycle is a cycle from Berserk red-then-back-to-green inverted to None
        /// </summary>
        IEnumerator ReverseColorProgressive(bool returnToTrueColor)
        {
            // Moves between green and white over about one second of accumulated unscaled time
            // while flickering. On every even frame the renderers snap back to the start color; on
            // every odd frame the time counter advances and the lerped color is shown.
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();

            Color currentColor;
            Color reversedColor;
            // Returning goes from white to green; entering berserk goes from green to white.
            if (returnToTrueColor)
            {
                currentColor = Color.white;
                reversedColor = Color.green;
            }
            else
            {
                currentColor = Color.green;
                reversedColor = Color.white;
            }
            // reversecounter only advances on odd frames, so the transition takes about twice as
            // long as its one-second budget. Example: at 60 fps each odd frame adds 1/60 s, so
            // about 120 frames (2 s) pass before the loop ends.
            float reversecounter = 0;
            float framecounterDeClignotement = 0;
            while (reversecounter < 1f)
            {
                yield return waitEndOfFrame;
                framecounterDeClignotement++;
                // On the final odd frame the lerp reaches the target color and the loop exits, so
                // the sequence ends on the target rather than on the snapped start color.
                if (framecounterDeClignotement % 2 == 0)
                {
                    flyingfrogSR.color = currentColor;
                    boucheSR.color = currentColor;
                    bouche_dessusSR.color = currentColor;
                    ventre_maskSR.color = currentColor;
                }
                else
                {
                    reversecounter += Time.unscaledDeltaTime;
                    Color color = Color.Lerp(currentColor, reversedColor, Mathf.Clamp01(reversecounter));
                    flyingfrogSR.color = color;
                    boucheSR.color = color;
                    bouche_dessusSR.color = color;
                    ventre_maskSR.color = color;
                }
            }
            // The flag is set only after the loop, so DemoAngerDestruction keeps waiting until the
            // whole transition is done. Returning to true color clears it.
            isReversedColored = !returnToTrueColor;
        }

        /// <summary>
        /// Plays the to-berserk clip, then scales from normalsize to Constantes.kingsize over one
        /// second of unscaled time, which also runs while Time.timeScale is 0. The final line snaps
        /// to the exact target in case the last lerp step fell short, and only then sets
        /// isKingSize.
        /// </summary>
        IEnumerator KingSizeProgressive()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();

            // Null until Start has created the source. In that case the resize runs without sound.
            if (toOrFromBerserkAudioSource != null)
            {
                toOrFromBerserkAudioSource.clip = toberserkAudioClip;
                toOrFromBerserkAudioSource.Play();
            }

            float sizecounter = 0;
            float maxKingSizePercent = 1;
            while (sizecounter < maxKingSizePercent)
            {
                yield return waitEndOfFrame;
                sizecounter += Time.unscaledDeltaTime;
                // Clamp01 keeps the lerp at or below the target even if the last frame pushes
                // sizecounter past 1.
                gameObject.transform.localScale = Vector3.Lerp(normalsize, Constantes.kingsize, Mathf.Clamp01(sizecounter));
            }
            gameObject.transform.localScale = Constantes.kingsize;
            isKingSize = true;
        }
        /// <summary>
        /// The scale the frog returns to; Vector3.one is the default unscaled transform.
        /// </summary>
        private Vector3 normalsize = Vector3.one;
        /// <summary>
        /// Reverse of KingSizeProgressive: lerps from kingsize back to normalsize over one second
        /// of unscaled time, snaps to exactly normalsize, and clears isKingSize. Because
        /// minNormalSizePercent is 0, the loop runs the full second.
        /// </summary>
        IEnumerator ResizeProgressive()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();

            float sizecounter = 0;
            float minNormalSizePercent = 0;
            while (sizecounter < (1f - minNormalSizePercent))
            {
                yield return waitEndOfFrame;
                sizecounter += Time.unscaledDeltaTime;
                gameObject.transform.localScale = Vector3.Lerp(Constantes.kingsize, normalsize, Mathf.Clamp01(sizecounter));
            }
            gameObject.transform.localScale = normalsize;
            isKingSize = false;
        }

        /// <summary>
        /// Starts the roueDentee sound through MunitionsManager, then fades the roueDentee in from
        /// alpha 0 to 1 over one second of unscaled time. The RGB values are kept and only alpha
        /// changes.
        /// </summary>
        IEnumerator AnimateBonus6RoueDenteePoping()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();

            Singleton<MunitionsManager>.Instance.PlayStopRoueDenteeSound(true);
            float popCounter = 0;
            // Both colors are built from the renderer's current RGB, so only transparency is
            // animated.
            Color startColor = new Color(roueDenteeSR.color.r, roueDenteeSR.color.g, roueDenteeSR.color.b, 0);
            Color endColor = new Color(roueDenteeSR.color.r, roueDenteeSR.color.g, roueDenteeSR.color.b, 1f);
            // Made transparent before the object is activated, so the roueDentee never shows at
            // full alpha for a frame.
            roueDenteeSR.color = startColor;
            roueDentee.SetActive(true);
            while (popCounter < 1f)
            {
                // The color is applied before the wait and the counter is advanced after it, so
                // the last lerp inside the loop is below 1. The line after the loop sets the exact
                // end color.
                roueDenteeSR.color = Color.Lerp(startColor, endColor, Mathf.Clamp01(popCounter));
                yield return waitEndOfFrame;
                popCounter += Time.unscaledDeltaTime;
            }
            // The flag is set only after the fade, which DemoAngerDestruction waits for.
            roueDenteeSR.color = endColor;

            isRoueDenteeVisible = true;
        }
        /// <summary>
        /// Fades the roueDentee out over one second of unscaled time, then deactivates it, clears
        /// the visible flag and stops its sound, in that order.
        /// </summary>
        IEnumerator AnimateBonus6RoueDenteeHiding()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();

            // Starts from the current RGB at full alpha, so a wheel that is still mid-pop jumps to
            // opaque before fading.
            float popCounter = 0;
            Color startColor = new Color(roueDenteeSR.color.r, roueDenteeSR.color.g, roueDenteeSR.color.b, 1f);
            Color endColor = new Color(roueDenteeSR.color.r, roueDenteeSR.color.g, roueDenteeSR.color.b, 0f);
            roueDenteeSR.color = startColor;
            while (popCounter < 1f)
            {
                roueDenteeSR.color = Color.Lerp(startColor, endColor, Mathf.Clamp01(popCounter));
                yield return waitEndOfFrame;
                popCounter += Time.unscaledDeltaTime;
            }
            roueDenteeSR.color = endColor;
            // Deactivation happens only after alpha reaches 0, so the wheel disappears smoothly
            // instead of popping out.
            roueDentee.SetActive(false);

            isRoueDenteeVisible = false;
            // The sound is stopped only after the fade completes, so it plays through the whole
            // fade-out.
            Singleton<MunitionsManager>.Instance.PlayStopRoueDenteeSound(false);
        }

        /// <summary>
        /// Per-frame input and state handling. The menu demo check runs first, even while the menu
        /// is open. After that, each frame exits early when setup is incomplete, the menu is open
        /// or the level is finished. Later steps read the dodge and slash flags latched earlier in
        /// the same frame.
        /// </summary>
        void Update()
        {
            // The same lock is also taken by Start, which holds it across its waits, and by
            // ReinitFrog and OnParticleCollision.
            lock (syncLock)
            {
                // The demo logic below needs both this component and MunitionsManager to be
                // initialized, because DemoAngerDestruction switches weapons through
                // MunitionsManager.
                if (isInitialized && Singleton<MunitionsManager>.Instance.isInitialized)
                {
                    //alternate berserk mode and no berserk and no barre blinking with start and end of menu
                    if (Singleton<UIManager>.Instance.isMenuOpen && !mustDemoAngerDestruction && !hasDemoAngerDestruction)
                    {
                        // On the first menu opening the berserk sequence starts as a backdrop.
                        // DemoAngerDestruction keeps looping while this flag is true, even though
                        // isBerserk stays false.
                        mustDemoAngerDestruction = true;
                        StartCoroutine("DemoAngerDestruction");
                    }
                    // When the menu closes, the demo is stopped and the frog is returned to normal
                    // size, green color and a hidden roueDentee. Because hasDemoAngerDestruction
                    // is now true, the first condition above no longer fires.
                    if (!Singleton<UIManager>.Instance.isMenuOpen && mustDemoAngerDestruction)
                    {
                        hasDemoAngerDestruction = true;
                        mustDemoAngerDestruction = false;
                        // Stopping by name works only because the coroutine was started by name.
                        // The size, color and roueDentee coroutines it started are separate
                        // coroutines and keep running.
                        StopCoroutine("DemoAngerDestruction");
                        isBerserk = false;
                        StartCoroutine("ResizeProgressive");
                        StartCoroutine("ReverseColorProgressive", true);
                        StartCoroutine("AnimateBonus6RoueDenteeHiding");
                    }
                }
                // While the menu is open, nothing below runs: no movement, firing or fury
                // handling.
                if (!isInitialized || !Singleton<MunitionsManager>.Instance.isInitialized || Singleton<UIManager>.Instance.isMenuOpen)
                {
                    return;
                }
                // When the level is finished, the flame is hidden and any berserk is undone each
                // frame, and the method returns before handling input.
                if (Singleton<Deroulement>.Instance.niveauTermine)
                {
                    // The flame is hidden first, because a berserk phase or weapon 3 may have left
                    // it active.
                    if (flame != null && flame.gameObject.activeSelf)
                    {
                        flame.gameObject.SetActive(false);
                    }
                    StopCoroutine("DemoAngerDestruction");
                    // The reverse visuals start only if berserk was active, so they begin on a
                    // single frame rather than every frame while the level stays finished.
                    if (isBerserk)
                    {
                        isBerserk = false;
                        StartCoroutine("ResizeProgressive");
                        StartCoroutine("ReverseColorProgressive", true);
                        StartCoroutine("AnimateBonus6RoueDenteeHiding");
                    }
                    return;
                }

                // fillAmount is clamped with Clamp01, so the exact comparison with 1f holds as
                // soon as the counter sum reaches 100. The checks on interactable mean the
                // button's state is only written when it actually changes.
                if (BarreDeFureur.fillAmount == 1f && !uiBtnBarreFureur.interactable)
                {
                    uiBtnBarreFureur.interactable = true;
                }
                else if (BarreDeFureur.fillAmount != 1f && uiBtnBarreFureur.interactable)
                {
                    uiBtnBarreFureur.interactable = false;
                }

                // Hides the trail whenever no slash is running. This also cleans up after a
                // zero-length slash and after ReinitFrog stops a slash halfway.
                if (!isSlashing)
                {
                    if (slashTrail.activeSelf)
                    {
                        slashTrail.SetActive(false);
                    }
                }

                // The dodge stays latched until one of the movement branches below uses it.
                if (player.GetButtonDown("Dodge"))
                {
                    dodge = true;
                }

                // Shows the mouth on the frame Fire is pressed, before the aiming and firing logic
                // runs.
                if (player.GetButtonDown("Fire"))
                {
                    if (bouche != null && !bouche.activeSelf)
                    {
                        bouche.SetActive(true);
                    }
                    if (dessusBouche != null && !dessusBouche.activeSelf)
                    {
                        dessusBouche.SetActive(true);
                    }
                }

                //    AIMING CROSSHAIRES
                if (player.GetButton("Aim") && player.GetButtonDown("Fire") && !isSlashing && !mustSlash && hasReleasedSlash && crosshairs.activeSelf)
                {
                    // A slash is requested only when Aim is held, Fire was pressed this frame, the
                    // crosshair is already visible, and no slash is running or pending. The
                    // request is consumed later in this frame by one of the aim branches.
                    mustSlash = true;
                    hasReleasedSlash = false;
                }
                else if (!player.GetButton("Aim") || !player.GetButtonDown("Fire"))
                {
                    // GetButtonDown is true for only one frame, so hasReleasedSlash normally turns
                    // true again on the very next frame.
                    if (!hasReleasedSlash)
                    {
                        hasReleasedSlash = true;
                    }
                }

                // The aim-stick axes move the crosshair whether or not Aim is held. Example: a
                // full axis at 60 fps moves it 1500/60 = 25 px per frame.
                float horizontalAxis = player.GetAxis("Aim Horizontal") * aimSpeed * Time.unscaledDeltaTime;
                float verticalAxis = player.GetAxis("Aim Vertical") * aimSpeed * Time.unscaledDeltaTime;
                // Zero on both axes means the aim stick is idle. The crosshair is then hidden only
                // when Aim is also released; see the else branch below.
                if (horizontalAxis != 0 || verticalAxis != 0)
                {
                    // The crosshair first appears on the frog, so it moves outward from the frog's
                    // position.
                    if (!crosshairs.activeSelf)
                    {
                        crosshairs.transform.position = gameObject.transform.position;
                        crosshairs.SetActive(true);
                    }
                    // The crosshair moves in screen pixels so it can be clamped to the safe-area
                    // bounds, then it is converted back to world space.
                    Vector3 convertedPos = Helpers.WorldToScreenPosition2D(crosshairs.transform.position);
                    float newPosX = Mathf.Clamp(convertedPos.x + horizontalAxis, minX, maxX);
                    float newPosY = Mathf.Clamp(convertedPos.y + verticalAxis, minY, maxY);

                    crosshairs.transform.position = Helpers.ScreenToWorldPosition2D(new Vector2(newPosX, newPosY));

                    // A dodge while aiming teleports the frog to the crosshair. The cached
                    // positions and the flame are refreshed to follow the frog.
                    if (dodge)
                    {
                        // The teleport does not check isSlashing. A slash in progress moves the
                        // frog again on its next frame.
                        gameObject.transform.position = crosshairs.transform.position;
                        dodge = false;
                        currentXWorldPosition = gameObject.transform.position.x;
                        currentXScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).x;
                        currentYWorldPosition = gameObject.transform.position.y;
                        currentYScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).y;
                        flame.transform.position = this.transform.position;
                        // When bonus 4 is active, both mini frogs become turrets at the landing
                        // point. InitializePosition places them relative to the frog, and the
                        // resulting positions are stored as their turret anchors, so they stop
                        // following the frog (see the end of Update).
                        if (Singleton<Deroulement>.Instance.bonus4ActiveMiniFrogs)
                        {
                            Singleton<Deroulement>.Instance.miniFrog1.isTourelle = true;
                            Singleton<Deroulement>.Instance.miniFrog2.isTourelle = true;
                            Singleton<Deroulement>.Instance.miniFrog1.InitializePosition(gameObject.transform.position, false);
                            Singleton<Deroulement>.Instance.miniFrog2.InitializePosition(gameObject.transform.position, false);
                            Singleton<Deroulement>.Instance.miniFrog1.tourellePositionWithOffsetFromFrog = Singleton<Deroulement>.Instance.miniFrog1.gameObject.transform.position;
                            Singleton<Deroulement>.Instance.miniFrog2.tourellePositionWithOffsetFromFrog = Singleton<Deroulement>.Instance.miniFrog2.gameObject.transform.position;
                        }
                    }
                    // The slash runs from the frog's current position to the crosshair and then
                    // back. A new request is only acted on when no slash is running.
                    if (mustSlash && !isSlashing)
                    {
                        mustSlash = false;
                        // StartCoroutine with a string name accepts a single argument, so both
                        // endpoints are passed as one array: [0] is the start and [1] is the
                        // turn-around point.
                        Vector3[] frogsPositions = { gameObject.transform.position, crosshairs.transform.position };
                        StartCoroutine("Slash", frogsPositions);
                    }
                }
                else if (crosshairs.activeSelf && !player.GetButton("Aim"))
                {
                    crosshairs.SetActive(false);
                }

                // While Aim is held, the move stick steers the crosshair at aimSpeed and the body
                // stays still.
                if (player.GetButton("Aim"))
                {
                    // These read the move axes, unlike the first aiming block, so either stick can
                    // aim while Aim is held.
                    float horizontalAxis2 = player.GetAxis("Move Horizontal") * aimSpeed * Time.unscaledDeltaTime;
                    float verticalAxis2 = player.GetAxis("Move Vertical") * aimSpeed * Time.unscaledDeltaTime;
                    if (horizontalAxis2 != 0 || verticalAxis2 != 0)
                    {
                        if (!crosshairs.activeSelf)
                        {
                            crosshairs.transform.position = gameObject.transform.position;
                            crosshairs.SetActive(true);
                        }
                        Vector3 convertedPos = Helpers.WorldToScreenPosition2D(crosshairs.transform.position);
                        float newPosX = Mathf.Clamp(convertedPos.x + horizontalAxis2, minX, maxX);
                        float newPosY = Mathf.Clamp(convertedPos.y + verticalAxis2, minY, maxY);

                        crosshairs.transform.position = Helpers.ScreenToWorldPosition2D(new Vector2(newPosX, newPosY));
                    }

                    // Same teleport as above, but reached when Aim is held with a visible
                    // crosshair, even if neither stick moved this frame.
                    if (dodge && crosshairs.activeSelf)
                    {
                        gameObject.transform.position = crosshairs.transform.position;
                        dodge = false;
                        currentXWorldPosition = gameObject.transform.position.x;
                        currentXScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).x;
                        currentYWorldPosition = gameObject.transform.position.y;
                        currentYScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).y;
                        flame.transform.position = this.transform.position;
                        if (Singleton<Deroulement>.Instance.bonus4ActiveMiniFrogs)
                        {
                            Singleton<Deroulement>.Instance.miniFrog1.isTourelle = true;
                            Singleton<Deroulement>.Instance.miniFrog2.isTourelle = true;
                            Singleton<Deroulement>.Instance.miniFrog1.InitializePosition(gameObject.transform.position, false);
                            Singleton<Deroulement>.Instance.miniFrog2.InitializePosition(gameObject.transform.position, false);
                            Singleton<Deroulement>.Instance.miniFrog1.tourellePositionWithOffsetFromFrog = Singleton<Deroulement>.Instance.miniFrog1.gameObject.transform.position;
                            Singleton<Deroulement>.Instance.miniFrog2.tourellePositionWithOffsetFromFrog = Singleton<Deroulement>.Instance.miniFrog2.gameObject.transform.position;
                        }
                    }
                    // The crosshair must be visible before a slash starts, so a request made
                    // before any aiming input simply waits until the crosshair appears.
                    if (mustSlash && !isSlashing && crosshairs.activeSelf)
                    {
                        mustSlash = false;
                        Vector3[] frogsPositions = { gameObject.transform.position, crosshairs.transform.position };
                        StartCoroutine("Slash", frogsPositions);
                    }
                }
                else
                {
                    // When not aiming, the crosshair is hidden and the move stick moves the body.
                    if (crosshairs.activeSelf)
                    {
                        crosshairs.SetActive(false);
                    }
                    
                    // Uses robotSpeed (1000 px/s), which is slower than the 1500 px/s used to move
                    // the crosshair.
                    float horizontalMoveAxis = player.GetAxis("Move Horizontal") * robotSpeed * Time.unscaledDeltaTime;
                    float verticalMoveAxis = player.GetAxis("Move Vertical") * robotSpeed * Time.unscaledDeltaTime;
                    if (horizontalMoveAxis != 0 || verticalMoveAxis != 0)
                    {
                        // During a slash, stick input is ignored and Slash sets the position.
                        if (!isSlashing)
                        {
                            // A pending dodge adds 200 px in the direction of the horizontal
                            // input. Example: an axis of -0.3 gives -200, while purely vertical
                            // input (horizontal exactly 0) gives +200. The flag is cleared even
                            // when the dodge adds nothing.
                            float dodgeX = dodge ? (horizontalMoveAxis < 0 ? -DODGE_X_MOVE : DODGE_X_MOVE) : 0;
                            dodge = false;

                            // Moves in screen pixels, clamps to the bounds, converts back to world
                            // space, then refreshes the cached positions and moves the flame
                            // along.
                            Vector3 convertedPos = Helpers.WorldToScreenPosition2D(gameObject.transform.position);
                            float newPosX = Mathf.Clamp(convertedPos.x + horizontalMoveAxis + dodgeX, minX, maxX);
                            float newPosY = Mathf.Clamp(convertedPos.y + verticalMoveAxis, minY, maxY);

                            gameObject.transform.position = Helpers.ScreenToWorldPosition2D(new Vector2(newPosX, newPosY));
                            currentXWorldPosition = gameObject.transform.position.x;
                            currentXScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).x;
                            currentYWorldPosition = gameObject.transform.position.y;
                            currentYScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).y;
                            flame.transform.position = this.transform.position;
                        }
                    }
                }

                // Releasing Fire outside berserk hides the fingerTouch object, the mouth and, for
                // weapon 3, the flame. During berserk, DemoAngerDestruction controls all of these
                // itself.
                if (player.GetButtonUp("Fire") && !isBerserk)
                {
                    fingerTouch.SetActive(false);
                    if (bouche != null && bouche.activeSelf)
                    {
                        bouche.SetActive(false);
                    }
                    if (dessusBouche != null && dessusBouche.activeSelf)
                    {
                        dessusBouche.SetActive(false);
                    }
                    if (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme == ArmeEnum.Arme_003 && flame != null && flame.activeSelf)
                    {
                        flame.gameObject.SetActive(false);
                    }
                }

                // Also hides everything on any frame where Fire is neither pressed nor held, which
                // covers frames where the release itself was not seen.
                if (!player.GetButtonDown("Fire") && !player.GetButton("Fire") && !isBerserk)
                {
                    if (bouche != null && bouche.activeSelf)
                    {
                        bouche.SetActive(false);
                    }
                    if (dessusBouche != null && dessusBouche.activeSelf)
                    {
                        dessusBouche.SetActive(false);
                    }
                    if (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme == ArmeEnum.Arme_003 && flame != null && flame.activeSelf)
                    {
                        flame.gameObject.SetActive(false);
                    }
                }

                // Any mouse motion without Aim snaps the body, and the hidden crosshair, to the
                // clamped mouse position. The z coordinate is forced to 0.
                if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                {
                    if (!player.GetButton("Aim"))
                    {
                        // The clamp is applied only to the value that is converted to world space.
                        // The cached screen coordinates below store the raw mouse position.
                        Vector3 ClickPosition = Input.mousePosition;
                        float clickPositionX = Mathf.Clamp(ClickPosition.x, minX, maxX);
                        float clickPositionY = Mathf.Clamp(ClickPosition.y, minY, maxY);
                        Vector3 clickPositionWorld = Camera.main.ScreenToWorldPoint(new Vector3(clickPositionX, clickPositionY));
                        gameObject.transform.position = new Vector3(clickPositionWorld.x, clickPositionWorld.y, 0);
                        crosshairs.transform.position = new Vector3(clickPositionWorld.x, clickPositionWorld.y, 0);
                        if (crosshairs.activeSelf)
                        {
                            crosshairs.SetActive(false);
                        }
                        currentXWorldPosition = clickPositionWorld.x;
                        // The cached screen X/Y come from Input.mousePosition itself, so they can
                        // lie outside minX..maxX and minY..maxY.
                        currentXScreenPosition = ClickPosition.x;
                        currentYWorldPosition = clickPositionWorld.y;
                        currentYScreenPosition = ClickPosition.y;
                        flame.transform.position = this.transform.position;
                    }
                }
                // With Aim held, mouse motion moves only the crosshair and makes it visible,
                // leaving the body in place.
                if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                {
                    if (player.GetButton("Aim"))
                    {
                        Vector3 ClickPosition = Input.mousePosition;
                        float clickPositionX = Mathf.Clamp(ClickPosition.x, minX, maxX);
                        float clickPositionY = Mathf.Clamp(ClickPosition.y, minY, maxY);
                        Vector3 clickPositionWorld = Camera.main.ScreenToWorldPoint(new Vector3(clickPositionX, clickPositionY));
                        crosshairs.transform.position = new Vector3(clickPositionWorld.x, clickPositionWorld.y, 0);
                        if (!crosshairs.activeSelf)
                        {
                            crosshairs.SetActive(true);
                        }
                    }
                }

                // Holding the left mouse button without Aim pins the body to the clamped cursor
                // even when the mouse is not moving. This path does not refresh the cached
                // positions or move the flame.
                if (Input.GetMouseButton(0) && !player.GetButton("Aim"))
                {
                    Vector3 ClickPosition = Input.mousePosition;
                    float clickPositionX = Mathf.Clamp(ClickPosition.x, minX, maxX);
                    float clickPositionY = Mathf.Clamp(ClickPosition.y, minY, maxY);
                    Vector3 clickPositionWorld = Camera.main.ScreenToWorldPoint(new Vector3(clickPositionX, clickPositionY));
                    gameObject.transform.position = new Vector3(clickPositionWorld.x, clickPositionWorld.y, 0);
                }

                // Holding Fire without Aim shows the mouth and fires once munitionTimer reaches
                // the current weapon's cadence. No shot is fired while the game is paused
                // (Time.timeScale 0) or during berserk.
                if (player.GetButton("Fire") && !player.GetButton("Aim"))
                {
                    if (bouche != null && !bouche.activeSelf)
                    {
                        bouche.SetActive(true);
                    }
                    if (dessusBouche != null && !dessusBouche.activeSelf)
                    {
                        dessusBouche.SetActive(true);
                    }
                    // Requiring Time.timeScale > 0 also guarantees that Fire's division by
                    // Time.timeScale never divides by zero, because Fire runs synchronously inside
                    // this StartCoroutine call.
                    if (munitionTimer >= Singleton<MunitionsManager>.Instance.CurrentWeapon.Cadence && Time.timeScale > 0 && !isBerserk)
                    {
                        // If the flame is still active from weapon 3 after switching weapons, it
                        // is hidden before the new weapon fires.
                        if (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme != ArmeEnum.Arme_003 && flame != null && flame.gameObject.activeSelf)
                        {
                            flame.gameObject.SetActive(false);
                        }
                        StartCoroutine("Fire");
                        // The timer is set to zero rather than reduced by the cadence, so any
                        // leftover time is dropped and consecutive shots are always at least one
                        // cadence apart.
                        munitionTimer = 0;
                    }
                }

                // The Fury input does the same as clicking the fury button, but only with a full
                // bar and outside berserk.
                if(player.GetButtonDown("Fury") && BarreDeFureur.fillAmount == 1f && !isBerserk)
                {
                    uiBtnBarreFureur_onClick();
                }

                // Advanced after the cadence check, so the first check after a shot already
                // includes one frame's time.
                munitionTimer += Time.unscaledDeltaTime;

                // Mini frogs that are not turrets are placed relative to the frog every frame. A
                // dodge turns them into turrets, which stops this following.
                if(!Singleton<Deroulement>.Instance.miniFrog1.isTourelle)
                {
                    Singleton<Deroulement>.Instance.miniFrog1.InitializePosition(gameObject.transform.position, false);
                }

                if (!Singleton<Deroulement>.Instance.miniFrog2.isTourelle)
                {
                    Singleton<Deroulement>.Instance.miniFrog2.InitializePosition(gameObject.transform.position, false);
                }
            }
        }

        /// <summary>
        /// Each toxic smoke particle collision removes 0.01 health. Example: 100 collisions empty a
        /// full bar. No damage is taken in training mode, after the level ends, while paused, while
        /// jumping or with the anti-bomb shield bonus active.
        /// </summary>
        public void OnParticleCollision(GameObject other)
        {
            lock (syncLock)
            {
                // The tag is compared with Equals, which needs an exact string match.
                if (other.tag.Equals("fumeeToxique") && !Singleton<Deroulement>.Instance.trainingMode && !Singleton<Deroulement>.Instance.niveauTermine && !Singleton<Deroulement>.Instance.jeuEnPause && !detecteurBombe.isJumping)
                {
                    if (!Singleton<Deroulement>.Instance.bonus2Activebouclierantibombe)
                    {
                        // vieCounter can go below zero; only the displayed bar is clamped to 0..1.
                        vieCounter -= 0.01f;
                        BarreDeVie.fillAmount = Mathf.Clamp01(vieCounter); 
                        // Stopping Rougir before restarting it means only one red flash runs, so
                        // an older flash cannot restore the color early.
                        StopCoroutine("Rougir");
                        StartCoroutine("Rougir");
                    }
                }
            }
        }

        /// <summary>
        /// Health, where 1 is full. Smoke and enemy bullets lower it; this class never raises it.
        /// </summary>
        internal float vieCounter = 1f;

        /// <summary>
        /// Three kinds of contact are handled by name prefix or tag: weapon pickups add ammunition,
        /// bonus pickups add one bonus, and enemy bullets deal damage unless the frog is jumping. A
        /// bullet hit while jumping matches none of the branches, so the bullet is not destroyed.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.gameObject != null)
            {
                // Pickups are recognized by their GameObject name prefix, so renaming a pickup
                // prefab changes whether it is collected.
                if (collision.gameObject.name.StartsWith("Arme_"))
                {
                    // The type is read before Destroy is called. Unity performs the actual
                    // destruction later in the frame.
                    ArmeEnum type = collision.gameObject.GetComponent<ArmeLoad>().Type;
                    Destroy(collision.gameObject); 
                    // 20 is the default amount for any weapon type not listed below, including
                    // Arme_001 and Arme_004.
                    int amount = 20;
                    if (type.Equals(ArmeEnum.Arme_002))
                    {
                        amount = Constantes.ARME002_LOAD_QTY;
                    }
                    else if (type.Equals(ArmeEnum.Arme_003))
                    {
                        amount = Constantes.ARME003_LOAD_QTY;
                    }
                    else if (type.Equals(ArmeEnum.Arme_005))
                    {
                        amount = Constantes.ARME005_LOAD_QTY;
                    }
                    else if (type.Equals(ArmeEnum.Arme_006))
                    {
                        amount = Constantes.ARME006_LOAD_QTY;
                    }
                    else if (type.Equals(ArmeEnum.Arme_BombPackante))
                    {
                        amount = Constantes.ARMEBOMBPACKANTE_LOAD_QTY;
                    }
                    // The ammunition is added to MunitionsManager's count for that type. Fire
                    // later spends it one shot at a time.
                    Singleton<MunitionsManager>.Instance.AddMunitions(type, amount);
                }
                else if (collision.gameObject.name.StartsWith("Bonus_"))
                {
                    // Each bonus pickup adds one bonus of its type to Deroulement.
                    BonusEnum type = collision.gameObject.GetComponent<Bonus>().TypeBonus;
                    Destroy(collision.gameObject);
                    Singleton<Deroulement>.Instance.AddBonus(type, 1);
                }
                else if (collision.gameObject.tag.Equals("bulletDeMouche") && !detecteurBombe.isJumping)
                {
                    // With the anti-bomb shield active, no damage, flash, shake or vibration
                    // happens, but the impact effect still plays and the bullet is still
                    // destroyed.
                    if (!Singleton<Deroulement>.Instance.bonus2Activebouclierantibombe)
                    {
                        var munition = collision.gameObject.GetComponent<Munition>();
                        if (munition != null)
                        {
                            if (!Singleton<Deroulement>.Instance.trainingMode)
                            {
                                // Damage is Force divided by 100. Example: Force 10 removes 0.1,
                                // so ten such hits empty a full bar. In training mode only the
                                // flash, camera shake and vibration happen.
                                vieCounter -= munition.Force / 100f;
                                BarreDeVie.fillAmount = Mathf.Clamp01(vieCounter); 
                            }
                            StopCoroutine("Rougir");
                            StartCoroutine("Rougir");
                            Singleton<CameraShake>.Instance.ShakeHard();
                            VibrateMedium(VIBRATION_DURATION_FROG_SHOT);
                        }
                    }
                    // Deactivating and then reactivating the single impact copy at the bullet's
                    // position re-enables it for every hit.
                    impactDeBalle.SetActive(false);
                    impactDeBalle.gameObject.transform.position = collision.gameObject.transform.position;
                    impactDeBalle.SetActive(true);
                    // The enemy bullet is always removed on contact when not jumping, whether or
                    // not it dealt damage.
                    Destroy(collision.gameObject);
                }
            }
        }

        /// <summary>
        /// Hidden on Fire release and by ReinitFrog. This class never shows it.
        /// </summary>
        public GameObject fingerTouch;

        /// <summary>
        /// Assigns clips and volumes to the three shot channels for one weapon. Arme_001 and
        /// Arme_002 share the same set. Enum values not listed leave the previous set in place.
        /// </summary>
        internal void SetWeaponSoundEffect(ArmeEnum arme)
        {
            switch (arme)
            {
                // The third channel has no clip for weapons 1 to 3, so PlayWeaponSound skips it
                // for them.
                case ArmeEnum.Arme_001:
                    munitionDingAudioSource.clip = bulletDing_clip;
                    munitionBisDingAudioSource.clip = bulletRicochetDing_clip;
                    munitionTerDingAudioSource.clip = null;
                    munitionDingAudioSource.volume = 0.2f;
                    munitionBisDingAudioSource.volume = 0.5f;
                    munitionTerDingAudioSource.volume = 0.5f;
                    break;
                case ArmeEnum.Arme_002:
                    munitionDingAudioSource.clip = bulletDing_clip;
                    munitionBisDingAudioSource.clip = bulletRicochetDing_clip;
                    munitionTerDingAudioSource.clip = null;
                    munitionDingAudioSource.volume = 0.2f;
                    munitionBisDingAudioSource.volume = 0.5f;
                    munitionTerDingAudioSource.volume = 0.5f;
                    break;
                // Weapon 3 pairs the flame clip with the desintegration clip, all at 0.7 volume.
                case ArmeEnum.Arme_003:
                    munitionDingAudioSource.clip = flameDing_clip;
                    munitionBisDingAudioSource.clip = desintegrationDing_clip;
                    munitionTerDingAudioSource.clip = null;
                    munitionDingAudioSource.volume = 0.7f;
                    munitionBisDingAudioSource.volume = 0.7f;
                    munitionTerDingAudioSource.volume = 0.7f;
                    break;
                // Weapon 4 is the only set that fills all three channels.
                case ArmeEnum.Arme_004:
                    munitionDingAudioSource.clip = laserDing_clip;
                    munitionBisDingAudioSource.clip = laser2Ding_clip;
                    munitionTerDingAudioSource.clip = laser3Ding_clip;
                    munitionDingAudioSource.volume = 0.5f;
                    munitionBisDingAudioSource.volume = 0.5f;
                    munitionTerDingAudioSource.volume = 0.5f;
                    break;
            }
        }

        /// <summary>
        /// Dashes the frog to the far point and back, with collisions set to trigger mode and
        /// slashSaber enabled for the whole slash. Each leg lasts 0.2 s scaled by the slash length
        /// relative to the safe-area diagonal. Example: a slash half the diagonal long takes 0.1 s
        /// out and 0.1 s back. Cached positions and the flame follow every frame.
        /// </summary>
        IEnumerator Slash(Vector3[] startToEndWorldPositions)
        {
            isSlashing = true;
            slashSaber.enabled = true;
            collider.isTrigger = true;
            slashTrail.SetActive(true);
            // The safe-area corners are converted to world space so the slash length and the
            // diagonal use the same units.
            Vector3 lowerleft = Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMin, Screen.safeArea.yMin, 0));
            Vector3 topright = Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax, Screen.safeArea.yMax, 0));
            float safeAreaDiagonalWorld = Vector3.Distance(lowerleft, topright);
            float slashDistanceWorld = Vector3.Distance(startToEndWorldPositions[0], startToEndWorldPositions[1]);
            // Only a full-diagonal slash takes the whole 0.2 s per leg; shorter slashes are
            // proportionally faster, so the dash speed is the same for every length.
            float timeToParcours = slashDistanceWorld * 0.2f / safeAreaDiagonalWorld;
            // A zero-length slash would divide by zero in the lerp below, so it exits early. The
            // trail activated above is then hidden by Update, since isSlashing is false again.
            if (slashDistanceWorld == 0)
            {
                collider.isTrigger = false;
                slashSaber.enabled = false;
                isSlashing = false;
                yield break;
            }
            // The lerp fraction is clamped, so even a long last frame ends the leg exactly on the
            // far point.
            float counter = 0;
            while (counter < timeToParcours)
            {
                yield return new WaitForEndOfFrame();
                counter += Time.unscaledDeltaTime;
                gameObject.transform.position = Vector3.Lerp(startToEndWorldPositions[0], startToEndWorldPositions[1], Mathf.Clamp01(counter / timeToParcours));
                currentXWorldPosition = gameObject.transform.position.x;
                currentXScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).x;
                currentYWorldPosition = gameObject.transform.position.y;
                currentYScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).y;
                flame.transform.position = this.transform.position;
            }
            // Each slash that reaches its far point adds 0.2 to the fury bonus (outside training
            // mode). A slash stopped earlier adds nothing.
            if (!Singleton<Deroulement>.Instance.trainingMode)
            {
                fureurbonusCounter += 0.2f;
                BarreDeFureur.fillAmount = Mathf.Clamp01((fureurArme2Counter + fureurArme3Counter + fureurArme4Counter + fureurbonusCounter) / 100f);
            }

            // The return leg reuses the same duration, so the frog ends exactly where the slash
            // began.
            counter = 0;
            while (counter < timeToParcours)
            {
                yield return new WaitForEndOfFrame();
                counter += Time.unscaledDeltaTime;
                gameObject.transform.position = Vector3.Lerp(startToEndWorldPositions[1], startToEndWorldPositions[0], Mathf.Clamp01(counter / timeToParcours));
                currentXWorldPosition = gameObject.transform.position.x;
                currentXScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).x;
                currentYWorldPosition = gameObject.transform.position.y;
                currentYScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).y;
                flame.transform.position = this.transform.position;
            }
            // Undone in the reverse order of setup. ReinitFrog does the same if it stops the slash
            // partway.
            slashTrail.SetActive(false);
            collider.isTrigger = false;
            slashSaber.enabled = false;
            isSlashing = false;
        }

        /// <summary>
        /// Fires one shot of the current weapon from 0.9 world units above the frog. Weapons 2 to 4
        /// first check their ammunition (except in tutorial or training mode); when it is empty the
        /// weapon switches back to Arme_001 and nothing is fired. The method then charges fury,
        /// sets the projectile's velocity, plays feedback and spends one unit of ammunition.
        /// </summary>
        IEnumerator Fire()
        {
            // The same 0.9 offset is used as the muzzle point in DemoAngerDestruction.
            Vector3 frogmouthposition = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0);
            GameObject newMunition;
            switch (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme)
            {
                case ArmeEnum.Arme_002:
                    // Running out of ammunition switches to weapon 1 through MunitionsManager's
                    // button handler and ends this shot without firing or charging fury.
                    if (Singleton<MunitionsManager>.Instance.nbMunitions002 <= 0 && !Singleton<Deroulement>.Instance.tutorialMode && !Singleton<Deroulement>.Instance.trainingMode)
                    {
                        Singleton<MunitionsManager>.Instance.uiBtnArme001_onClick();
                        yield break;
                    }
                    newMunition = Instantiate(bullet, frogmouthposition, Quaternion.identity);
                    if (!Singleton<Deroulement>.Instance.trainingMode)
                    {
                        // Each weapon's fury share is capped at 33. Weapon 2 adds 0.1 per shot,
                        // weapon 3 adds 0.15 and weapon 4 adds 1.
                        this.fureurArme2Counter = Mathf.Clamp(fureurArme2Counter + 0.1f, 0, 33f);
                    }
                    break;
                case ArmeEnum.Arme_003:
                    if (Singleton<MunitionsManager>.Instance.nbMunitions003 <= 0 && !Singleton<Deroulement>.Instance.tutorialMode && !Singleton<Deroulement>.Instance.trainingMode)
                    {
                        Singleton<MunitionsManager>.Instance.uiBtnArme001_onClick();
                        yield break;
                    }
                    // Weapon 3 reuses the single flame object instead of instantiating a new one,
                    // which is why it is never destroyed below.
                    newMunition = flame;
                    if (!Singleton<Deroulement>.Instance.trainingMode)
                    {
                        fureurArme3Counter = Mathf.Clamp(fureurArme3Counter + 0.15f, 0, 33f);
                    }
                    break;
                case ArmeEnum.Arme_004:
                    if (Singleton<MunitionsManager>.Instance.nbMunitions004 <= 0 && !Singleton<Deroulement>.Instance.tutorialMode && !Singleton<Deroulement>.Instance.trainingMode)
                    {
                        Singleton<MunitionsManager>.Instance.uiBtnArme001_onClick();
                        yield break;
                    }
                    newMunition = Instantiate(laser, frogmouthposition, Quaternion.identity);
                    if (!Singleton<Deroulement>.Instance.trainingMode)
                    {
                        fureurArme4Counter = Mathf.Clamp(fureurArme4Counter + 1, 0, 33f);
                    }
                    break;
                case ArmeEnum.Arme_001:
                default:
                    newMunition = Instantiate(bullet, frogmouthposition, Quaternion.identity);
                    break;
            }
            // Every fired shot adds 0.1 bonus fury, including weapon 1, whose own counter does not
            // exist.
            if (!Singleton<Deroulement>.Instance.trainingMode)
            {
                fureurbonusCounter += 0.1f;
                BarreDeFureur.fillAmount = Mathf.Clamp01((fureurArme2Counter + fureurArme3Counter + fureurArme4Counter + fureurbonusCounter) / 100f);
            }
            if (newMunition != null)
            {
                Rigidbody2D rb = newMunition.GetComponent<Rigidbody2D>();
                // The shared flame, or a template that is inactive, is switched on here.
                // Activation happens before the velocity is set below.
                if (!newMunition.activeSelf)
                {
                    newMunition.SetActive(true);
                }
                if (rb != null)
                {
                    // Dividing by Time.timeScale keeps the shot's real-time speed constant.
                    // Example: with timeScale 2 the velocity is halved, but physics runs twice as
                    // fast, so the shot covers the same distance per real second.
                    if (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme == ArmeEnum.Arme_004)
                    {
                        rb.velocity = munitionLaserVelocity / Time.timeScale;
                    }
                    else if (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme == ArmeEnum.Arme_003)
                    {
                        rb.velocity = Vector2.zero;
                    }
                    else
                    {
                        rb.velocity = munitionVelocity / Time.timeScale;
                    }
                }
                switch (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme)
                {
                    case ArmeEnum.Arme_004:
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_004);
                        break;
                    case ArmeEnum.Arme_002:
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_002);
                        break;
                    case ArmeEnum.Arme_003:
                        Singleton<CameraShake>.Instance.Shake();
                        Vibrate(ArmeEnum.Arme_003);
                        break;
                }
                PlayWeaponSound();
                // Weapon 1 never uses ammunition, and in training mode nothing does. In tutorial
                // mode shots still remove ammunition even though the empty-check above is skipped.
                if (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme != ArmeEnum.Arme_001 && !Singleton<Deroulement>.Instance.trainingMode)
                {
                    Singleton<MunitionsManager>.Instance.RemoveMunitions(Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme, 1);
                }
                // Instantiated shots are destroyed after 5 seconds; the flame is excluded so it
                // can be reused.
                if (Singleton<MunitionsManager>.Instance.CurrentWeapon.TypeArme != ArmeEnum.Arme_003 && newMunition != flame)
                {
                    Destroy(newMunition, 5);
                }
            }
            // The yield only makes this method a coroutine. Everything above runs synchronously
            // inside the StartCoroutine call that started it.
            yield return null;
        }

        /// <summary>
        /// Always plays the first channel. Each of the other two plays only if it has a clip and a
        /// random draw succeeds. Next(-2, 2) returns -2, -1, 0 or 1, and only 1 passes, so each
        /// extra clip plays about once in four shots.
        /// </summary>
        private void PlayWeaponSound()
        {
            if (munitionDingAudioSource != null)
            {
                munitionDingAudioSource.Play();
                // Each extra channel makes its own draw, so both, one or neither may play for a
                // given shot.
                if (munitionBisDingAudioSource != null && munitionBisDingAudioSource.clip != null && _randomizer.Next(-2, 2) > 0)
                {
                    munitionBisDingAudioSource.Play();
                }
                if (munitionTerDingAudioSource != null && munitionTerDingAudioSource.clip != null && _randomizer.Next(-2, 2) > 0)
                {
                    munitionTerDingAudioSource.Play();
                }
            }
        }

        /// <summary>
        /// Resets the frog for a new run: outside tutorial mode it stops every coroutine on this
        /// component and undoes any slash in progress. It then hides the mouth and fingerTouch,
        /// clears malade, recomputes the screen bounds, refreshes the cached positions and stops
        /// vibration.
        /// </summary>
        internal void ReinitFrog()
        {
            lock (syncLock)
            {
                // In tutorial mode, running coroutines (berserk, slash, color or size animations)
                // are left running.
                if (!Singleton<Deroulement>.Instance.tutorialMode)
                {
                    StopAllCoroutines();
                    // A slash stopped halfway is undone as at its end; Update hides the trail.
                    isSlashing = false;
                    collider.isTrigger = false;
                    slashSaber.enabled = false;
                }
                // Only the flag is cleared here; Time.timeScale is not touched.
                malade = false;
                bouche.SetActive(false);
                dessusBouche.SetActive(false);
                fingerTouch.SetActive(false);
                // Bounds are recomputed on every reinit, so a changed safe area is picked up.
                SetScreenBounds();
                currentXWorldPosition = gameObject.transform.position.x;
                currentXScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).x;
                currentYWorldPosition = gameObject.transform.position.y;
                currentYScreenPosition = Helpers.WorldToScreenPosition2D(gameObject.transform.position).y;
                // Uses the Rewired player bound in Awake, so it works even when called from Start.
                player.StopVibration(); 
            }
        }

        /// <summary>
        /// Doubles Time.timeScale relative to Deroulement.currentTimeScale for five rounds, each of
        /// which waits for the game to be unpaused and then one real-time second. A pause during
        /// one of those seconds does not extend it. The method waits for an unpause once more
        /// before restoring the base timeScale, so the restore never overrides a pause.
        /// </summary>
        IEnumerator Malade()
        {
            var wait1sec = new WaitForSecondsRealtime(1f);
            // Both wait objects are built once and reused in every round.
            var waituntilNonJeuEnPause = new WaitUntil(() => { return !Singleton<Deroulement>.Instance.jeuEnPause; });
            
            malade = true;

            // Example: a base timeScale of 1 becomes 2, so scaled gameplay runs twice as fast for
            // about five real seconds.
            Time.timeScale = Singleton<Deroulement>.Instance.currentTimeScale * 2;
            for (var maladeCounter = 0; maladeCounter < 5; maladeCounter++)
            {
                yield return waituntilNonJeuEnPause;
                yield return wait1sec;
            }
            yield return waituntilNonJeuEnPause;

            // Restores Deroulement's current value rather than dividing by 2, so the base value is
            // read again here at the end.
            Time.timeScale = Singleton<Deroulement>.Instance.currentTimeScale;

            malade = false;
        }

        /// <summary>
        /// The berserk sequence: a hard two-second vibration, bonus 3 stopped, a speech bubble,
        /// then the king-size, color and roueDentee animations. It waits until all three are
        /// finished, switches to weapon 1, and loops through scripted weapon phases while in menu
        /// demo or berserk. Afterwards it switches back to weapon 1 and starts the reverse
        /// animations. Every wait inside the phases first waits for the game to be unpaused.
        /// </summary>
        IEnumerator DemoAngerDestruction()
        {
            // VIBRATION_DURATION_FURY is 2 seconds, and VibrateHard can interrupt any weaker
            // vibration that is running.
            VibrateHard(VIBRATION_DURATION_FURY);
            Singleton<Deroulement>.Instance.StopBonus3Immediate();
            Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_ANGER_DESTRUCTION");
            StartCoroutine("KingSizeProgressive");
            StartCoroutine("ReverseColorProgressive", false);
            StartCoroutine("AnimateBonus6RoueDenteePoping");
            // All four flags are set only at the end of their coroutines, so the scripted firing
            // starts only once the transformation has fully finished.
            yield return new WaitUntil(() => isKingSize && isReversedColored && isRoueDenteeVisible);
            //Arme001
            Singleton<MunitionsManager>.Instance.uiBtnArme001_onClick();
            // One WaitUntil object is reused for every pause check in the loop.
            var waituntilNonJeuEnPause = new WaitUntil(() => { return !Singleton<Deroulement>.Instance.jeuEnPause; });
            // The timers keep running across phases. Laser shots every 1 s and bombs every 1.5 s
            // keep firing through each 4 s phase, and weapon 1 bullets also fire during the laser
            // and bomb phases. Only the weapon 2 timer counts during its own phases alone.
            float munition1subcounter = 0f;
            float munition2subcounter = 0f;
            float munition3subcounter = 0f;
            float munition4subcounter = 0f;
            float munition5subcounter = 0f;
            // One pass through the loop is eight phases lasting 4, 2, 4, 2, 4, 4, 4 and 2 seconds
            // (about 26 s), each slightly longer because of the `<=` checks. A real berserk ends
            // after one pass because isBerserk is cleared at the end. The menu demo repeats for as
            // long as mustDemoAngerDestruction stays true.
            while (mustDemoAngerDestruction || isBerserk)
            {
               
                //ARME001
                SetWeaponSoundEffect(ArmeEnum.Arme_001);
                // Each phase resets its own counter and its own weapon's timer. The laser and bomb
                // timers are not reset here, so they carry over between phases.
                float counter = 0;
                munition1subcounter = 0;
                if (bouche != null && !bouche.activeSelf)
                {
                    bouche.SetActive(true);
                }
                if (dessusBouche != null && !dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(true);
                }
                // The first bullet of the phase is fired immediately, before the timed loop.
                // Velocities here are not divided by Time.timeScale, unlike in Fire.
                var newMunition = Instantiate(bullet, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                Rigidbody2D rb = newMunition.GetComponent<Rigidbody2D>();
                newMunition.SetActive(true);
                rb.velocity = munitionVelocity;
                PlayWeaponSound();
                Destroy(newMunition, 5);
                // The loop ends on the first frame after more than 4 seconds of unpaused unscaled
                // time.
                while (counter <= 4)
                {
                    // Waiting for unpause before the end-of-frame yield means paused time is never
                    // counted, since unscaledDeltaTime is added only after both yields.
                    yield return waituntilNonJeuEnPause;
                    yield return new WaitForEndOfFrame();
                    munition1subcounter += Time.unscaledDeltaTime;
                    munition4subcounter += Time.unscaledDeltaTime;
                    munition5subcounter += Time.unscaledDeltaTime;
                    counter += Time.unscaledDeltaTime;
                    // Each timer that has reached its cadence fires one shot and restarts from
                    // zero. At most one shot per weapon is fired per frame, however long the frame
                    // was.
                    if (munition1subcounter >= Constantes.ARME001_CADENCE)
                    {
                        // next munition
                        newMunition = Instantiate(bullet, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionVelocity;
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition1subcounter = 0;
                    }
                    // Lasers interleave with the bullets here, with camera shake and weapon 4
                    // vibration, and they use the bullet sound set chosen for this phase.
                    if (munition4subcounter >= Constantes.ARME004_CADENCE)
                    {
                        newMunition = Instantiate(laser, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionLaserVelocity;
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_004);
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition4subcounter = 0;
                    }
                    // Bomb launches are delegated to MunitionsManager's coroutine; this component
                    // only times them.
                    if (munition5subcounter >= Constantes.ARME005_CADENCE)
                    {
                        Singleton<MunitionsManager>.Instance.StartCoroutine("AnimateBombe005Launch");
                        munition5subcounter = 0;
                    }
                }
                // The mouth is closed between phases and reopened at the start of the next phase.
                if (bouche != null && bouche.activeSelf)
                {
                    bouche.SetActive(false);
                }
                if (dessusBouche != null && dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(false);
                }



                //ARME003
                SetWeaponSoundEffect(ArmeEnum.Arme_003);
                // Flame phase: the single flame object follows the muzzle point for 2 seconds,
                // with shake, vibration and sound on weapon 3's cadence. No bullet, laser or bomb
                // timers advance during it.
                counter = 0;
                munition3subcounter = 0;
                // The shared flame is reused rather than instantiated, so it is switched off at
                // the end of the phase instead of destroyed.
                newMunition = flame;
                newMunition.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0);
                if (bouche != null && !bouche.activeSelf)
                {
                    bouche.SetActive(true);
                }
                if (dessusBouche != null && !dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(true);
                }
                newMunition.gameObject.SetActive(true);
                // Flame phases last 2 seconds; the other phases last 4.
                while (counter <= 2)
                {
                    yield return waituntilNonJeuEnPause;
                    yield return new WaitForEndOfFrame();
                    // The flame is repositioned every frame because it is a separate object that
                    // does not follow the frog by itself.
                    newMunition.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0);
                    counter += Time.unscaledDeltaTime;
                    munition3subcounter += Time.unscaledDeltaTime;
                    // The flame object stays active the whole phase; only the shake, vibration and
                    // sound are paced by the cadence.
                    if (munition3subcounter >= Constantes.ARME003_CADENCE)
                    {
                        Singleton<CameraShake>.Instance.Shake();
                        Vibrate(ArmeEnum.Arme_003);
                        PlayWeaponSound();
                        munition3subcounter = 0;
                    }
                }
                // Hiding the flame here means the next phase starts without it, even if the frog
                // keeps moving.
                newMunition.gameObject.SetActive(false);
                if (bouche != null && bouche.activeSelf)
                {
                    bouche.SetActive(false);
                }
                if (dessusBouche != null && dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(false);
                }




                //ARME002
                SetWeaponSoundEffect(ArmeEnum.Arme_002);
                // Weapon 2 phase: the bullet template is fired on weapon 2's cadence, with medium
                // shake and weapon 2 vibration. The laser and bomb timers keep running, while
                // weapon 1's timer pauses.
                counter = 0;
                munition2subcounter = 0;
                if (bouche != null && !bouche.activeSelf)
                {
                    bouche.SetActive(true);
                }
                if (dessusBouche != null && !dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(true);
                }
                newMunition = Instantiate(bullet, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                newMunition.SetActive(true);
                rb = newMunition.GetComponent<Rigidbody2D>();
                rb.velocity = munitionVelocity;
                Singleton<CameraShake>.Instance.ShakeMedium();
                Vibrate(ArmeEnum.Arme_002);
                PlayWeaponSound();
                Destroy(newMunition, 5);
                // Same 4-second timed loop as the weapon 1 phase, but with munition2subcounter in
                // place of munition1subcounter.
                while (counter <= 4)
                {
                    yield return waituntilNonJeuEnPause;
                    yield return new WaitForEndOfFrame();
                    counter += Time.unscaledDeltaTime;
                    munition2subcounter += Time.unscaledDeltaTime;
                    munition4subcounter += Time.unscaledDeltaTime;
                    munition5subcounter += Time.unscaledDeltaTime;
                    if (munition2subcounter >= Constantes.ARME002_CADENCE)
                    {
                        // next munition
                        newMunition = Instantiate(bullet, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionVelocity;
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_002);
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition2subcounter = 0;
                    }
                    if (munition4subcounter >= Constantes.ARME004_CADENCE)
                    {
                        newMunition = Instantiate(laser, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionLaserVelocity;
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_004);
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition4subcounter = 0;
                    }
                    if (munition5subcounter >= Constantes.ARME005_CADENCE)
                    {
                        Singleton<MunitionsManager>.Instance.StartCoroutine("AnimateBombe005Launch");
                        munition5subcounter = 0;
                    }
                }
                if (bouche != null && bouche.activeSelf)
                {
                    bouche.SetActive(false);
                }
                if (dessusBouche != null && dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(false);
                }



                //ARME003
                SetWeaponSoundEffect(ArmeEnum.Arme_003);
                // Second flame phase, identical to the first.
                counter = 0;
                munition3subcounter = 0;
                newMunition = flame;
                newMunition.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0);
                if (bouche != null && !bouche.activeSelf)
                {
                    bouche.SetActive(true);
                }
                if (dessusBouche != null && !dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(true);
                }
                newMunition.gameObject.SetActive(true);
                while (counter <= 2)
                {
                    yield return waituntilNonJeuEnPause;
                    yield return new WaitForEndOfFrame();
                    counter += Time.unscaledDeltaTime;
                    munition3subcounter += Time.unscaledDeltaTime;
                    newMunition.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0);
                    if (munition3subcounter >= Constantes.ARME003_CADENCE)
                    {
                        Singleton<CameraShake>.Instance.Shake();
                        Vibrate(ArmeEnum.Arme_003);
                        PlayWeaponSound();
                        munition3subcounter = 0;
                    }
                }
                newMunition.gameObject.SetActive(false);
                if (bouche != null && bouche.activeSelf)
                {
                    bouche.SetActive(false);
                }
                if (dessusBouche != null && dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(false);
                }


                //ARME004
                SetWeaponSoundEffect(ArmeEnum.Arme_004);
                // Weapon 4 phase: one laser fires at once, then lasers, weapon 1 bullets and bombs
                // continue on their own timers. Only the laser timer is reset at the start, so
                // bullets and bombs resume from where the earlier phases left them.
                counter = 0;
                munition4subcounter = 0;
                if (bouche != null && !bouche.activeSelf)
                {
                    bouche.SetActive(true);
                }
                if (dessusBouche != null && !dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(true);
                }
                newMunition = Instantiate(laser, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                rb = newMunition.GetComponent<Rigidbody2D>();
                newMunition.SetActive(true);
                rb.velocity = munitionLaserVelocity;
                Singleton<CameraShake>.Instance.ShakeMedium();
                Vibrate(ArmeEnum.Arme_004);
                PlayWeaponSound();
                Destroy(newMunition, 5);
                while (counter <= 4)
                {
                    yield return waituntilNonJeuEnPause;
                    yield return new WaitForEndOfFrame();
                    counter += Time.unscaledDeltaTime;
                    // munition1subcounter was last reset in the weapon 1 phase and did not advance
                    // during the phases in between, so the first bullet here may come earlier than
                    // a full cadence.
                    munition1subcounter += Time.unscaledDeltaTime;
                    munition4subcounter += Time.unscaledDeltaTime;
                    munition5subcounter += Time.unscaledDeltaTime;
                    if (munition1subcounter >= Constantes.ARME001_CADENCE)
                    {
                        // next munition
                        newMunition = Instantiate(bullet, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionVelocity;
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition1subcounter = 0;
                    }
                    if (munition4subcounter >= Constantes.ARME004_CADENCE)
                    {
                        newMunition = Instantiate(laser, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionLaserVelocity;
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_004);
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition4subcounter = 0;
                    }
                    if (munition5subcounter >= Constantes.ARME005_CADENCE)
                    {
                        Singleton<MunitionsManager>.Instance.StartCoroutine("AnimateBombe005Launch");
                        munition5subcounter = 0;
                    }
                }
                if (bouche != null && bouche.activeSelf)
                {
                    bouche.SetActive(false);
                }
                if (dessusBouche != null && dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(false);
                }



                //ARME002
                SetWeaponSoundEffect(ArmeEnum.Arme_002);
                // Second weapon 2 phase, identical to the first.
                counter = 0;
                munition2subcounter = 0;
                if (bouche != null && !bouche.activeSelf)
                {
                    bouche.SetActive(true);
                }
                if (dessusBouche != null && !dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(true);
                }
                newMunition = Instantiate(bullet, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                newMunition.SetActive(true);
                rb = newMunition.GetComponent<Rigidbody2D>();
                rb.velocity = munitionVelocity;
                Singleton<CameraShake>.Instance.ShakeMedium();
                Vibrate(ArmeEnum.Arme_002);
                PlayWeaponSound();
                Destroy(newMunition, 5);
                while (counter <= 4)
                {
                    yield return waituntilNonJeuEnPause;
                    yield return new WaitForEndOfFrame();
                    counter += Time.unscaledDeltaTime;
                    munition2subcounter += Time.unscaledDeltaTime;
                    munition4subcounter += Time.unscaledDeltaTime;
                    munition5subcounter += Time.unscaledDeltaTime;
                    if (munition2subcounter >= Constantes.ARME002_CADENCE)
                    {
                        // next munition
                        newMunition = Instantiate(bullet, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionVelocity;
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_002);
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition2subcounter = 0;
                    }
                    if (munition4subcounter >= Constantes.ARME004_CADENCE)
                    {
                        newMunition = Instantiate(laser, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionLaserVelocity;
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_004);
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition4subcounter = 0;
                    }
                    if (munition5subcounter >= Constantes.ARME005_CADENCE)
                    {
                        Singleton<MunitionsManager>.Instance.StartCoroutine("AnimateBombe005Launch");
                        munition5subcounter = 0;
                    }
                }
                if (bouche != null && bouche.activeSelf)
                {
                    bouche.SetActive(false);
                }
                if (dessusBouche != null && dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(false);
                }



                //ARME005
                counter = 0;
                // Bomb phase: a bomb launches at once, then bullets, lasers and further bombs
                // follow on their timers. No sound set is chosen here, so shots keep the weapon 2
                // set left by the previous phase.
                munition5subcounter = 0;
                if (bouche != null && !bouche.activeSelf)
                {
                    bouche.SetActive(true);
                }
                if (dessusBouche != null && !dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(true);
                }
                // The bomb timer is reset just before this immediate launch, so the next bomb
                // comes a full cadence later.
                Singleton<MunitionsManager>.Instance.StartCoroutine("AnimateBombe005Launch");
                while (counter <= 4)
                {
                    yield return waituntilNonJeuEnPause;
                    yield return new WaitForEndOfFrame();

                    counter += Time.unscaledDeltaTime;
                    munition1subcounter += Time.unscaledDeltaTime;
                    munition4subcounter += Time.unscaledDeltaTime;
                    munition5subcounter += Time.unscaledDeltaTime;
                    if (munition1subcounter >= Constantes.ARME001_CADENCE)
                    {
                        // next munition
                        newMunition = Instantiate(bullet, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionVelocity;
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition1subcounter = 0;
                    }
                    if (munition4subcounter >= Constantes.ARME004_CADENCE)
                    {
                        newMunition = Instantiate(laser, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0), Quaternion.identity);
                        rb = newMunition.GetComponent<Rigidbody2D>();
                        newMunition.SetActive(true);
                        rb.velocity = munitionLaserVelocity;
                        Singleton<CameraShake>.Instance.ShakeMedium();
                        Vibrate(ArmeEnum.Arme_004);
                        PlayWeaponSound();
                        Destroy(newMunition, 5);
                        munition4subcounter = 0;
                    }
                    if (munition5subcounter >= Constantes.ARME005_CADENCE)
                    {
                        Singleton<MunitionsManager>.Instance.StartCoroutine("AnimateBombe005Launch");
                        munition5subcounter = 0;
                    }
                }
                if (bouche != null && bouche.activeSelf)
                {
                    bouche.SetActive(false);
                }
                if (dessusBouche != null && dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(false);
                }


                //ARME003
                SetWeaponSoundEffect(ArmeEnum.Arme_003);
                // Final flame phase of the pass. Its sound set is also the one still in place when
                // the next pass begins with weapon 1.
                counter = 0;
                munition3subcounter = 0;
                newMunition = flame;
                newMunition.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0);
                if (bouche != null && !bouche.activeSelf)
                {
                    bouche.SetActive(true);
                }
                if (dessusBouche != null && !dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(true);
                }
                newMunition.gameObject.SetActive(true);
                while (counter <= 2)
                {
                    yield return waituntilNonJeuEnPause;
                    yield return new WaitForEndOfFrame();
                    counter += Time.unscaledDeltaTime;
                    munition3subcounter += Time.unscaledDeltaTime;
                    newMunition.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.9f, 0);
                    if (munition3subcounter >= Constantes.ARME003_CADENCE)
                    {
                        Singleton<CameraShake>.Instance.Shake();
                        Vibrate(ArmeEnum.Arme_003);
                        PlayWeaponSound();
                        munition3subcounter = 0;
                    }
                }
                newMunition.gameObject.SetActive(false);
                if (bouche != null && bouche.activeSelf)
                {
                    bouche.SetActive(false);
                }
                if (dessusBouche != null && dessusBouche.activeSelf)
                {
                    dessusBouche.SetActive(false);
                }
                // Clearing isBerserk here ends a real berserk after one pass. The menu demo keeps
                // looping because mustDemoAngerDestruction is still true.
                isBerserk = false;
            }
            if (bouche != null && bouche.activeSelf)
            {
                bouche.SetActive(false);
            }
            if (dessusBouche != null && dessusBouche.activeSelf)
            {
                dessusBouche.SetActive(false);
            }
            //back to arme001
            Singleton<MunitionsManager>.Instance.uiBtnArme001_onClick();
            // Switching back to weapon 1 and starting the reverse animations mirrors the setup at
            // the top of the method. The same three calls appear in Update for the level-end and
            // menu-close cases, which stop this coroutine before it reaches here.
            isBerserk = false;
            // The reverse animations are started by name, so a later StopCoroutine with the same
            // names could cancel them.
            StartCoroutine("ResizeProgressive");
            StartCoroutine("ReverseColorProgressive", true);
            StartCoroutine("AnimateBonus6RoueDenteeHiding");
            yield return null;
        }

        /// <summary>
        /// Hit flash: sets all four renderers to red for three end-of-frame waits, then restores
        /// white during berserk or green otherwise. It overrides whatever a color transition had
        /// set at that moment.
        /// </summary>
        IEnumerator Rougir()
        {
            // Skips the flash when the RobotFrog singleton reports that it is shutting down.
            if (Singleton<RobotFrog>.m_ShuttingDown)
            {
                yield break;
            }
            Color hitColor = Color.red;
            flyingfrogSR.color = hitColor;
            boucheSR.color = hitColor;
            bouche_dessusSR.color = hitColor;
            ventre_maskSR.color = hitColor;
            // Three end-of-frame waits keep the red visible for about three rendered frames.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            // The restore color is chosen after the wait, so it reflects any berserk change that
            // happened during the flash.
            Color backColor = isBerserk ? Color.white : Color.green;
            flyingfrogSR.color = backColor;
            boucheSR.color = backColor;
            bouche_dessusSR.color = backColor;
            ventre_maskSR.color = backColor;
        }

        /// <summary>
        /// Computes the pixel limits used to clamp every position: 30 px margins on the left, right
        /// and top, and none at the bottom. Example: a 1920×1080 safe area at the origin gives x
        /// 30..1890 and y 0..1050.
        /// </summary>
        public void SetScreenBounds()
        {
            minX = Screen.safeArea.xMin + 30f;
            maxX = Screen.safeArea.xMax - 30f;
            // The bottom limit is the safe-area edge itself, so the frog can reach the bottom of
            // the screen.
            minY = Screen.safeArea.yMin;
            maxY = Screen.safeArea.yMax - 30f;
        }


        #region Vibrations

        /// <summary>
        /// High vibration
        /// </summary>
        internal void VibrateHard(float duration = 1)
        {
            // Starts full strength on motor 0 only when vibration is allowed and motor 0 is
            // currently below that level, so a weaker request never interrupts a stronger one.
            if (Singleton<Deroulement>.Instance.isVibrationAllowed && player.GetVibration(0) < VIBRATION_LEVEL_HARD)
            {
                player.StopVibration();
                // The running vibration is stopped first, so the new level and duration fully
                // replace it.
                player.SetVibration(0, VIBRATION_LEVEL_HARD, duration);
            }
        }

        /// <summary>
        /// Medium vibration
        /// </summary>
        internal void VibrateMedium(float duration = 1)
        {
            // Same rule as VibrateHard at 0.5: it takes effect only when the current motor 0 level
            // is below 0.5.
            if (Singleton<Deroulement>.Instance.isVibrationAllowed && player.GetVibration(0) < VIBRATION_LEVEL_MEDIUM)
            {
                player.StopVibration();
                player.SetVibration(0, VIBRATION_LEVEL_MEDIUM, duration);
            }
        }

        /// <summary>
        /// Low vibration
        /// </summary>
        internal void VibrateLow(float duration = 1)
        {
            // Same rule at 0.2.
            if (Singleton<Deroulement>.Instance.isVibrationAllowed && player.GetVibration(0) < VIBRATION_LEVEL_LOW)
            {
                player.StopVibration();
                player.SetVibration(0, VIBRATION_LEVEL_LOW, duration);
            }
        }

        /// <summary>
        /// Very low vibration
        /// </summary>
        internal void VibrateVeryLow(float duration = 1)
        {
            // Same rule at 0.1.
            if (Singleton<Deroulement>.Instance.isVibrationAllowed && player.GetVibration(0) < VIBRATION_LEVEL_VERY_LOW)
            {
                player.StopVibration();
                player.SetVibration(0, VIBRATION_LEVEL_VERY_LOW, duration);
            }
        }

        /// <summary>
        /// Maps a weapon to a motor 0 level and duration: weapon 2 low, weapon 3 very low, weapon 4
        /// medium, each for 0.2 s. It applies the same replace-only-if-weaker rule as the helpers
        /// above.
        /// </summary>
        internal void Vibrate(ArmeEnum arme)
        {
            if (Singleton<Deroulement>.Instance.isVibrationAllowed)
            {
                // Any other weapon leaves the level at 0. A motor level is never below 0, so the
                // check below fails and nothing happens.
                float lowFreqMotorLevel = 0f;
                float durationInSec = 0f;
                switch (arme)
                {
                    case ArmeEnum.Arme_002:
                        lowFreqMotorLevel = VIBRATION_LEVEL_LOW;
                        durationInSec = VIBRATION_DURATION_ARME002;
                        break;
                    case ArmeEnum.Arme_003:
                        lowFreqMotorLevel = VIBRATION_LEVEL_VERY_LOW;
                        durationInSec = VIBRATION_DURATION_ARME003;
                        break;
                    case ArmeEnum.Arme_004:
                        lowFreqMotorLevel = VIBRATION_LEVEL_MEDIUM;
                        durationInSec = VIBRATION_DURATION_ARME004;
                        break;
                }
                // Example: while a 0.5 laser vibration is running, a weapon 2 request at 0.2 is
                // ignored, because 0.5 is not below 0.2.
                if (player.GetVibration(0) < lowFreqMotorLevel)
                {
                    player.StopVibration();
                    player.SetVibration(0, lowFreqMotorLevel, durationInSec);
                }
            }
        }
        #endregion
    }
}
