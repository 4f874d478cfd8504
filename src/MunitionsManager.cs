using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Owns weapon selection, ammunition counts (each kept in 0..999) and bomb launches. Weapon
    /// changes go through the uiBtnArme handlers, which check menu, level end and ammo before
    /// calling SetCurrentWeapon.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class MunitionsManager : Singleton<MunitionsManager>
    {
        internal Arme CurrentWeapon;
        public Button uiBtnArme001;
        public Button uiBtnArme002;
        public Button uiBtnArme003;
        public Button uiBtnArme004;
        public Button uiBtnArme005;
        public Image uiIconBtnArme001;
        public Image uiIconBtnArme002;
        public Image uiIconBtnArme003;
        public Image uiIconBtnArme004;
        public Image uiIconBtnArme005;
        public Text uiTxtBtnArme001;
        public Text uiTxtBtnArme002;
        public Text uiTxtBtnArme003;
        public Text uiTxtBtnArme004;
        public Text uiTxtBtnArme005;
        int nbMunitions001;
        internal int nbMunitions002 = 0;
        internal int nbMunitions003 = 0;
        internal int nbMunitions004 = 0;
        internal int nbMunitions005 = 0;
        internal int nbBombPackantes = 0;
        const string NB999 = "999";
        private static readonly object syncLock = new object();
        public GameObject bombArme005;
        public GameObject bombePackante;
        public BombesEnum chosenBombType;
        Sprite bombExplosivSprite;
        Sprite bombPackanteSprite;

        private AudioSource armeDingAudioSource;
        private AudioClip armeDing_clip;
        private AudioSource rouedenteeAudioSource;
        private AudioClip rouedentee_clip;
        private const string MUNITION_TOUCHED_AUDIO_FILE = "sfb-arme";
        private const string ROUEDENTEE_AUDIO_FILE = "rouedentee";

        internal bool isInitialized = false;
        Sprite starSprite;
        Dictionary<ArmeEnum, int> nbStarsToBuyLoad = null;
        const int ARMELOAD002_UNIT_PRICE = 16;
        const int ARMELOAD003_UNIT_PRICE = 24;
        const int ARMELOAD004_UNIT_PRICE = 32;
        const int ARMELOAD005_UNIT_PRICE = 40;
        const int ARMEBOMBPACKANTE_UNIT_PRICE = ARMELOAD005_UNIT_PRICE;
        public int playerId = 0; // The Rewired player id of this character
        private global::Rewired.Player player; // The Rewired Player

        protected MunitionsManager() // you only need to do this if there is a public constructor
        {
        }

        private void Awake()
        {
            player = global::Rewired.ReInput.players.GetPlayer(playerId);
        }

        IEnumerator Start()
        {
            // The lock is held across yields on the main thread, so it does not serialize the
            // coroutine against Update; initialization order comes from isInitialized instead.
            lock (syncLock)
            {
                // Sprites, sounds and stars are read from other singletons, so loading waits until
                // all of them report ready.
                yield return new WaitUntil(() => Singleton<AssetsLoadingHelper>.Instance.isInitialized
                                              && Singleton<RobotFrog>.Instance.isInitialized
                                              && Singleton<LocalizationManager>.Instance.GetIsReady()
                                              && Singleton<StarsManager>.Instance.isInitialized
                                              && Singleton<LoadingScreen>.Instance.isInitialized);
                // Kept if already set, so a weapon assigned before Start is not replaced.
                if (CurrentWeapon == null)
                {
                    CurrentWeapon = new Arme();
                }

                AssetBundle spritesBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sprites);
                AssetBundle uiBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.ui);

                // Load sprites
                AssetBundleRequest starSpriteRQ = spritesBundle.LoadAssetAsync<Sprite>("etoile");
                AssetBundleRequest bombExplosivSpriteRQ = uiBundle.LoadAssetAsync<Sprite>("uibtnarme_005");
                AssetBundleRequest bombPackanteSpriteRQ = uiBundle.LoadAssetAsync<Sprite>("uibtnBombPackante");
                yield return new WaitUntil(() => starSpriteRQ.isDone
                                              && bombExplosivSpriteRQ.isDone
                                              && bombPackanteSpriteRQ.isDone);
                starSprite = starSpriteRQ.asset as Sprite;
                bombExplosivSprite = bombExplosivSpriteRQ.asset as Sprite;
                bombPackanteSprite = bombPackanteSpriteRQ.asset as Sprite;

                // Load audio clips
                AssetBundle soundsBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sounds);
                armeDingAudioSource = this.gameObject.AddComponent<AudioSource>();
                if (armeDingAudioSource != null)
                {
                    armeDingAudioSource.priority = 4;
                    armeDingAudioSource.volume = 1;
                    AssetBundleRequest armeDing_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MUNITION_TOUCHED_AUDIO_FILE);
                    yield return new WaitUntil(() => armeDing_clipRQ.isDone);
                    armeDing_clip = armeDing_clipRQ.asset as AudioClip;
                    if (armeDing_clip != null)
                    {
                        armeDingAudioSource.clip = armeDing_clip;
                        armeDingAudioSource.loop = false;
                        armeDingAudioSource.playOnAwake = false;
                    }
                }
                rouedenteeAudioSource = this.gameObject.AddComponent<AudioSource>();
                if (rouedenteeAudioSource != null)
                {
                    rouedenteeAudioSource.priority = 4;
                    rouedenteeAudioSource.volume = 1;
                    AssetBundleRequest rouedentee_clipRQ = soundsBundle.LoadAssetAsync<AudioClip>(ROUEDENTEE_AUDIO_FILE);
                    yield return new WaitUntil(() => rouedentee_clipRQ.isDone);
                    rouedentee_clip = rouedentee_clipRQ.asset as AudioClip;
                    if (rouedentee_clip != null)
                    {
                        rouedenteeAudioSource.clip = rouedentee_clip;
                        // Unlike the pickup ding, this sound loops until PlayStopRoueDenteeSound
                        // stops it.
                        rouedenteeAudioSource.loop = true;
                        rouedenteeAudioSource.playOnAwake = false;
                    }
                }

                uiBtnArme001.onClick.AddListener(uiBtnArme001_onClick);
                uiBtnArme002.onClick.AddListener(uiBtnArme002_onClick);
                uiBtnArme003.onClick.AddListener(uiBtnArme003_onClick);
                uiBtnArme004.onClick.AddListener(uiBtnArme004_onClick);
                uiBtnArme005.onClick.AddListener(uiBtnArme005_onClick);
                // Called by name, so renaming the coroutine breaks this without a compile error.
                StartCoroutine("MajMunitionsButtons", false);

                // The game starts on Arme_001 with its icon shrunk to 0.8 to mark it as selected.
                SetCurrentWeapon(ArmeEnum.Arme_001);
                SetAllIconsScaleToNormal();
                uiIconBtnArme001.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                // Input is ignored until Initialize sets isInitialized, so nothing is handled
                // before the prices are set.
                yield return StartCoroutine("Initialize");
            }
        }

        IEnumerator Initialize()
        {
            yield return null;
            // Star prices per load; Arme_001 has none because its ammunition is unlimited.
            nbStarsToBuyLoad = new Dictionary<ArmeEnum, int>();
            nbStarsToBuyLoad.Add(ArmeEnum.Arme_002, ARMELOAD002_UNIT_PRICE);
            nbStarsToBuyLoad.Add(ArmeEnum.Arme_003, ARMELOAD003_UNIT_PRICE);
            nbStarsToBuyLoad.Add(ArmeEnum.Arme_004, ARMELOAD004_UNIT_PRICE);
            nbStarsToBuyLoad.Add(ArmeEnum.Arme_005, ARMELOAD005_UNIT_PRICE);

            isInitialized = true;
        }

        void Update()
        {
            lock (syncLock)
            {
                if (!isInitialized || !Singleton<RobotFrog>.Instance.isInitialized
                    || Singleton<UIManager>.Instance.isMenuOpen
                    || Singleton<Deroulement>.Instance.niveauTermine)
                {
                    return;
                }

                // While berserk, weapon and bomb switching is disabled entirely.
                if (!Singleton<RobotFrog>.Instance.isBerserk)
                {
                    if (player.GetButtonDown("Next Weapon"))
                    {
                        // Holding Aim turns the weapon-cycle buttons into bomb-type selection.
                        if (player.GetButton("Aim"))
                        {
                            NextBomb();
                        }
                        else
                        { 
                            NextWeapon();
                        }
                    }
                    else if (player.GetButtonDown("Previous Weapon"))
                    {
                        if (player.GetButton("Aim"))
                        {
                            PreviousBomb();
                        }
                        else
                        {
                            PreviousWeapon();
                        }
                    }

                    if (player.GetButtonDown("Weapon1"))
                    {
                        if (player.GetButton("Aim"))
                        {
                            SetChosenTypeBomb(BombesEnum.EXPLOSIVE);
                        }
                        else
                        {
                            uiBtnArme001_onClick();
                        }
                    }

                    if (player.GetButtonDown("Weapon2"))
                    {
                        if (player.GetButton("Aim"))
                        {
                            SetChosenTypeBomb(BombesEnum.PACKANTE);
                        }
                        else
                        {
                            uiBtnArme002_onClick();
                        }
                    }

                    if (player.GetButtonDown("Weapon3"))
                    {
                        uiBtnArme003_onClick();
                    }
                    if (player.GetButtonDown("Weapon4"))
                    {
                        uiBtnArme004_onClick();
                    }
                    // The bomb button launches the chosen bomb instead of selecting a weapon.
                    if (player.GetButtonDown("Bomb"))
                    {
                        uiBtnArme005_onClick();
                    }
                }
            }
        }

        /// <summary>
        /// With only two bomb types, previous and next both toggle, and NONE starts at EXPLOSIVE.
        /// </summary>
        private void PreviousBomb()
        {
            switch (chosenBombType)
            {
                case BombesEnum.EXPLOSIVE:
                    SetChosenTypeBomb(BombesEnum.PACKANTE);
                    break;
                case BombesEnum.PACKANTE:
                    SetChosenTypeBomb(BombesEnum.EXPLOSIVE);
                    break;
                case BombesEnum.NONE:
                default:
                    SetChosenTypeBomb(BombesEnum.EXPLOSIVE);
                    break;
            }
        }

        void SetChosenTypeBomb(BombesEnum bomb)
        {
            chosenBombType = bomb;
            // The counter on the bomb button shows the count of the chosen type, so it is
            // refreshed on every change.
            StartCoroutine("MajMunitionsButtons", false);
            switch (bomb)
            {
                case BombesEnum.EXPLOSIVE:
                    uiIconBtnArme005.sprite = bombExplosivSprite;
                    break;
                case BombesEnum.PACKANTE:
                    uiIconBtnArme005.sprite = bombPackanteSprite;
                    break;
                default:
                    break;
            }
        }

        private void NextBomb()
        {
            switch (chosenBombType)
            {
                case BombesEnum.EXPLOSIVE:
                    SetChosenTypeBomb(BombesEnum.PACKANTE);
                    break;
                case BombesEnum.PACKANTE:
                    SetChosenTypeBomb(BombesEnum.EXPLOSIVE);
                    break;
                case BombesEnum.NONE:
                default:
                    SetChosenTypeBomb(BombesEnum.EXPLOSIVE);
                    break;
            }
        }

        /// <summary>
        /// Cycles Arme_004, 003, 002, 001 downward, skipping empty weapons; training mode treats
        /// the adjacent weapon as loaded.
        /// </summary>
        private void PreviousWeapon()
        {
            switch (CurrentWeapon.TypeArme)
            {
                case ArmeEnum.Arme_001:
                    // From Arme_001 with all weapons empty, nothing happens.
                    if (nbMunitions004 > 0 || Singleton<Deroulement>.Instance.trainingMode)
                    {
                        uiBtnArme004_onClick();
                    }
                    else if (nbMunitions003 > 0)
                    {
                        uiBtnArme003_onClick();
                    }
                    else if (nbMunitions002 > 0)
                    {
                        uiBtnArme002_onClick();
                    }
                    break;
                case ArmeEnum.Arme_002:
                    uiBtnArme001_onClick();
                    break;
                case ArmeEnum.Arme_003:
                    if (nbMunitions002 > 0 || Singleton<Deroulement>.Instance.trainingMode)
                    {
                        uiBtnArme002_onClick();
                    }
                    else
                    {
                        uiBtnArme001_onClick();
                    }
                    break;
                case ArmeEnum.Arme_004:
                    if (nbMunitions003 > 0 || Singleton<Deroulement>.Instance.trainingMode)
                    {
                        uiBtnArme003_onClick();
                    }
                    else if (nbMunitions002 > 0)
                    {
                        uiBtnArme002_onClick();
                    }
                    else
                    {
                        uiBtnArme001_onClick();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Cycles upward through 002, 003, 004 and wraps to 001, skipping empty weapons.
        /// </summary>
        private void NextWeapon()
        {
            switch (CurrentWeapon.TypeArme)
            {
                case ArmeEnum.Arme_001:
                    if (nbMunitions002 > 0 || Singleton<Deroulement>.Instance.trainingMode)
                    {
                        uiBtnArme002_onClick();
                    }
                    else if (nbMunitions003 > 0)
                    {
                        uiBtnArme003_onClick();
                    }
                    else if (nbMunitions004 > 0)
                    {
                        uiBtnArme004_onClick();
                    }
                    break;
                case ArmeEnum.Arme_002:
                    if (nbMunitions003 > 0 || Singleton<Deroulement>.Instance.trainingMode)
                    {
                        uiBtnArme003_onClick();
                    }
                    else if (nbMunitions004 > 0)
                    {
                        uiBtnArme004_onClick();
                    }
                    else
                    {
                        uiBtnArme001_onClick();
                    }
                    break;
                case ArmeEnum.Arme_003:
                    if (nbMunitions004 > 0 || Singleton<Deroulement>.Instance.trainingMode)
                    {
                        uiBtnArme004_onClick();
                    }
                    else
                    {
                        uiBtnArme001_onClick();
                    }
                    break;
                case ArmeEnum.Arme_004:
                    uiBtnArme001_onClick();
                    break;
                default:
                    break;
            }
        }

        internal void AddMunitions(ArmeEnum arme, int qte)
        {
            switch (arme)
            {
                // Arme_001 has no count, so a pickup only animates its button and plays the ding.
                case ArmeEnum.Arme_001:
                    StartCoroutine("AnimateArmeButton", uiBtnArme001);
                    break;
                case ArmeEnum.Arme_002:
                    StartCoroutine("AnimateArmeButton", uiBtnArme002);
                    // Counts are clamped to 0..999 so the three-digit display fits; for example
                    // 995 plus 10 stays at 999.
                    nbMunitions002 = Mathf.Clamp(nbMunitions002 + qte, 0, 999);
                    break;
                case ArmeEnum.Arme_003:
                    StartCoroutine("AnimateArmeButton", uiBtnArme003);
                    nbMunitions003 = Mathf.Clamp(nbMunitions003 + qte, 0, 999);
                    break;
                case ArmeEnum.Arme_004:
                    StartCoroutine("AnimateArmeButton", uiBtnArme004);
                    nbMunitions004 = Mathf.Clamp(nbMunitions004 + qte, 0, 999);
                    break;
                case ArmeEnum.Arme_005:
                    StartCoroutine("AnimateArmeButton", uiBtnArme005);
                    nbMunitions005 = Mathf.Clamp(nbMunitions005 + qte, 0, 999);
                    break;
                case ArmeEnum.Arme_BombPackante:
                    StartCoroutine("AnimateArmeButton", uiBtnArme005);
                    nbBombPackantes = Mathf.Clamp(nbBombPackantes + qte, 0, 999);
                    break;
                default:
                    break;
            }
            if (armeDingAudioSource != null)
            {
                armeDingAudioSource.Play();
            }
            StartCoroutine("MajMunitionsButtons", true);
        }

        internal void RemoveMunitions(ArmeEnum arme, int qte)
        {
            switch (arme)
            {
                // Arme_001 ammunition is never spent.
                case ArmeEnum.Arme_001:
                    break;
                case ArmeEnum.Arme_002:
                    nbMunitions002 = Mathf.Clamp(nbMunitions002 - qte, 0, 999);
                    break;
                case ArmeEnum.Arme_003:
                    nbMunitions003 = Mathf.Clamp(nbMunitions003 - qte, 0, 999);
                    break;
                case ArmeEnum.Arme_004:
                    nbMunitions004 = Mathf.Clamp(nbMunitions004 - qte, 0, 999);
                    break;
                case ArmeEnum.Arme_005:
                    nbMunitions005 = Mathf.Clamp(nbMunitions005 - qte, 0, 999);
                    break;
                case ArmeEnum.Arme_BombPackante:
                    nbBombPackantes = Mathf.Clamp(nbBombPackantes - qte, 0, 999);
                    break;
                default:
                    break;
            }
            StartCoroutine("MajMunitionsButtons", true);
        }

        /// <summary>
        /// Cadence is the delay between shots in seconds, e.g. 0.1 for Arme_002 against 0.4 for
        /// Arme_001.
        /// </summary>
        internal void SetCurrentWeapon(ArmeEnum type = ArmeEnum.Arme_001)
        {
            switch (type)
            {
                case ArmeEnum.Arme_001:
                    CurrentWeapon.TypeArme = type;
                    CurrentWeapon.Cadence = Constantes.ARME001_CADENCE;
                    StopFlammes();
                    break;
                case ArmeEnum.Arme_002:
                    CurrentWeapon.TypeArme = type;
                    CurrentWeapon.Cadence = Constantes.ARME002_CADENCE;
                    StopFlammes();
                    break;
                // Arme_003 is the only weapon that leaves the flame active; every other choice
                // turns it off.
                case ArmeEnum.Arme_003:
                    CurrentWeapon.TypeArme = type;
                    CurrentWeapon.Cadence = Constantes.ARME003_CADENCE;
                    break;
                case ArmeEnum.Arme_004:
                    CurrentWeapon.TypeArme = type;
                    CurrentWeapon.Cadence = Constantes.ARME004_CADENCE;
                    StopFlammes();
                    break;
                case ArmeEnum.Arme_005:
                    CurrentWeapon.TypeArme = type;
                    CurrentWeapon.Cadence = Constantes.ARME005_CADENCE;
                    StopFlammes();
                    break;
                case ArmeEnum.Arme_BombPackante:
                    CurrentWeapon.TypeArme = type;
                    CurrentWeapon.Cadence = Constantes.ARMEBOMBPACKANTE_CADENCE;
                    StopFlammes();
                    break;
                default:
                    CurrentWeapon.TypeArme = type;
                    CurrentWeapon.Cadence = Constantes.ARME001_CADENCE;
                    StopFlammes();
                    break;
            }

            Singleton<RobotFrog>.Instance.SetWeaponSoundEffect(type);
            StartCoroutine("MajMunitionsButtons", false);
        }

        private void SetAllIconsScaleToNormal()
        {
            uiIconBtnArme001.transform.localScale = new Vector3(1, 1, 1);
            uiIconBtnArme002.transform.localScale = new Vector3(1, 1, 1);
            uiIconBtnArme003.transform.localScale = new Vector3(1, 1, 1);
            uiIconBtnArme004.transform.localScale = new Vector3(1, 1, 1);
            uiIconBtnArme005.transform.localScale = new Vector3(1, 1, 1);
        }

        IEnumerator AnimateBombe005Launch()
        {
            Vector3 startpos = Singleton<RobotFrog>.Instance.gameObject.transform.position;
            Vector3 endpos = Singleton<RobotFrog>.Instance.crosshairs.activeSelf ?
                Singleton<RobotFrog>.Instance.crosshairs.transform.position
                : Helpers.ScreenToWorldPosition2D(new Vector3(Singleton<RobotFrog>.Instance.currentXScreenPosition, Singleton<RobotFrog>.Instance.currentYScreenPosition + Screen.safeArea.height / 3, 0));
            GameObject newBombeArme005 = Instantiate(bombArme005);
            Explosion expl = newBombeArme005.GetComponentInChildren<Explosion>(true);
            newBombeArme005.transform.position = startpos;
            newBombeArme005.SetActive(true);
            // The loop runs on unscaled time, so the flight lasts about 0.5 s of real time even
            // when Time.timeScale is slowed; the pause wait only holds it while jeuEnPause is set.
            // Position lerps over counter*2, reaching the target at counter 0.5.
            for (float bombmovecounter = 0.0f, bombunscalecounter = 0.0f; bombmovecounter <= 0.5; bombmovecounter += Time.unscaledDeltaTime)
            {
                yield return new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);
                yield return new WaitForEndOfFrame();
                newBombeArme005.transform.position = Vector3.Lerp(startpos, endpos, bombmovecounter * 2);

                // Scale grows from 1 to 3 over the first 0.25 s (counter*4 reaches 1 at 0.25),
                // then shrinks back using a second counter that starts at zero at the midpoint, so
                // the shrink also takes about 0.25 s.
                if (bombmovecounter <= 0.25)
                {
                    newBombeArme005.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 3, bombmovecounter * 4);
                }
                else
                {
                    newBombeArme005.transform.localScale = Vector3.Lerp(Vector3.one * 3, Vector3.one, bombunscalecounter * 4);
                    // This counter is advanced after the lerp, so the first shrink frame still
                    // shows full scale 3 rather than jumping.
                    bombunscalecounter += Time.unscaledDeltaTime;
                }
            }

            // The loop can end a frame short of the target, so scale and position are snapped to
            // their final values before the explosion is triggered.
            newBombeArme005.transform.localScale = Vector3.one;
            newBombeArme005.transform.position = endpos;
            expl.mustExplode = true;

            // Hits are applied only once the Explosion reports it is exploding, so enemies are not
            // struck while the bomb is still in flight.
            yield return new WaitUntil(() => expl.isExploding);
            // If we are in the final boss stage or in the intro boss stage, Kill all Mouches in one shot
            if (Singleton<Deroulement>.Instance.bossLevel || Singleton<Deroulement>.Instance.isDegagezLesMouchesStage)
            {
                // In these stages every eligible opponent is hit exactly once, at the moment the
                // explosion starts.
                for (short i = 0; i < Singleton<Deroulement>.Instance.Opponents.Count; i++)
                {
                    // Opponents that are missing, inactive, not yet activated, eaten or lost are
                    // skipped.
                    if (Singleton<Deroulement>.Instance.Opponents[i] != null
                        && Singleton<Deroulement>.Instance.Opponents[i].gameObject.activeSelf
                        && Singleton<Deroulement>.Instance.Opponents[i].isActivated
                        && !Singleton<Deroulement>.Instance.Opponents[i].isEaten
                        && !Singleton<Deroulement>.Instance.Opponents[i].isLost)
                    {
                        Singleton<Deroulement>.Instance.Opponents[i].StartCoroutine("ToucheeParUneBombe", endpos);
                    }
                }
            }
            else
            {
                // Otherwise every eligible opponent is hit again on each frame for as long as the
                // explosion lasts, and the loop stops early if the opponents list becomes null.
                while (expl.isExploding && Singleton<Deroulement>.Instance.Opponents != null)
                {
                    for (short i = 0; i < Singleton<Deroulement>.Instance.Opponents.Count; i++)
                    {
                        if (Singleton<Deroulement>.Instance.Opponents[i] != null
                            && Singleton<Deroulement>.Instance.Opponents[i].gameObject.activeSelf
                            && Singleton<Deroulement>.Instance.Opponents[i].isActivated
                            && !Singleton<Deroulement>.Instance.Opponents[i].isEaten
                            && !Singleton<Deroulement>.Instance.Opponents[i].isLost)
                        {
                            Singleton<Deroulement>.Instance.Opponents[i].StartCoroutine("ToucheeParUneBombe", endpos);
                        }
                    }
                    yield return new WaitForEndOfFrame();
                }
            }
           
            // The bomb object is destroyed only after the explosion has finished, since the
            // Explosion component lives in its children.
            yield return new WaitUntil(() => !expl.isExploding);
            Destroy(newBombeArme005);
        }

        IEnumerator AnimateBombePackanteLaunch()
        {
            Vector3 startpos = Singleton<RobotFrog>.Instance.gameObject.transform.position;
            Vector3 endpos = Singleton<RobotFrog>.Instance.crosshairs.activeSelf ?
                Singleton<RobotFrog>.Instance.crosshairs.transform.position
                : Helpers.ScreenToWorldPosition2D(new Vector3(Singleton<RobotFrog>.Instance.currentXScreenPosition, Singleton<RobotFrog>.Instance.currentYScreenPosition + Screen.safeArea.height / 3, 0));
            GameObject newBombePackante = Instantiate(bombePackante);
            newBombePackante.transform.position = startpos;
            newBombePackante.SetActive(true);
            // Same 0.5 s unscaled flight and 1 to 3 to 1 scale pulse as the explosive bomb.
            for (float bombmovecounter = 0.0f, bombunscalecounter = 0.0f; bombmovecounter <= 0.5; bombmovecounter += Time.unscaledDeltaTime)
            {
                yield return new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);
                yield return new WaitForEndOfFrame();
                newBombePackante.transform.position = Vector3.Lerp(startpos, endpos, bombmovecounter * 2);

                if (bombmovecounter <= 0.25)
                {
                    newBombePackante.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 3, bombmovecounter * 4);
                }
                else
                {
                    newBombePackante.transform.localScale = Vector3.Lerp(Vector3.one * 3, Vector3.one, bombunscalecounter * 4);
                    bombunscalecounter += Time.unscaledDeltaTime;
                }
            }

            newBombePackante.transform.localScale = Vector3.one;
            newBombePackante.transform.position = endpos;
            // The tag is set only after landing, so whatever looks for this tag only sees the bomb
            // once it sits at the target.
            newBombePackante.tag = "BombePackante";

            // The sticky bomb stays for 10 s of scaled time, unlike the unscaled flight, and the
            // count does not advance while the game is paused.
            for(float packCounter = 0f, packDuration = 10f;
                packCounter <= packDuration;
                packCounter += Time.deltaTime)
            {
                yield return new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);
                yield return new WaitForEndOfFrame();
            }

            Destroy(newBombePackante);
        }

        void uiBtnArme005_onClick()
        {
            lock (syncLock)
            {
                // Ignored while the menu panel is open, after the level ends, during berserk, or
                // while a bomb weapon is already current, which blocks a second launch before the
                // first handler restores the weapon.
                if (Singleton<Deroulement>.Instance.uiMenuPanel.activeSelf
                    || Singleton<Deroulement>.Instance.niveauTermine
                    || CurrentWeapon.TypeArme == ArmeEnum.Arme_005
                    || CurrentWeapon.TypeArme == ArmeEnum.Arme_BombPackante
                    || Singleton<RobotFrog>.Instance.isBerserk)
                {
                    return;
                }

                ArmeEnum backupArme;

                // With no bomb type chosen nothing is launched and the current weapon is kept.
                if (chosenBombType == BombesEnum.NONE)
                {
                    return;
                }
                else if ((chosenBombType == BombesEnum.EXPLOSIVE
                            && nbMunitions005 <= 0)
                            || chosenBombType == BombesEnum.PACKANTE 
                            && nbBombPackantes <= 0)
                {
                    if (!Singleton<Deroulement>.Instance.tutorialMode && !Singleton<Deroulement>.Instance.trainingMode)
                    {
                        return;
                    }
                }

                // The weapon in hand is saved so it can be restored right after the bomb is
                // thrown; Arme_005 is only held for the moment of the launch.
                backupArme = CurrentWeapon.TypeArme;
                StartCoroutine("AnimateArmeButton", uiBtnArme005);
                SetCurrentWeapon(ArmeEnum.Arme_005);

                switch (chosenBombType)
                {
                    case BombesEnum.EXPLOSIVE:
                        StartCoroutine("AnimateBombe005Launch");
                        // Ammunition is spent after the launch coroutine starts; in tutorial and
                        // training modes the count is clamped at 0 rather than going negative.
                        RemoveMunitions(ArmeEnum.Arme_005, 1);
                        break;
                    case BombesEnum.PACKANTE:
                        StartCoroutine("AnimateBombePackanteLaunch");
                        RemoveMunitions(ArmeEnum.Arme_BombPackante, 1);
                        break;
                    default:
                        break;
                }

                SetAllIconsScaleToNormal();
                // Restoring goes through the button handlers so the icon scale and sound follow;
                // any other saved weapon falls back to Arme_001.
                switch (backupArme)
                {
                    case ArmeEnum.Arme_001:
                        uiBtnArme001_onClick();
                        break;
                    case ArmeEnum.Arme_002:
                        uiBtnArme002_onClick();
                        break;
                    case ArmeEnum.Arme_003:
                        uiBtnArme003_onClick();
                        break;
                    case ArmeEnum.Arme_004:
                        uiBtnArme004_onClick();
                        break;
                    default:
                        uiBtnArme001_onClick();
                        break;
                }
            }
        }

        void uiBtnArme004_onClick()
        {
            lock (syncLock)
            {
                // Selecting the weapon already in hand is a no-op, which also avoids replaying the
                // button animation.
                if (Singleton<Deroulement>.Instance.uiMenuPanel.activeSelf
                    || Singleton<Deroulement>.Instance.niveauTermine
                    || CurrentWeapon.TypeArme == ArmeEnum.Arme_004
                    || Singleton<RobotFrog>.Instance.isBerserk)
                {
                    return;
                }

                // An empty weapon cannot be selected outside tutorial and training modes.
                if (nbMunitions004 <= 0 && !Singleton<Deroulement>.Instance.tutorialMode && !Singleton<Deroulement>.Instance.trainingMode)
                {
                    return;
                }

                StartCoroutine("AnimateArmeButton", uiBtnArme004);
                SetCurrentWeapon(ArmeEnum.Arme_004);
                SetAllIconsScaleToNormal();
                uiIconBtnArme004.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }
        }

        void uiBtnArme003_onClick()
        {
            lock (syncLock)
            {
                if (Singleton<Deroulement>.Instance.uiMenuPanel.activeSelf
                    || Singleton<Deroulement>.Instance.niveauTermine
                    || CurrentWeapon.TypeArme == ArmeEnum.Arme_003
                    || Singleton<RobotFrog>.Instance.isBerserk)
                {
                    return;
                }

                if (nbMunitions003 <= 0 && !Singleton<Deroulement>.Instance.tutorialMode && !Singleton<Deroulement>.Instance.trainingMode)
                {
                    return;
                }

                StartCoroutine("AnimateArmeButton", uiBtnArme003);
                SetCurrentWeapon(ArmeEnum.Arme_003);
                SetAllIconsScaleToNormal();
                uiIconBtnArme003.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }
        }

        void uiBtnArme002_onClick()
        {
            lock (syncLock)
            {
                if (Singleton<Deroulement>.Instance.uiMenuPanel.activeSelf
                    || Singleton<Deroulement>.Instance.niveauTermine
                    || CurrentWeapon.TypeArme == ArmeEnum.Arme_002
                    || Singleton<RobotFrog>.Instance.isBerserk)
                {
                    return;
                }

                if (nbMunitions002 <= 0 && !Singleton<Deroulement>.Instance.tutorialMode && !Singleton<Deroulement>.Instance.trainingMode)
                {
                    return;
                }

                StartCoroutine("AnimateArmeButton", uiBtnArme002);
                SetCurrentWeapon(ArmeEnum.Arme_002);
                SetAllIconsScaleToNormal();
                uiIconBtnArme002.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }
        }

        /// <summary>
        /// Arme_001 has unlimited ammunition, so it is never refused for lack of it and is not
        /// blocked by berserk; it is the fallback that other paths switch to.
        /// </summary>
        internal void uiBtnArme001_onClick()
        {
            lock (syncLock)
            {
                if (Singleton<Deroulement>.Instance.uiMenuPanel.activeSelf
                    || Singleton<Deroulement>.Instance.niveauTermine)
                {
                    return;
                }

                StartCoroutine("AnimateArmeButton", uiBtnArme001);
                SetCurrentWeapon(ArmeEnum.Arme_001);
                SetAllIconsScaleToNormal();
                uiIconBtnArme001.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }
        }

        internal void PlayStopRoueDenteeSound(bool play)
        {
            if (rouedenteeAudioSource != null)
            {
                if (play)
                {
                    rouedenteeAudioSource.Play();
                }
                else
                {
                    rouedenteeAudioSource.Stop();
                }
            }
        }

        internal void SetBtnArmeInteractables(bool btn1, bool btn2, bool btn3, bool btn4, bool btn5)
        {
            uiBtnArme001.interactable = btn1;
            uiBtnArme002.interactable = btn2;
            uiBtnArme003.interactable = btn3;
            uiBtnArme004.interactable = btn4;
            uiBtnArme005.interactable = btn5;
        }

        IEnumerator MajMunitionsButtons(bool dingSound)
        {
            // In tutorial mode the counters and button states are left untouched.
            if (Singleton<Deroulement>.Instance.tutorialMode)
            {
                yield break;
            }
            // Training mode shows 999 for every limited weapon instead of real counts.
            if (Singleton<Deroulement>.Instance.trainingMode)
            {
                uiTxtBtnArme001.text = "∞";
                uiTxtBtnArme002.text = NB999;
                uiTxtBtnArme003.text = NB999;
                uiTxtBtnArme004.text = NB999;
                uiTxtBtnArme005.text = NB999;
            }
            else
            {
                uiTxtBtnArme001.text = "∞";
                uiTxtBtnArme002.text = nbMunitions002.ToString("000");
                uiTxtBtnArme003.text = nbMunitions003.ToString("000");
                uiTxtBtnArme004.text = nbMunitions004.ToString("000");
                if (chosenBombType == BombesEnum.EXPLOSIVE)
                {
                    uiTxtBtnArme005.text = nbMunitions005.ToString("000");
                }
                else if (chosenBombType == BombesEnum.PACKANTE)
                {
                    uiTxtBtnArme005.text = nbBombPackantes.ToString("000");
                }
            }

            // Every refresh re-enables all five buttons, undoing any earlier
            // SetBtnArmeInteractables call.
            SetBtnArmeInteractables(true, true, true, true, true);

            yield return null;
        }

        /// <summary>
        /// Doubles the button size for 0.2 s of real time, then halves it; overlapping calls on the
        /// same button multiply and divide in turn.
        /// </summary>
        internal IEnumerator AnimateArmeButton(Button button)
        {
            WaitForSecondsRealtime wait = new WaitForSecondsRealtime(0.2f);
            button.transform.localScale = button.transform.localScale * 2;
            yield return wait;
            button.transform.localScale = button.transform.localScale / 2;
            yield return wait;
        }

        internal void StopFlammes()
        {
            Singleton<RobotFrog>.Instance.flame.SetActive(false);
        }
    }
}
