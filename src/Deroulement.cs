/*
 * Drives the game's flow as a singleton component. It waits for the other managers, wires every
 * menu and bonus button, and loads its sounds from the sounds asset bundle while advancing the
 * loading bar. NouvellePartie, NextLevel, ReloadLevel and Reprendre share one pattern: destroy the
 * old opponents and bonuses, ask SceneManager for the level's opponents, size the progression bar,
 * call ResetLevelValues and start a level coroutine by name. DeroulerLeNiveau releases opponents,
 * schedules bombs, waits for the level to end, then sets score, outcome and stars. Update reads
 * keyboard and Rewired input, and acts on the next/retry requests that the end-of-level button
 * records.
 */
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Unity adds a CharacterController wherever this component goes. The class derives from
    /// Singleton&lt;Deroulement&gt;, and code here reaches itself both through this and through
    /// Singleton&lt;Deroulement&gt;.Instance, so both are expected to be the same object.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class Deroulement : Singleton<Deroulement>
    {
        #region Field declarations
        /* UNIVERSAL VARIABLES */
        public Camera camera;

        /// <summary>
        /// Opponents of the level in play, in release order. Start creates the list. After that,
        /// the transition methods and the level coroutines clear it and refill it from
        /// SceneManager.InitializeScene rather than replacing it, so the same list object stays in
        /// use.
        /// </summary>
        internal List<Mouche> Opponents;
        /// <summary>
        /// Opponents that LiberateOpponents spared: toxic ones in normal play, every one in
        /// training. They stay in the scene until the next LiberateOpponents call, which destroys
        /// them before doing anything else.
        /// </summary>
        private List<Mouche> keptOpponents;
        /// <summary>
        /// Static lock object taken by Start, Update, the button handlers, NouvellePartie, Pause,
        /// Reprendre and the training loop. Being static, it is shared by every instance.
        /// </summary>
        private static readonly object syncLock = new object();
        /// <summary>
        /// One generator for the whole class. It picks the random release delay in DeroulerLeNiveau
        /// and which defeat line the speech bubble says.
        /// </summary>
        private static readonly System.Random _randomizer = new System.Random();
        /// <summary>
        /// Set to Opponents.Count by each ResetLevelValues call.
        /// </summary>
        private int nbMouches;
        /// <summary>
        /// ResetLevelValues clears it in normal play. In training or tutorial it is cleared only
        /// while level is 1 or lower, so training rounds that run after NextLevel has set level to
        /// 9 keep their count.
        /// </summary>
        internal int killedOpponents;
        /// <summary>
        /// Level number, where 0 means no game yet; Reprendre and DeroulerLeNiveau then start level
        /// 1. Outside training and tutorial, the last decimal digit picks the level kind throughout
        /// this class: 0 is a boss, 3 a quiet level, 4 a clear-them-all stage and 7 a bomb level.
        /// </summary>
        public int level;
        internal int stage;
        /// <summary>
        /// Sum of the truncated initial resistances of the level's scoring opponents, built by
        /// PreparerScore. Its partner is the sum of eaten resistances, built by CalculerScore.
        /// ResetLevelValues zeroes both.
        /// </summary>
        private int resistanceTotale;
        private int resistanceMouchesBattues;
        /// <summary>
        /// Percentage of resistanceTotale eaten. It can pass 100 because toxic opponents are left
        /// out of the total but counted when eaten. For example, a total of 40 with all 40 eaten
        /// plus a toxic opponent of 5 gives 45 * 100 / 40 = 112.5. A score above 100 unlocks the
        /// sixth and seventh stars.
        /// </summary>
        internal float score;
        /// <summary>
        /// True once the current level has ended. While it is true, the bonus buttons do nothing
        /// and Update shows the win or lose message. ResetLevelValues sets it back to false.
        /// </summary>
        internal bool niveauTermine;
        /// <summary>
        /// Outcome of the last level. ResetLevelValues clears it only in normal play. The training
        /// loop sets it to true at the start of each round and keeps running while it stays true.
        /// </summary>
        internal bool gagne;
        /// <summary>
        /// Pending actions set by the next/retry button and run by Update on a later frame. Update
        /// runs them only while niveauTermine is true and it reaches its game section: initialized,
        /// menu panel hidden, not paused, not tutorial. Update clears each flag after running it.
        /// </summary>
        private bool mustReload;
        private bool mustNextLevel;
        /// <summary>
        /// Boss flag that ResetLevelValues recomputes from level. The local isBossLevel copies in
        /// the transition methods only size the progression bar.
        /// </summary>
        internal bool bossLevel;

        /* USER INTERFACE */
        public GameObject uiMenuPanel; //gérer l'affichage des boutons
        /// <summary>
        /// Continue button. Start shows it only when level is above 0, and NouvellePartie and
        /// Reprendre show it. Leaving training or tutorial hides it again when level is 0 or less.
        /// </summary>
        public Button uiBtnReprendre;//gérer l'affichage des boutons
        public Button uiBtnCurrentWorldTour;
        public Button uiBtnNouvellePartie;
        public Button uiBtnQuitter;
        public Button uiBtnPause;
        public GameObject uiBonusBarPanel; //gérer l'affichage des boutons des bonus
        public Text uiTextNiveau;
        public Text uiTextNiveau_surligne;
        /// <summary>
        /// Update checks this panel's visibility so the end message is posted only once. The
        /// next/retry button below only records a request.
        /// </summary>
        public GameObject uiMessagePanel; //gérer l'affichage des boutons
        public Button uiBtnNextOrReload;//gérer l'affichage des boutons
        public Text uiTextBtnBonus1;
        public Button uiBtnBonus1;
        public Text uiTextBtnBonus2;
        public Button uiBtnBonus2;
        public Text uiTextBtnBonus3;
        public Button uiBtnBonus3;
        public Text uiTextBtnBonus4;
        public Button uiBtnBonus4;
        /// <summary>
        /// For each bonus, the icon is scaled to 0.8 while the bonus runs and back to 1 when it
        /// stops. The timer image's fillAmount drains from 1 in thirty steps of one real second.
        /// </summary>
        public Image iconBtnBonus1, timerBtnBonus1;
        public Image iconBtnBonus2, timerBtnBonus2;
        public Image iconBtnBonus3, timerBtnBonus3;
        public Image iconBtnBonus4, timerBtnBonus4;

        /// <summary>
        /// Pause flag. Pause sets it along with a time scale of 0, and Reprendre and
        /// ResetLevelValues clear it. Every coroutine here that must freeze during a pause waits on
        /// it with a WaitUntil.
        /// </summary>
        internal bool jeuEnPause;
        /// <summary>
        /// Slow-motion bonus. While it is true, the time scale is timeScaleDuBonus001 and the
        /// bomb-level clock advances at that rate.
        /// </summary>
        internal bool bonus1Active;
        /// <summary>
        /// Shield bonus. While opponents are being released and during the bomb schedule, the level
        /// coroutine uses it to cancel a bomb hit, ending the bonus at that moment.
        /// </summary>
        internal bool bonus2Activebouclierantibombe;
        /// <summary>
        /// Cog-wheel bonus. Update keeps a low vibration going while it is on, and its button is
        /// refused while the frog is berserk.
        /// </summary>
        internal bool bonus3Activerouedentee;
        /// <summary>
        /// Mini-frog bonus. It shows the two mini frogs until its timer or StopBonus hides them.
        /// </summary>
        internal bool bonus4ActiveMiniFrogs;

        public GameObject uiGameTitle;
        public GameObject uiScoreStarsPanel;
        public GameObject uiAdditionalStarsPanel;
        /// <summary>
        /// Seven score stars. During AfficherLeScore, stars 1 to 5 light at 50, 62.5, 75, 87.5 and
        /// 100, star 6 above 100, and star 7 above 100 with every opponent eaten.
        /// </summary>
        public GameObject uiScoreEtoile1, uiScoreEtoile2, uiScoreEtoile3, uiScoreEtoile4, uiScoreEtoile5, uiScoreEtoile6, uiScoreEtoile7;
        /// <summary>
        /// Eight level-tier stars. AfficherLeScore lights (level - 1) / 10 + 1 of them on a win, so
        /// levels 1 to 10 show one and level 71 or higher shows all eight.
        /// </summary>
        public GameObject uiAdditionalEtoile1, uiAdditionalEtoile2, uiAdditionalEtoile3, uiAdditionalEtoile4, uiAdditionalEtoile5, uiAdditionalEtoile6, uiAdditionalEtoile7, uiAdditionalEtoile8;
        public Slider uiScoreSlider;
        public Text uiTextHardcoreScoreBehindSlider;
        public RectTransform uiTextHardcoreScoreBehindSlider_RT;
        public Text uiTextHardcoreScoreBehindSlider_surligne;
        public RectTransform uiTextHardcoreScoreBehindSlider_surligne_RT;

        /* BONUS */
        internal int nbBonus1, nbBonus2, nbBonus3, nbBonus4, nbBonus5;

        /* TRAINING MODE */
        public Button uiBtnTraining;
        /// <summary>
        /// Training mode: endless rounds of the level 9 scene run by DeroulerLeNiveauTraining. In
        /// this mode the pause button ends training instead of pausing.
        /// </summary>
        internal bool trainingMode;

        /* TUTORIAL MODE */
        public Button uiBtnTutorial;
        /// <summary>
        /// Tutorial mode. No opponents are built and no level coroutine starts here, the bonus
        /// labels stay as they are, and Update skips its game section.
        /// </summary>
        internal bool tutorialMode;

        /* SOUND FX */
        public Button uiBtnReloadTraining;
        public Button uiBtnStopTraining;

        /// <summary>
        /// Asset names looked up in the sounds bundle during Start.
        /// </summary>
        const string TICTAC_AUDIO_FILE = "sf_tictac";
        const string DRING_AUDIO_FILE = "reveil-mecanique";
        const string VICTORY_AUDIO_FILE = "victory";
        const string BONUS_TOUCHED_AUDIO_FILE = "ding";
        const string GETREADY_AUDIO_FILE = "getready";
        /// <summary>
        /// Each sound gets its own AudioSource on this object so sounds can overlap. Every source
        /// is added once, in Start.
        /// </summary>
        private AudioSource bossbonusx3_audiosrc;
        private AudioSource dringaudioSource;
        private AudioSource victoryaudioSource;
        private AudioSource bonusDingAudioSource;
        private AudioClip dring_clip;
        private AudioClip victory_clip;
        private AudioClip bonusDing_clip;
        private AudioClip bossbonusx3_clip;

        /* GAME MODES */
        public Button uiBtnCloseGameModesPanel;
        public GameObject uiGameModesPanel;

        /* INFO PANEL */
        public GameObject uiInfoPanel;
        public Button uiBtnCloseInfoPanel;

        public Button uiBtnFenviTor;
        public Button uiBtnReadManual;
        public Button uiBtnInfo;
        public Button uiBtnSound;

        /// <summary>
        /// Hidden at the end of Start, once every sound is loaded.
        /// </summary>
        public GameObject uiFenviTorLoadingPanel;

        private bool avancementRestored;
        /// <summary>
        /// Set as the last step of Start. Until then, Update skips its game section and
        /// OnApplicationPause does not pause.
        /// </summary>
        internal bool isInitialized;
        /// <summary>
        /// When true, ApplySoundChoice sets the global AudioListener volume to 0.
        /// </summary>
        internal bool isMute;

        /// <summary>
        /// Set by NouvellePartie.
        /// </summary>
        internal bool hasGameStarted;
        /// <summary>
        /// Makes the lose alarm play only once per ended level. ResetLevelValues clears it.
        /// </summary>
        private bool hasDringPlayed;

        /// <summary>
        /// False while a transition rebuilds the level. DeroulerLeNiveau waits for true before its
        /// intro, and the training loop lowers it while swapping rounds.
        /// </summary>
        internal bool isLevelReady;

        /// <summary>
        /// Level kinds, recomputed from level's last digit on every transition. On a stage ending
        /// in 4 every opponent is released at once, 7 runs the thirty-second bomb schedule, and 3
        /// plays the quiet intro with faster and faster releases. LiberateOpponents also reads
        /// isDegagezLesMouchesStage.
        /// </summary>
        internal bool isDegagezLesMouchesStage;
        internal bool isBombLevel;
        internal bool isMoulonLevel;

        public GameObject uiTutorialSelectionPanel;
        public Button uiBtnCloseTutorialSelectionPanel;
        public Button uiBtnCommonBasicsTutorial;
        public Button uiBtnBonusesTutorial;

        internal TutorialEnum currentTuto;
        /// <summary>
        /// Bomb template. Every bomb is an Instantiate copy of it.
        /// </summary>
        public GameObject bombe;
        /// <summary>
        /// Warning shown before a bomb drops and hidden when the bomb drops. Start places it on
        /// screen.
        /// </summary>
        public GameObject warningDeBombe;
        /// <summary>
        /// Read by the level coroutine: when true, the level ends as lost unless the shield cancels
        /// the hit. ResetLevelValues clears it, and so does the level coroutine when the shield
        /// absorbs a hit.
        /// </summary>
        internal bool hasBeenBombed;
        /// <summary>
        /// Shield sprite faded in by AnimateBonus2GlassShieldPoping and hidden by StopBonus.
        /// </summary>
        public GameObject glassShield;
        public SpriteRenderer glassShieldSR;

        /* LEVEL SELECTION */
        public GameObject uiSelectLevelPanel;
        public Button uiBtnEndStageSelectLevel;
        public GameObject uiSelectLevelStartingNewGameMessage;
        public Text uiTxtSelectLevelStartingNewGameMessage;

        /* STARS */
        AudioSource starsAudioSource;
        /// <summary>
        /// Clips for the seven score stars, all played through the single starsAudioSource.
        /// </summary>
        AudioClip star1AudioClip, star2AudioClip, star3AudioClip, star4AudioClip, star5AudioClip, star6AudioClip, star7AudioClip;
        const string STAR1_AUDIOCLIP_NAME = "star1_do1";
        const string STAR2_AUDIOCLIP_NAME = "star2_mi1";
        const string STAR3_AUDIOCLIP_NAME = "star3_sol1";
        const string STAR4_AUDIOCLIP_NAME = "star4_si1";
        const string STAR5_AUDIOCLIP_NAME = "star5_do2";
        const string STAR6_AUDIOCLIP_NAME = "star6_add1";
        const string STAR7_AUDIOCLIP_NAME = "star7_add2";
        const string BOSS_STARS_X3 = "bossbonusx3";

        /* BOMBS */
        public DetecteurBombe detecteur;

        /* ARSENAL */
        public GameObject uiArsenalPanel;
        public GameObject uiShoppingCartPanel;
        public GameObject uiStuffListPanel;

        /* CONSTANTES */
        const string LBL_SCORE_SPACE = "Score ";
        /// <summary>
        /// Label shown on all four bonus buttons in training, where bonuses are unlimited.
        /// </summary>
        const string NB99 = "99";

        /// <summary>
        /// Slots for live bomb instances. newBombe is the one ResetLevelValues destroys and the one
        /// a wave bomb requires to be gone. The bomb level reuses all eleven slots, overwriting
        /// older references as it goes.
        /// </summary>
        private GameObject newBombe;
        private GameObject newBombe01;
        private GameObject newBombe02;
        private GameObject newBombe03;
        private GameObject newBombe04;
        private GameObject newBombe05;
        private GameObject newBombe06;
        private GameObject newBombe07;
        private GameObject newBombe08;
        private GameObject newBombe09;
        private GameObject newBombe10;

        private AudioSource getreadyAudioSource;
        private AudioClip getready_clip;
        /// <summary>
        /// Shown together with the victory and x3 sounds when a boss level is won.
        /// </summary>
        public GameObject bossStarsX3;

        #region OPTIONS
        /* OPTIONS */
        public Button uiBtnOptions;
        public GameObject uiOptionsPanel;
        public Button uiBtnCloseOptionsPanel;
        public Button uiBtnArsenalPanel;
        public Button uiBtnEndLevelArsenalPanel;
        public GameObject uiEndLevelButtons;
        public Button uiBtnRewiredRemapper;
        public Button uiBtnRewiredRemapperFromTraining;
        /// <summary>
        /// Vibration toggle in options, mirrored into isVibrationAllowed.
        /// </summary>
        public Toggle uiBtnToggleVibration;
        public GameObject uiGamePadPanel;
        public Button uiBtnControlMapMentionInUIBar;

        /// <summary>
        /// Mini frogs shown by the fourth bonus. StopBonus takes them out of turret mode and hides
        /// them.
        /// </summary>
        public MiniFrog miniFrog1, miniFrog2;
        public SpriteRenderer miniFrog1SR, miniFrog2SR;
        public SpriteRenderer miniFrogBouche1SR, miniFrogBouche2SR;
        public SpriteRenderer miniFrogBoucheDessus1SR, miniFrogBoucheDessus2SR;

        /// <summary>
        /// Gamepad and keyboard/mouse sub-panels of the control-map panel. Update picks which
        /// button gets focus according to which sub-panel is active.
        /// </summary>
        public GameObject uiGamePadPanelGamepadSubPanel, uiGamePadPanelKeyboardMouseSubPanel;
        public Button uiBtnToGamepadLayout;
        public Button uiBtnToKeyboardMouseLayout;

        /// <summary>
        /// While either wipe-data panel is open, Escape and UICancel are routed to
        /// SavedGameManager, and Update does not force focus onto the options remapper button.
        /// </summary>
        public GameObject uiConfirmWipeDataPanel;
        public GameObject uiWipeDataPanel;
        #endregion

        #region REWIRED PLUGIN
        /// <summary>
        /// While its window is open, Update does nothing else.
        /// </summary>
        public Rewired.UI.ControlMapper.ControlMapper controlmapper; //specify the ControlMapper referenced in the Hierarchy view
        /// <summary>
        /// Rewired player index. Awake uses it to fetch player.
        /// </summary>
        public int playerId = 0;

        /// <summary>
        /// Rewired player whose actions Update reads (UICancel, UISubmit, Pause, Bonus1 to Bonus4).
        /// It is set in Awake, which runs before any Update.
        /// </summary>
        private Player player; //player reference
        /// <summary>
        /// Base strike value. ResetLevelValues restores frappeActuelle to it.
        /// </summary>
        private readonly int frappe = 1;
        internal int frappeActuelle = 1;
        /// <summary>
        /// Time scale applied by the slow-motion bonus, and also the rate of the bomb-level clock
        /// while that bonus runs.
        /// </summary>
        private float timeScaleDuBonus001 = .5f;
        /// <summary>
        /// Time scale to restore after a pause. Pause does not touch it, so resuming during slow
        /// motion returns to 0.5 rather than 1.
        /// </summary>
        internal float currentTimeScale = 1f;
        private int frappeDuBonus002 = 5;

        internal bool isVibrationAllowed = true;

        /// <summary>
        /// Frame rate chosen by SetTargetFrameRate, or -1 while none has been found. Update reruns
        /// the search when this value is above 2 and differs from the screen refresh rate.
        /// </summary>
        private int currentTargetFrameRate = -1;
        #endregion REWIRED PLUGIN
        #endregion Field declarations

        #region Methods
        /// <summary>
        /// Protected so no code outside the class and its subclasses can call new on it; Unity
        /// creates the component.
        /// </summary>
        protected Deroulement() { }

        private void Awake()
        {
            // Awake runs before any Update, so player is set before Update reads input.
            player = ReInput.players.GetPlayer(playerId); //get our player
        }

        /// <summary>
        /// Must match the number of ProgressOnLoad calls in Start: 4 before the sound loading, then
        /// 11 during it, 15 in all. Changing one without the other leaves the loading bar short or
        /// over-full.
        /// </summary>
        internal int GetInitialLoadingEventsNumber()
        {
            return 15;
        }

        #region CONTROLE COMPORTEMENT
        /* Méthodes* appelée au démarrage du jeu */
        private IEnumerator Start() // Utilisé pour l'initialisation. S'exécute après awake
        {
            // Body of the initialization coroutine. It resumes across many frames, since each
            // WaitUntil hands control back to Unity until its condition holds.
            lock (syncLock)
            {
                // ApplySoundChoice waits for the saved-game manager, so the listener volume
                // follows isMute as it stands once that manager is ready.
                yield return new WaitUntil(() => Singleton<SavedGameManager>.Instance.isInitialized);
                ApplySoundChoice();

                // Nothing below touches localization, asset bundles, sprites, the scene, the level
                // selector or the loading screen until all six report ready.
                yield return new WaitUntil(() =>
                    Singleton<LocalizationManager>.Instance.GetIsReady() &&
                    Singleton<AssetsLoadingHelper>.Instance.isInitialized &&
                    Singleton<SpriteFactory>.Instance.isInitialized &&
                    Singleton<SceneManager>.Instance.isInitialized &&
                    Singleton<LevelSelector>.Instance.isInitialized &&
                    Singleton<LoadingScreen>.Instance.isInitialized
                    );
                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                // Continue is offered only when a level above 0 is known at this point.
                uiBtnReprendre.gameObject.SetActive(level > 0);

                Singleton<UIManager>.Instance.SetCorrectSoundIcon();
                Singleton<UIManager>.Instance.SetCorrectIconeReprendre();
                Singleton<UIManager>.Instance.SetCorrectUIBarModeIcon();

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                #region ADD LISTENERS
                // Each button gets one listener here, once, since Start runs once per component.
                uiBtnPause.onClick.AddListener(new UnityAction(uiBtnPause_onClick));
                uiBtnReprendre.onClick.AddListener(new UnityAction(uiBtnReprendre_onClick));
                uiBtnCurrentWorldTour.onClick.AddListener(new UnityAction(uiBtnCurrentWorldTour_onClick));
                uiBtnNouvellePartie.onClick.AddListener(new UnityAction(uiBtnNouvellePartie_onClick));
                uiBtnQuitter.onClick.AddListener(new UnityAction(uiBtnQuitter_onClick));

                uiBtnNextOrReload.onClick.AddListener(new UnityAction(uiBtnNextOrReload_onClick));
                uiBtnBonus1.onClick.AddListener(new UnityAction(uiBtnBonus1_onClick));
                uiBtnBonus2.onClick.AddListener(new UnityAction(uiBtnBonus2_onClick));
                uiBtnBonus3.onClick.AddListener(new UnityAction(uiBtnBonus3_onClick));
                uiBtnBonus4.onClick.AddListener(new UnityAction(uiBtnBonus4_onClick));

                uiBtnTraining.onClick.AddListener(new UnityAction(uiBtnTraining_onClick));
                uiBtnTutorial.onClick.AddListener(new UnityAction(uiBtnTutorial_onClick));
                uiBtnReloadTraining.onClick.AddListener(new UnityAction(uiBtnReloadTraining_onClick));
                uiBtnStopTraining.onClick.AddListener(new UnityAction(uiBtnStopTraining_onClick));

                uiBtnCloseTutorialSelectionPanel.onClick.AddListener(new UnityAction(uiBtnCloseTutorialSelectionPanel_onClick));
                uiBtnCommonBasicsTutorial.onClick.AddListener(new UnityAction(uiBtnCommonBasicsTutorial_onClick));
                uiBtnBonusesTutorial.onClick.AddListener(new UnityAction(uiBtnBonusesTutorial_onClick));

                uiBtnCloseGameModesPanel.onClick.AddListener(new UnityAction(uiBtnCloseGameModesPanel_onClick));
                uiBtnCloseInfoPanel.onClick.AddListener(new UnityAction(uiBtnCloseInfoPanel_onClick));

                uiBtnFenviTor.onClick.AddListener(new UnityAction(uiBtnFenviTor_onClick));
                uiBtnReadManual.onClick.AddListener(new UnityAction(uiBtnReadManual_onClick));
                uiBtnInfo.onClick.AddListener(new UnityAction(uiBtnInfo_onClick));
                uiBtnSound.onClick.AddListener(new UnityAction(uiBtnSound_onClick));

                uiBtnEndStageSelectLevel.onClick.AddListener(new UnityAction(uiBtnEndStageSelectLevel_onClick));

                uiBtnOptions.onClick.AddListener(new UnityAction(uiBtnOptions_onClick));
                uiBtnCloseOptionsPanel.onClick.AddListener(new UnityAction(uiBtnCloseOptionsPanel_onClick));

                uiBtnControlMapMentionInUIBar.onClick.AddListener(new UnityAction(uiBtnControlMapMentionInUIBar_onClick));

                uiBtnToggleVibration.onValueChanged.AddListener(new UnityAction<bool>(uiBtnToggleVibration_onValueChanged));
                #endregion ADD LISTENERS

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                // The sounds bundle is fetched once. Every clip below is loaded from it
                // asynchronously and awaited before the next request, so loading is sequential and
                // each ProgressOnLoad marks real progress.
                AssetBundle soundsBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sounds);

                dringaudioSource = gameObject.AddComponent<AudioSource>();
                if (dringaudioSource != null)
                {
                    dringaudioSource.priority = 1;
                    dringaudioSource.volume = 1f;
                    // The coroutine resumes once the request finishes. If the asset is missing or
                    // is not an AudioClip, the cast gives null and the source keeps no clip.
                    AssetBundleRequest dring_clipRQ = soundsBundle.LoadAssetAsync(DRING_AUDIO_FILE, typeof(AudioClip));

                    yield return new WaitUntil(() => dring_clipRQ.isDone);
                    dring_clip = dring_clipRQ.asset as AudioClip;
                    if (dring_clip != null)
                    {
                        if (!dring_clip.loadState.Equals(AudioDataLoadState.Loaded) || !dring_clip.loadState.Equals(AudioDataLoadState.Loading))
                        {
                            dring_clip.LoadAudioData();
                        }
                        // The clip is set to play only on demand: once, and not on awake.
                        dringaudioSource.clip = dring_clip;
                        dringaudioSource.loop = false;
                        dringaudioSource.playOnAwake = false;
                    }
                }

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                victoryaudioSource = gameObject.AddComponent<AudioSource>();
                if (victoryaudioSource != null)
                {
                    victoryaudioSource.priority = 1;
                    victoryaudioSource.volume = 1f;
                    AssetBundleRequest victory_clipRQ = soundsBundle.LoadAssetAsync(VICTORY_AUDIO_FILE, typeof(AudioClip));

                    yield return new WaitUntil(() => victory_clipRQ.isDone);
                    victory_clip = victory_clipRQ.asset as AudioClip;
                    if (victory_clip != null)
                    {
                        if (!victory_clip.loadState.Equals(AudioDataLoadState.Loaded) || !victory_clip.loadState.Equals(AudioDataLoadState.Loading))
                        {
                            victory_clip.LoadAudioData();
                        }
                        victoryaudioSource.clip = victory_clip;
                        victoryaudioSource.loop = false;
                        victoryaudioSource.playOnAwake = false;
                    }
                }

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                bonusDingAudioSource = gameObject.AddComponent<AudioSource>();
                if (bonusDingAudioSource != null)
                {
                    bonusDingAudioSource.priority = 1;
                    bonusDingAudioSource.volume = 1f;
                    AssetBundleRequest bonusDing_clipRQ = soundsBundle.LoadAssetAsync(BONUS_TOUCHED_AUDIO_FILE, typeof(AudioClip));

                    yield return new WaitUntil(() => bonusDing_clipRQ.isDone);
                    bonusDing_clip = bonusDing_clipRQ.asset as AudioClip;
                    if (bonusDing_clip != null)
                    {
                        if (!bonusDing_clip.loadState.Equals(AudioDataLoadState.Loaded) || !bonusDing_clip.loadState.Equals(AudioDataLoadState.Loading))
                        {
                            bonusDing_clip.LoadAudioData();
                        }
                        bonusDingAudioSource.clip = bonusDing_clip;
                        bonusDingAudioSource.loop = false;
                        bonusDingAudioSource.playOnAwake = false;
                    }
                }

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                getreadyAudioSource = gameObject.AddComponent<AudioSource>();
                if (getreadyAudioSource != null)
                {
                    getreadyAudioSource.priority = 1;
                    getreadyAudioSource.volume = 1f;
                    AssetBundleRequest getready_clipRQ = soundsBundle.LoadAssetAsync(GETREADY_AUDIO_FILE, typeof(AudioClip));

                    yield return new WaitUntil(() => getready_clipRQ.isDone);
                    getready_clip = getready_clipRQ.asset as AudioClip;
                    if (getready_clip != null)
                    {
                        getreadyAudioSource.clip = getready_clip;
                        getreadyAudioSource.loop = false;
                        getreadyAudioSource.playOnAwake = false;
                    }
                }

                // The get-ready and boss x3 sounds share the single progress step that follows the
                // boss clip.
                bossbonusx3_audiosrc = gameObject.AddComponent<AudioSource>();
                if (bossbonusx3_audiosrc != null)
                {
                    bossbonusx3_audiosrc.priority = 1;
                    bossbonusx3_audiosrc.volume = 1f;
                    AssetBundleRequest bossbonusx3_clipRQ = soundsBundle.LoadAssetAsync(BOSS_STARS_X3, typeof(AudioClip));

                    yield return new WaitUntil(() => bossbonusx3_clipRQ.isDone);
                    bossbonusx3_clip = bossbonusx3_clipRQ.asset as AudioClip;
                    if (bossbonusx3_clip != null)
                    {
                        bossbonusx3_audiosrc.clip = bossbonusx3_clip;
                        bossbonusx3_audiosrc.loop = false;
                        bossbonusx3_audiosrc.playOnAwake = false;
                    }
                }

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                // One source serves all seven star clips. AfficherLeScore stops it, swaps the clip
                // and plays, so each new star cuts the previous note short.
                starsAudioSource = gameObject.AddComponent<AudioSource>();
                starsAudioSource.priority = 1;
                starsAudioSource.loop = false;
                starsAudioSource.playOnAwake = false;

                // Star clips have no null check, so a missing asset leaves its field null.
                AssetBundleRequest star1AudioClipRQ = soundsBundle.LoadAssetAsync(STAR1_AUDIOCLIP_NAME, typeof(AudioClip));

                yield return new WaitUntil(() => star1AudioClipRQ.isDone);
                star1AudioClip = star1AudioClipRQ.asset as AudioClip;

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                AssetBundleRequest star2AudioClipRQ = soundsBundle.LoadAssetAsync(STAR2_AUDIOCLIP_NAME, typeof(AudioClip));

                yield return new WaitUntil(() => star2AudioClipRQ.isDone);
                star2AudioClip = star2AudioClipRQ.asset as AudioClip;

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                AssetBundleRequest star3AudioClipRQ = soundsBundle.LoadAssetAsync(STAR3_AUDIOCLIP_NAME, typeof(AudioClip));

                yield return new WaitUntil(() => star3AudioClipRQ.isDone);
                star3AudioClip = star3AudioClipRQ.asset as AudioClip;

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                AssetBundleRequest star4AudioClipRQ = soundsBundle.LoadAssetAsync(STAR4_AUDIOCLIP_NAME, typeof(AudioClip));

                yield return new WaitUntil(() => star4AudioClipRQ.isDone);
                star4AudioClip = star4AudioClipRQ.asset as AudioClip;

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                AssetBundleRequest star5AudioClipRQ = soundsBundle.LoadAssetAsync(STAR5_AUDIOCLIP_NAME, typeof(AudioClip));

                yield return new WaitUntil(() => star5AudioClipRQ.isDone);
                star5AudioClip = star5AudioClipRQ.asset as AudioClip;

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                AssetBundleRequest star6AudioClipRQ = soundsBundle.LoadAssetAsync(STAR6_AUDIOCLIP_NAME, typeof(AudioClip));

                yield return new WaitUntil(() => star6AudioClipRQ.isDone);
                star6AudioClip = star6AudioClipRQ.asset as AudioClip;

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                AssetBundleRequest star7AudioClipRQ = soundsBundle.LoadAssetAsync(STAR7_AUDIOCLIP_NAME, typeof(AudioClip));

                yield return new WaitUntil(() => star7AudioClipRQ.isDone);
                star7AudioClip = star7AudioClipRQ.asset as AudioClip;

                Singleton<LoadingScreen>.Instance.ProgressOnLoad();

                // Warning position in screen pixels: across, half the safe area's right edge; up,
                // three quarters of its top edge. A 1080 by 1920 safe area gives (540, 1440).
                // ScreenToWorldPosition2D then converts it to world space.
                Vector3 warningWindowPosition = new Vector3(Screen.safeArea.xMax / 2f, Screen.safeArea.yMax * 3f / 4f, 0f);
                warningDeBombe.transform.position = warningWindowPosition.ScreenToWorldPosition2D();
                // The bomb template takes the safe area's top edge directly as its y coordinate,
                // without conversion.
                bombe.transform.position = new Vector3(0f, Screen.safeArea.yMax, 0f);

                // Normal speed is set and recorded in currentTimeScale before play. The two lists
                // are created here, so transition methods called earlier find Opponents null and
                // build it themselves.
                Time.timeScale = 1f;
                currentTimeScale = Time.timeScale;
                Opponents = new List<Mouche>();
                keptOpponents = new List<Mouche>();
                uiFenviTorLoadingPanel.gameObject.SetActive(false);
                // The menu is the first screen after loading.
                Singleton<UIManager>.Instance.AfficherMenu();

                /* SET TARGET FRAME RATE TO MATCH SCREEN REFRESH RATE - AVOIDING SMOOTH IN-EDITOR BEHAVIOUR WHILE NOT ON DEVICE */
                SetTargetFrameRate();

                // Refreshes the bonus labels, without the counting-up dings.
                StartCoroutine("MajBonusesButtons", false);

                // Raised last, so Update's game section and OnApplicationPause wait for everything
                // above.
                isInitialized = true;
            }
        }

        /// <summary>
        /// Sets Application.targetFrameRate to the largest value from 79 down to 24 that divides
        /// the screen refresh rate exactly. For example, 60 Hz gives 60, 144 gives 72, 120 gives 60
        /// and 90 gives 45. A rate with no divisor in that range, such as 97, leaves both the
        /// target and currentTargetFrameRate unchanged.
        /// </summary>
        private void SetTargetFrameRate()
        {
            int refreshRate = Screen.currentResolution.refreshRate;
            for (int targetFrameRateSteps = 79; targetFrameRateSteps > 23; targetFrameRateSteps--)
            {
                if (refreshRate % targetFrameRateSteps == 0)
                {
                    Application.targetFrameRate = targetFrameRateSteps;
                    currentTargetFrameRate = targetFrameRateSteps;
                    break;
                }
            }
        }
        #endregion CONTROLE COMPORTEMENT

        #region Buttons OPTIONS
        private void uiBtnToggleVibration_onValueChanged(bool value)
        {
            isVibrationAllowed = value;
        }

        /// <summary>
        /// Toggles the control-map panel opened from the UI bar.
        /// </summary>
        private void uiBtnControlMapMentionInUIBar_onClick()
        {
            if (uiGamePadPanel.activeSelf)
            {
                uiGamePadPanel.SetActive(false);
            }
            else
            {
                uiGamePadPanel.SetActive(true);
            }
        }

        /// <summary>
        /// Opens level selection and lets LevelSelector refresh the panel.
        /// </summary>
        private void uiBtnCurrentWorldTour_onClick()
        {
            uiSelectLevelPanel.gameObject.SetActive(true);
            Singleton<LevelSelector>.Instance.OnSelectLevelPanelEnable();
        }

        private void uiBtnCloseOptionsPanel_onClick()
        {
            uiOptionsPanel.SetActive(false);
            // Clears the UI selection so no button keeps its highlight after the panel closes.
            EventSystem.current.SetSelectedGameObject(null);
        }

        private void uiBtnOptions_onClick()
        {
            uiOptionsPanel.SetActive(true);
            // Both Select and SetSelectedGameObject are called, so gamepad or keyboard navigation
            // starts on the sound button.
            uiBtnSound.Select();
            EventSystem.current.SetSelectedGameObject(uiBtnSound.gameObject);
        }
        #endregion Buttons OPTIONS

        #region Buttons TUTORIAL & TRAINING
        private void uiBtnBonusesTutorial_onClick()
        {
            // currentTuto is set before NouvellePartie. In tutorial mode, NouvellePartie builds no
            // opponents and starts no level coroutine.
            currentTuto = TutorialEnum.BONUSES;
            NouvellePartie(tutorialMode: true);
            Singleton<UIManager>.Instance.CacherMenu();
        }

        private void uiBtnCommonBasicsTutorial_onClick()
        {
            currentTuto = TutorialEnum.BASICS;
            NouvellePartie(tutorialMode: true);
            Singleton<UIManager>.Instance.CacherMenu();
        }

        private void uiBtnCloseTutorialSelectionPanel_onClick()
        {
            uiTutorialSelectionPanel.gameObject.SetActive(false);
        }

        internal void uiBtnStopTraining_onClick()
        {
            // Leaves training or tutorial and returns to the menu in a reset state. Only the mode
            // that is on is undone; in normal play both branches are skipped and only the shared
            // reset below runs.
            lock (syncLock)
            {
                if (trainingMode)
                {
                    // Stopping by name works because the training coroutine is always started by
                    // name. 5 is the same speed coefficient NouvellePartie sets for training.
                    StopCoroutine("DeroulerLeNiveauTraining");
                    Singleton<SceneManager>.Instance.MAJTrainingSpeedCoef(5);
                    trainingMode = false;
                }
                else if (tutorialMode)
                {
                    tutorialMode = false;
                    currentTuto = TutorialEnum.NONE;
                    // All four bonus buttons are made usable again on leaving the tutorial.
                    SetBtnBonusInteractables(true, true, true, true);
                }

                // Ends all four bonuses, goes back to the first weapon and restores normal speed
                // before leaving.
                StopBonus(BonusEnum.Bonus_001);
                StopBonus(BonusEnum.Bonus_002);
                StopBonus(BonusEnum.Bonus_003);
                StopBonus(BonusEnum.Bonus_004);
                Singleton<MunitionsManager>.Instance.uiBtnArme001_onClick();
                Singleton<MunitionsManager>.Instance.SetCurrentWeapon(ArmeEnum.Arme_001);
                Time.timeScale = 1f;
                Singleton<Deroulement>.Instance.currentTimeScale = 1f;

                // With a real level on record, the continue icon is refreshed; with none, continue
                // is hidden.
                if (level > 0)
                {
                    Singleton<UIManager>.Instance.SetCorrectIconeReprendre();
                }
                else
                {
                    uiBtnReprendre.gameObject.SetActive(false);
                }

                Singleton<UIManager>.Instance.AfficherMenu();
                // forceAll destroys toxic and training opponents too, so nothing from the mode
                // survives in the scene.
                LiberateOpponents(true);
                LiberateBonuses();
                
                ResetLevelValues();
                // Drops any pending next/retry request, so Update cannot start a level after the
                // player has left.
                mustNextLevel = false;
                mustReload = false;
                Singleton<UIManager>.Instance.SetCorrectUIBarModeIcon();

                Singleton<RobotFrog>.Instance.ReinitFrog();

                Singleton<RobotFrog>.Instance.isBerserk = false;
            }
        }

        private void uiBtnReloadTraining_onClick()
        {
            // Restarts the running mode from scratch through NouvellePartie. In normal play the
            // button does nothing.
            lock (syncLock)
            {
                if (trainingMode)
                {
                    NouvellePartie(trainingMode: true);
                }
                else if (tutorialMode)
                {
                    NouvellePartie(tutorialMode: true);
                }
            }
        }

        internal void uiBtnTutorial_onClick()
        {
            uiTutorialSelectionPanel.gameObject.SetActive(true);
        }

        internal void uiBtnTraining_onClick()
        {
            // Training starts at once, without going through the mode-choice panel.
            NouvellePartie(trainingMode:true);
            Singleton<UIManager>.Instance.CacherMenu();

            EventSystem.current.SetSelectedGameObject(null);
            // The selection is cleared first and then set to the remapper button, so that button
            // takes focus even if it was already the selected object.
            EventSystem.current.SetSelectedGameObject(uiBtnRewiredRemapperFromTraining.gameObject);
            uiBtnRewiredRemapperFromTraining.Select();
        }
        #endregion Buttons TUTORIAL & TRAINING

        #region Buttons SELECT LEVEL
        private void uiBtnEndStageSelectLevel_onClick()
        {
            uiSelectLevelPanel.SetActive(true);
            Singleton<LevelSelector>.Instance.OnSelectLevelPanelEnable();
        }
        #endregion Buttons SELECT LEVEL

        #region Buttons SOUND
        /// <summary>
        /// Flips mute, applies it to the listener, then updates the icon to match.
        /// </summary>
        private void uiBtnSound_onClick()
        {
            isMute = !isMute;
            ApplySoundChoice();
            Singleton<UIManager>.Instance.SetCorrectSoundIcon();
        }

        private void ApplySoundChoice()
        {
            // AudioListener.volume scales every source at once, so muting needs no per-source
            // change.
            AudioListener.volume = isMute ? 0 : 1;
        }
        #endregion Buttons SOUND

        #region Buttons INFO PANEL
        private void uiBtnInfo_onClick()
        {
            uiInfoPanel.gameObject.SetActive(true);

            // Focus goes to the first Scrollbar under the info panel so a gamepad can scroll the
            // text; the panel must contain one.
            Scrollbar scrollbar = uiInfoPanel.GetComponentInChildren<Scrollbar>();
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(scrollbar.gameObject);
            scrollbar.Select();
        }

        private void uiBtnReadManual_onClick()
        {
            // Opens the manual page in the system browser.
            Application.OpenURL("https://www.fenvitor.com/games/terminafrog-hell-o-world/manual");
        }

        private void uiBtnFenviTor_onClick()
        {
            Application.OpenURL("https://www.fenvitor.com/");
        }

        private void uiBtnCloseInfoPanel_onClick()
        {
            uiInfoPanel.gameObject.SetActive(false);
        }

        private void uiBtnCloseGameModesPanel_onClick()
        {
            uiGameModesPanel.gameObject.SetActive(false);
        }
        #endregion Buttons INFO PANEL

        #region Buttons CONTROLE JEU
        /// <summary>
        /// Only opens the mode chooser; a game starts from one of its choices.
        /// </summary>
        private void uiBtnNouvellePartie_onClick()
        {
            lock (syncLock)
            {
                uiGameModesPanel.gameObject.SetActive(true);
            }
        }

        internal void NouvellePartie(bool tutorialMode = false, bool trainingMode = false)
        {
            // Starts a game at level 1 in the given mode, from any state. Every coroutine on this
            // component and on RobotFrog is stopped first. That also ends any running level
            // coroutine and the bonus timers, so only the new level's coroutine runs afterwards.
            lock (syncLock)
            {
                isLevelReady = false;
                StopAllCoroutines(); //arrêter l'animation de luttes entre niveaux
                Singleton<RobotFrog>.Instance.StopAllCoroutines();

                // A new game always starts at level 1 with score 0.
                level = 1;
                score = 0;

                // The mode fields are set here, before ResetLevelValues and the level coroutine
                // read them.
                this.tutorialMode = tutorialMode;
                this.trainingMode = trainingMode;

                // forceAll destroys every current opponent, toxic ones included.
                LiberateOpponents(true);
                LiberateBonuses();

                if (trainingMode)
                {
                    // Resets the training speed coefficient to 5.
                    Singleton<SceneManager>.Instance.MAJTrainingSpeedCoef(5);
                }

                // Tutorial mode builds no opponents, so Opponents stays empty after the release
                // above.
                if (!tutorialMode)
                {
                    // Opponents is null only if Start has not created it yet; otherwise the same
                    // list is refilled.
                    if (Opponents == null)
                    {
                        Opponents = Singleton<SceneManager>.Instance.InitializeScene(level, tutorialMode, trainingMode);
                    }
                    else
                    {
                        Opponents.Clear();
                        Opponents.AddRange(Singleton<SceneManager>.Instance.InitializeScene(level, tutorialMode, trainingMode));
                    }
                }

                // Level kind comes from the last decimal digit: 20 is a boss, 14 a clear-them-all
                // stage, 27 a bomb level and 33 a quiet level, and none applies in training or
                // tutorial. Here level is always 1, so every flag comes out false. NextLevel,
                // ReloadLevel and Reprendre repeat this block for other levels.
                bool isBossLevel = level > 0 && level.ToString().EndsWith("0") && !trainingMode && !tutorialMode;
                isDegagezLesMouchesStage = level.ToString().EndsWith("4") && !trainingMode && !tutorialMode;
                isBombLevel = level.ToString().EndsWith("7") && !trainingMode && !tutorialMode;
                isMoulonLevel = level.ToString().EndsWith("3") && !trainingMode && !tutorialMode;
                // Progression bar size. Normally it is the opponent count. For a boss it is the
                // sum of current resistances, each truncated, so 30.7 and 10.2 give 40. On a bomb
                // level it is 12, one step for each main bomb that calls ProgressOnRoad.
                int progressionTotal = Opponents.Count;
                if (isBossLevel)
                {
                    progressionTotal = 0;
                    for (int i = 0; i < Opponents.Count; i++)
                    {
                        progressionTotal += (int) Opponents[i].ResistanceActuelle;
                    }
                }
                else if (isBombLevel)
                {
                    progressionTotal = 12;
                }

                Singleton<UIManager>.Instance.ResetUiProgressionSlider(progressionTotal);

                // ResetLevelValues runs after Opponents is rebuilt, because it reads
                // Opponents.Count and recomputes bossLevel from level.
                ResetLevelValues();

                uiBtnReprendre.gameObject.SetActive(true);
                hasGameStarted = true;
                Singleton<UIManager>.Instance.SetCorrectIconeReprendre();
                Singleton<UIManager>.Instance.SetCorrectUIBarModeIcon();

                // Level coroutines are started by name so StopCoroutine by name can end them; a
                // coroutine started by reference would not stop that way.
                if (trainingMode)
                {
                    StartCoroutine("DeroulerLeNiveauTraining");
                }
                else if (!tutorialMode)
                {
                    StartCoroutine("DeroulerLeNiveau");
                }

                // Play resumes unpaused and at normal speed, even if the menu had paused it.
                jeuEnPause = false;
                Time.timeScale = 1;
                currentTimeScale = 1f;
                Singleton<RobotFrog>.Instance.ReinitFrog();
                // Raised last, so the level coroutine's intro waits until the whole setup above
                // has run.
                isLevelReady = true;

                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_THOU_SHALL_NOT_PASS");
            }
        }

        /// <summary>
        /// Fades the glass shield from transparent to opaque over about one second of scaled time.
        /// popCounter grows by Time.deltaTime, so during the slow-motion bonus at 0.5 the fade
        /// takes about two real seconds, and it holds still while paused.
        /// </summary>
        private IEnumerator AnimateBonus2GlassShieldPoping()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);

            float popCounter = 0f;
            Color col = glassShieldSR.color;
            Color initialColor = new Color(col.r, col.g, col.b, 0f);
            Color targetColor = new Color(col.r, col.g, col.b, 1f);

            // Starts fully transparent before the shield is shown, so it never flashes at full
            // opacity.
            glassShieldSR.color = initialColor;
            glassShield.SetActive(true);

            while (popCounter < 1f)
            {
                glassShieldSR.color = Color.Lerp(initialColor, targetColor, Mathf.Clamp01(popCounter));

                yield return waituntilNonJeuEnPause;
                yield return waitEndOfFrame;

                popCounter = popCounter + Time.deltaTime;
            }
            // Ends exactly at full opacity, since the last Lerp inside the loop runs with
            // popCounter still below 1.
            glassShieldSR.color = targetColor;
        }

        /// <summary>
        /// Same fade for the two mini frogs and their mouth sprites: all six renderers go from
        /// green at alpha 0 to alpha 1.
        /// </summary>
        private IEnumerator AnimateBonus4MiniFrogsPoping()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);

            float popCounter = 0f;
            Color col = Color.green;
            Color initialColor = new Color(col.r, col.g, col.b, 0f);
            Color targetColor = new Color(col.r, col.g, col.b, 1f);

            miniFrog1SR.color = initialColor;
            miniFrog2SR.color = initialColor;
            miniFrogBouche1SR.color = initialColor;
            miniFrogBouche2SR.color = initialColor;
            miniFrogBoucheDessus1SR.color = initialColor;
            miniFrogBoucheDessus2SR.color = initialColor;

            miniFrog1.gameObject.SetActive(true);
            miniFrog2.gameObject.SetActive(true);

            while (popCounter < 1f)
            {
                miniFrog1SR.color = Color.Lerp(initialColor, targetColor, Mathf.Clamp01(popCounter));
                miniFrog2SR.color = Color.Lerp(initialColor, targetColor, Mathf.Clamp01(popCounter));
                miniFrogBouche1SR.color = Color.Lerp(initialColor, targetColor, Mathf.Clamp01(popCounter));
                miniFrogBouche2SR.color = Color.Lerp(initialColor, targetColor, Mathf.Clamp01(popCounter));
                miniFrogBoucheDessus1SR.color = Color.Lerp(initialColor, targetColor, Mathf.Clamp01(popCounter));
                miniFrogBoucheDessus2SR.color = Color.Lerp(initialColor, targetColor, Mathf.Clamp01(popCounter));

                yield return waituntilNonJeuEnPause;
                yield return waitEndOfFrame;

                popCounter = popCounter + Time.deltaTime;
            }
            miniFrog1SR.color = targetColor;
            miniFrog2SR.color = targetColor; miniFrogBouche1SR.color = targetColor;
            miniFrogBouche2SR.color = targetColor; miniFrogBoucheDessus1SR.color = targetColor;
            miniFrogBoucheDessus2SR.color = targetColor;
        }

        internal IEnumerator AnimateBonusButton(Button button)
        {
            // Doubles the button's scale for 0.2 real seconds, then halves it back. Real time
            // keeps the pulse the same length during a pause or slow motion.
            WaitForSecondsRealtime wait = new WaitForSecondsRealtime(0.2f);
            button.transform.localScale = button.transform.localScale * 2f;

            yield return wait;

            button.transform.localScale = button.transform.localScale / 2f;

            yield return wait;
        }

        private void uiBtnBonus4_onClick()
        {
            // The mini-frog bonus starts only in play. It is refused with the menu open, after the
            // level has ended, while already running, and, outside training and tutorial, with no
            // stock left.
            lock (syncLock)
            {
                if (uiMenuPanel.activeSelf || niveauTermine) { return; }
                if (bonus4ActiveMiniFrogs) { return; }

                if (nbBonus4 <= 0 && !tutorialMode && !trainingMode)
                {
                    return;
                }

                // Pulses the button, shows the mini frogs and uses one from stock.
                StartCoroutine("AnimateBonusButton", uiBtnBonus4);

                bonus4ActiveMiniFrogs = true;
                StartCoroutine("AnimateBonus4MiniFrogsPoping");
                if (!trainingMode && !tutorialMode)
                {
                    // The clamp keeps the count within 0..99.
                    nbBonus4 = Mathf.Clamp(nbBonus4 - 1, 0, 99);
                }
                // The icon shrinks to 0.8 to mark the bonus as running, and its timer restarts
                // from full. Stopping the timer by name first keeps a single timer for this bonus.
                iconBtnBonus4.transform.localScale = new Vector3(1f, 1f, 1f);
                StopCoroutine("AnimateTimer4");
                iconBtnBonus4.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                StartCoroutine("AnimateTimer4");
                // Refreshes the labels, without dings.
                StartCoroutine("MajBonusesButtons", false);
            }
        }

        private void uiBtnBonus3_onClick()
        {
            lock (syncLock)
            {
                // Same guards as the other bonuses, plus a refusal while the frog is berserk.
                if (uiMenuPanel.activeSelf || niveauTermine) { return; }
                if (bonus3Activerouedentee || Singleton<RobotFrog>.Instance.isBerserk) { return; }

                if (nbBonus3 <= 0 && !tutorialMode && !trainingMode)
                {
                    return;
                }

                // First stops any wheel show or hide animation still running on RobotFrog, so a
                // hiding animation left by an earlier expiry cannot hide the new wheel.
                StopBonus3Immediate();
                StartCoroutine("AnimateBonusButton", uiBtnBonus3);

                Singleton<RobotFrog>.Instance.StartCoroutine("AnimateBonus6RoueDenteePoping");
                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_BEWARE_ITLL_SLICE");
                bonus3Activerouedentee = true;
                // Turns the wheel sound on; StopBonus and StopBonus3Immediate turn it off.
                Singleton<MunitionsManager>.Instance.PlayStopRoueDenteeSound(true);
                if (!trainingMode && !tutorialMode)
                {
                    nbBonus3 = Mathf.Clamp(nbBonus3 - 1, 0, 99);
                }
                iconBtnBonus3.transform.localScale = new Vector3(1f, 1f, 1f);
                StopCoroutine("AnimateTimer3");
                iconBtnBonus3.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                StartCoroutine("AnimateTimer3");
                StartCoroutine("MajBonusesButtons", false);
            }
        }

        private void uiBtnBonus2_onClick()
        {
            lock (syncLock)
            {
                if (uiMenuPanel.activeSelf || niveauTermine) { return; }
                if (bonus2Activebouclierantibombe) { return; }

                if (nbBonus2 <= 0 && !tutorialMode && !trainingMode)
                {
                    return;
                }

                // The shield stays up until its timer ends or it absorbs a bomb hit in the level
                // coroutine.
                StartCoroutine("AnimateBonusButton", uiBtnBonus2);

                bonus2Activebouclierantibombe = true;
                StartCoroutine("AnimateBonus2GlassShieldPoping");
                if (!trainingMode && !tutorialMode)
                {
                    nbBonus2 = Mathf.Clamp(nbBonus2 - 1, 0, 99);
                }
                iconBtnBonus2.transform.localScale = new Vector3(1f, 1f, 1f);
                StopCoroutine("AnimateTimer2");
                iconBtnBonus2.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                StartCoroutine("AnimateTimer2");
                StartCoroutine("MajBonusesButtons", false);
            }
        }

        private void uiBtnBonus1_onClick()
        {
            lock (syncLock)
            {
                if (uiMenuPanel.activeSelf || niveauTermine) { return; }
                if (bonus1Active) { return; }

                if (nbBonus1 <= 0 && !tutorialMode && !trainingMode)
                {
                    return;
                }

                StartCoroutine("AnimateBonusButton", uiBtnBonus1);

                // Slow motion: the time scale drops to timeScaleDuBonus001 (0.5), and
                // currentTimeScale records it so Reprendre restores 0.5 after a pause.
                bonus1Active = true;
                Time.timeScale = timeScaleDuBonus001;
                currentTimeScale = Time.timeScale;
                if (!trainingMode && !tutorialMode)
                {
                    nbBonus1 = Mathf.Clamp(nbBonus1 - 1, 0, 99);
                }
                iconBtnBonus1.transform.localScale = new Vector3(1f, 1f, 1f);
                StopCoroutine("AnimateTimer1");
                iconBtnBonus1.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                StartCoroutine("AnimateTimer1");
                StartCoroutine("MajBonusesButtons", false);
            }
        }

        /// <summary>
        /// Countdown for the slow-motion bonus. Each of 30 steps lowers the fill by one thirtieth
        /// and then waits one real second, so the bonus lasts about 30 s of real time whatever the
        /// time scale. A pause is checked before each second starts, but a second already begun
        /// still counts.
        /// </summary>
        private IEnumerator AnimateTimer1()
        {
            WaitForSecondsRealtime wait1sec = new WaitForSecondsRealtime(1f);
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);
            timerBtnBonus1.fillAmount = 1f;
            for (int counter = 0; counter < 30; counter++)
            {
                timerBtnBonus1.fillAmount = timerBtnBonus1.fillAmount - 1f / 30f;

                yield return waituntilNonJeuEnPause;
                yield return wait1sec;
            }
            // A pause in the last second keeps its time scale until the game resumes.
            yield return waituntilNonJeuEnPause;
            StopBonus(BonusEnum.Bonus_001);
        }

        /// <summary>
        /// Shield countdown of thirty real seconds. Unlike the slow-motion timer, it ends the bonus
        /// without waiting for the game to resume.
        /// </summary>
        private IEnumerator AnimateTimer2()
        {
            WaitForSecondsRealtime wait1sec = new WaitForSecondsRealtime(1f);
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);
            timerBtnBonus2.fillAmount = 1f;
            for (int counter = 0; counter < 30; counter++)
            {
                timerBtnBonus2.fillAmount = timerBtnBonus2.fillAmount - 1f / 30f;

                yield return waituntilNonJeuEnPause;
                yield return wait1sec;
            }
            StopBonus(BonusEnum.Bonus_002);
        }

        /// <summary>
        /// Cog-wheel countdown of thirty real seconds. It ends through StopBonus, which leaves the
        /// wheel in place if the frog is berserk.
        /// </summary>
        private IEnumerator AnimateTimer3()
        {
            WaitForSecondsRealtime wait1sec = new WaitForSecondsRealtime(1f);
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);
            timerBtnBonus3.fillAmount = 1f;
            for (int counter = 0; counter < 30; counter++)
            {
                timerBtnBonus3.fillAmount = timerBtnBonus3.fillAmount - 1f / 30f;

                yield return waituntilNonJeuEnPause;
                yield return wait1sec;
            }
            StopBonus(BonusEnum.Bonus_003);
        }

        /// <summary>
        /// Mini-frog countdown of thirty real seconds, ending with StopBonus.
        /// </summary>
        private IEnumerator AnimateTimer4()
        {
            WaitForSecondsRealtime wait1sec = new WaitForSecondsRealtime(1f);
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);
            timerBtnBonus4.fillAmount = 1f;
            for (int counter = 0; counter < 30; counter++)
            {
                timerBtnBonus4.fillAmount = timerBtnBonus4.fillAmount - 1f / 30f;

                yield return waituntilNonJeuEnPause;
                yield return wait1sec;
            }
            StopBonus(BonusEnum.Bonus_004);
        }

        /// <summary>
        /// Ends one bonus and undoes its effects; any other value does nothing. It resets the
        /// visuals even when the bonus was not running, which ResetLevelValues relies on after it
        /// has cleared the flags.
        /// </summary>
        internal void StopBonus(BonusEnum bonus)
        {
            switch (bonus)
            {
                default:
                    {
                        break;
                    }
                case BonusEnum.Bonus_001:
                    {
                        // Sets the time scale to 1 whatever it was, and records it in
                        // currentTimeScale.
                        bonus1Active = false;
                        Time.timeScale = 1;
                        currentTimeScale = Time.timeScale;
                        iconBtnBonus1.transform.localScale = new Vector3(1f, 1f, 1f);
                        break;
                    }
                case BonusEnum.Bonus_002:
                    {
                        // Stops the fade if it is still running, then makes the shield transparent
                        // and hides it.
                        StopCoroutine("AnimateBonus2GlassShieldPoping");
                        Color col = glassShieldSR.color;
                        Color targetColor = new Color(col.r, col.g, col.b, 0f);
                        glassShieldSR.color = targetColor;
                        glassShield.SetActive(false);
                        bonus2Activebouclierantibombe = false;
                        iconBtnBonus2.transform.localScale = new Vector3(1f, 1f, 1f);
                        break;
                    }
                case BonusEnum.Bonus_003:
                    {
                        // While the frog is berserk, the wheel object, its sound and its
                        // visibility flag are left as they are; only the bonus flag and the icon
                        // reset. Otherwise the hiding animation starts on RobotFrog, the sound
                        // stops and the wheel is turned off.
                        bonus3Activerouedentee = false;
                        iconBtnBonus3.transform.localScale = new Vector3(1f, 1f, 1f);
                        if (!Singleton<RobotFrog>.Instance.isBerserk)
                        {
                            Singleton<RobotFrog>.Instance.StartCoroutine("AnimateBonus6RoueDenteeHiding");
                            Singleton<MunitionsManager>.Instance.PlayStopRoueDenteeSound(false);
                            Singleton<RobotFrog>.Instance.isRoueDenteeVisible = false;
                            Singleton<RobotFrog>.Instance.roueDentee.SetActive(false);
                        }
                        break;
                    }
                case BonusEnum.Bonus_004:
                    {
                        // Stops the fade, takes both mini frogs out of turret mode, makes all six
                        // renderers transparent and hides the frogs.
                        StopCoroutine("AnimateBonus4MiniFrogsPoping");
                        Color col = Color.green;
                        Color targetColor = new Color(col.r, col.g, col.b, 0f);
                        miniFrog1.isTourelle = false;
                        miniFrog2.isTourelle = false;
                        miniFrog1SR.color = targetColor;
                        miniFrog2SR.color = targetColor;
                        miniFrogBouche1SR.color = targetColor;
                        miniFrogBouche2SR.color = targetColor;
                        miniFrogBoucheDessus1SR.color = targetColor;
                        miniFrogBoucheDessus2SR.color = targetColor;
                        miniFrog1.gameObject.SetActive(false);
                        miniFrog2.gameObject.SetActive(false);
                        bonus4ActiveMiniFrogs = false;
                        iconBtnBonus4.transform.localScale = new Vector3(1f, 1f, 1f);
                        break;
                    }
            }
        }

        /// <summary>
        /// Ends the wheel bonus at once, without the hiding animation, and stops both RobotFrog
        /// wheel coroutines by name. Unlike StopBonus, it acts even while the frog is berserk.
        /// </summary>
        internal void StopBonus3Immediate()
        {
            Singleton<RobotFrog>.Instance.StopCoroutine("AnimateBonus6RoueDenteePoping");
            Singleton<RobotFrog>.Instance.StopCoroutine("AnimateBonus6RoueDenteeHiding");
            bonus3Activerouedentee = false;
            iconBtnBonus3.transform.localScale = new Vector3(1f, 1f, 1f);
            Singleton<MunitionsManager>.Instance.PlayStopRoueDenteeSound(false);
            Singleton<RobotFrog>.Instance.isRoueDenteeVisible = false;
            Singleton<RobotFrog>.Instance.roueDentee.SetActive(false);
        }

        /// <summary>
        /// Gives the button one color for its normal, highlighted and selected states, leaving the
        /// pressed and disabled colors unchanged. ColorBlock is a struct, so it is copied, edited
        /// and assigned back.
        /// </summary>
        private void ChangeButtonColor(Button button, Color color)
        {
            ColorBlock cb = button.colors;
            cb.normalColor = color;
            cb.highlightedColor = color;
            cb.selectedColor = color;
            button.colors = cb;
        }
        #endregion Buttons CONTROLE JEU
        #endregion Methods
        #region MAIN UPDATE
        // Update is called once per frame
        private void Update()
        {
            // Runs every frame under the shared lock. Menu focus and input handling come first;
            // then, only during play, the end-of-level handling and the frame-rate check.
            lock (syncLock)
            {
                #region CONTRôLEURS
                // While the Rewired control mapper window is open it owns input, so nothing else
                // runs.
                if (controlmapper.isOpen)
                {
                    return;
                }

                // When nothing is selected, focus is restored according to the open panel: the
                // remapper button in options. In training it is the remapper button on the gamepad
                // layout, or the layout switch on the keyboard and mouse layout.
                if (!controlmapper.isOpen && !uiInfoPanel.activeSelf
                    && uiOptionsPanel.activeSelf && !uiWipeDataPanel.activeSelf && !uiConfirmWipeDataPanel.activeSelf
                    && EventSystem.current.currentSelectedGameObject == null)
                {
                    uiBtnRewiredRemapper.Select();
                    EventSystem.current.SetSelectedGameObject(uiBtnRewiredRemapper.gameObject);
                }
                else if (!controlmapper.isOpen && !uiInfoPanel.activeSelf && !uiOptionsPanel.activeSelf
                    && uiGamePadPanel.activeSelf && uiGamePadPanelGamepadSubPanel.activeSelf
                    && EventSystem.current.currentSelectedGameObject == null && trainingMode)
                {
                    uiBtnRewiredRemapperFromTraining.Select();
                    EventSystem.current.SetSelectedGameObject(uiBtnRewiredRemapperFromTraining.gameObject);
                }
                else if (!controlmapper.isOpen && !uiInfoPanel.activeSelf && !uiOptionsPanel.activeSelf
                    && uiGamePadPanel.activeSelf && uiGamePadPanelKeyboardMouseSubPanel.activeSelf
                    && EventSystem.current.currentSelectedGameObject == null && trainingMode)
                {
                    uiBtnToGamepadLayout.Select();
                    EventSystem.current.SetSelectedGameObject(uiBtnToGamepadLayout.gameObject);
                }

                // On the keyboard and mouse layout the gamepad remapper button is not a valid
                // focus, so focus moves to the layout switch.
                if (trainingMode && uiGamePadPanel.activeSelf && uiGamePadPanelKeyboardMouseSubPanel.activeSelf &&
                    EventSystem.current.currentSelectedGameObject == uiBtnRewiredRemapperFromTraining.gameObject)
                {
                    uiBtnToGamepadLayout.Select();
                    EventSystem.current.SetSelectedGameObject(uiBtnToGamepadLayout.gameObject);
                }

                // Escape closes one thing per press, in this order: info, game modes, tutorial
                // choice, shopping cart (only when its item list is closed), arsenal, wipe-data
                // confirmation, wipe-data panel, options. With none of these open, it resumes when
                // paused, or pauses when the menu is closed.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (uiInfoPanel.gameObject.activeSelf)
                    {
                        uiInfoPanel.gameObject.SetActive(false);
                        if (EventSystem.current.currentSelectedGameObject != uiBtnInfo.gameObject)
                        {
                            uiBtnInfo.Select();
                            EventSystem.current.SetSelectedGameObject(uiBtnInfo.gameObject);
                        }
                    }
                    else if (uiGameModesPanel.gameObject.activeSelf)
                    {
                        uiGameModesPanel.gameObject.SetActive(false);
                    }
                    else if (uiTutorialSelectionPanel.gameObject.activeSelf)
                    {
                        uiTutorialSelectionPanel.gameObject.SetActive(false);
                    }
                    else if (uiShoppingCartPanel.gameObject.activeSelf && !uiStuffListPanel.gameObject.activeSelf)
                    {
                        uiShoppingCartPanel.gameObject.SetActive(false);
                    }
                    else if (uiArsenalPanel.gameObject.activeSelf)
                    {
                        // Focus returns to whichever arsenal button opened the panel: the menu one
                        // while the menu is open, the end-of-level one otherwise.
                        uiArsenalPanel.gameObject.SetActive(false);

                        if (Singleton<UIManager>.Instance.isMenuOpen)
                        {
                            if (EventSystem.current.currentSelectedGameObject != uiBtnArsenalPanel.gameObject)
                            {
                                uiBtnArsenalPanel.Select();
                                EventSystem.current.SetSelectedGameObject(uiBtnArsenalPanel.gameObject);
                            }
                        }
                        else
                        {
                            if (EventSystem.current.currentSelectedGameObject != uiBtnEndLevelArsenalPanel.gameObject)
                            {
                                uiBtnEndLevelArsenalPanel.Select();
                                EventSystem.current.SetSelectedGameObject(uiBtnEndLevelArsenalPanel.gameObject);
                            }
                        }
                    }
                    else if (uiConfirmWipeDataPanel.activeSelf)
                    {
                        Singleton<SavedGameManager>.Instance.uiBtnCancelConfirmWipeData_onClick();
                    }
                    else if (uiWipeDataPanel.activeSelf)
                    {
                        Singleton<SavedGameManager>.Instance.uiBtnCloseWipeDataPanel_onClick();
                    }
                    else if (uiOptionsPanel.gameObject.activeSelf)
                    {
                        uiOptionsPanel.gameObject.SetActive(false);
                        if (EventSystem.current.currentSelectedGameObject != uiBtnOptions.gameObject)
                        {
                            uiBtnOptions.Select();
                            EventSystem.current.SetSelectedGameObject(uiBtnOptions.gameObject);
                        }
                    }
                    else if (jeuEnPause)
                    {
                        uiBtnReprendre_onClick();
                    }
                    else if (!Singleton<UIManager>.Instance.isMenuOpen)
                    {
                        uiBtnPause_onClick();
                    }
                }

                // The Rewired UICancel action closes panels in the same order as Escape, but never
                // pauses or resumes.
                if (player.GetButtonDown("UICancel"))
                {
                    if (uiInfoPanel.gameObject.activeSelf)
                    {
                        uiInfoPanel.gameObject.SetActive(false);
                        if (EventSystem.current.currentSelectedGameObject != uiBtnInfo.gameObject)
                        {
                            uiBtnInfo.Select();
                            EventSystem.current.SetSelectedGameObject(uiBtnInfo.gameObject);
                        }
                    }
                    else if (uiGameModesPanel.gameObject.activeSelf)
                    {
                        uiGameModesPanel.gameObject.SetActive(false);
                    }
                    else if (uiTutorialSelectionPanel.gameObject.activeSelf)
                    {
                        uiTutorialSelectionPanel.gameObject.SetActive(false);
                    }
                    else if (uiShoppingCartPanel.gameObject.activeSelf && !uiStuffListPanel.gameObject.activeSelf)
                    {
                        uiShoppingCartPanel.gameObject.SetActive(false);
                    }
                    else if (uiArsenalPanel.gameObject.activeSelf)
                    {
                        uiArsenalPanel.gameObject.SetActive(false);

                        if (Singleton<UIManager>.Instance.isMenuOpen)
                        {
                            if (EventSystem.current.currentSelectedGameObject != uiBtnArsenalPanel.gameObject)
                            {
                                uiBtnArsenalPanel.Select();
                                EventSystem.current.SetSelectedGameObject(uiBtnArsenalPanel.gameObject);
                            }
                        }
                        else
                        {
                            if (EventSystem.current.currentSelectedGameObject != uiBtnEndLevelArsenalPanel.gameObject)
                            {
                                uiBtnEndLevelArsenalPanel.Select();
                                EventSystem.current.SetSelectedGameObject(uiBtnEndLevelArsenalPanel.gameObject);
                            }
                        }
                    }
                    else if (uiConfirmWipeDataPanel.activeSelf)
                    {
                        Singleton<SavedGameManager>.Instance.uiBtnCancelConfirmWipeData_onClick();
                    }
                    else if (uiWipeDataPanel.activeSelf)
                    {
                        Singleton<SavedGameManager>.Instance.uiBtnCloseWipeDataPanel_onClick();
                    }
                    else if (uiOptionsPanel.gameObject.activeSelf)
                    {
                        uiOptionsPanel.gameObject.SetActive(false);
                        if (EventSystem.current.currentSelectedGameObject != uiBtnOptions.gameObject)
                        {
                            uiBtnOptions.Select();
                            EventSystem.current.SetSelectedGameObject(uiBtnOptions.gameObject);
                        }
                    }
                }

                // The Pause action pauses only during play: not already paused, menu closed, and
                // neither level selection nor the arsenal open.
                if (player.GetButtonDown("Pause") && !jeuEnPause && !Singleton<UIManager>.Instance.isMenuOpen
                    && !uiSelectLevelPanel.activeSelf && !uiArsenalPanel.activeSelf)
                {
                    uiBtnPause_onClick();
                }

                // Bonus actions go through the button handlers, so the same guards apply to
                // controller input.
                if (player.GetButtonDown("Bonus1"))
                {
                    uiBtnBonus1_onClick();
                }
                if (player.GetButtonDown("Bonus2"))
                {
                    uiBtnBonus2_onClick();
                }
                if (player.GetButtonDown("Bonus3"))
                {
                    uiBtnBonus3_onClick();
                }
                if (player.GetButtonDown("Bonus4"))
                {
                    uiBtnBonus4_onClick();
                }
                // In training, a chord of UICancel with UISubmit or the left mouse button toggles
                // the control-map panel. The three tests accept either press order: both going
                // down this frame, cancel held while the other goes down, or cancel going down
                // while the other is held. Being an if and else, one frame can only hide the panel
                // or show it.
                if (trainingMode && uiGamePadPanel.activeSelf && ((player.GetButtonDown("UICancel") && (player.GetButtonDown("UISubmit") || Input.GetMouseButtonDown(0)))
                    || (player.GetButton("UICancel") && (player.GetButtonDown("UISubmit") || Input.GetMouseButtonDown(0)))
                    || (player.GetButtonDown("UICancel") && (player.GetButton("UISubmit") || Input.GetMouseButton(0)))))
                {
                    uiGamePadPanel.gameObject.SetActive(false);
                }
                else if (trainingMode && !uiGamePadPanel.activeSelf
                    && ((player.GetButtonDown("UICancel") && (player.GetButtonDown("UISubmit") || Input.GetMouseButtonDown(0)))
                    || (player.GetButton("UICancel") && (player.GetButtonDown("UISubmit") || Input.GetMouseButtonDown(0)))
                    || (player.GetButtonDown("UICancel") && (player.GetButton("UISubmit") || Input.GetMouseButton(0)))))
                {
                    // Showing the panel moves focus to its remapper button, clearing the selection
                    // first so the new one takes.
                    uiGamePadPanel.gameObject.SetActive(true);
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(uiBtnRewiredRemapperFromTraining.gameObject);
                    uiBtnRewiredRemapperFromTraining.Select();
                }
                #endregion CONTRôLEURS

                #region COMPORTEMENT DU JEU

                // The game section runs only in live normal or training play.
                if (uiMenuPanel.activeSelf || jeuEnPause || !isInitialized || tutorialMode)
                {
                    return;
                }

                // While the wheel bonus runs, a new low vibration starts whenever the player's
                // motor 0 reads zero, so the vibration keeps going.
                if (bonus3Activerouedentee && player.GetVibration(0) == 0f)
                {
                    Singleton<RobotFrog>.Instance.VibrateLow(1f);
                }

                // The end message is posted once, because the check on the message panel skips it
                // on later frames. The lose alarm also plays only once, guarded by hasDringPlayed.
                if (niveauTermine)
                {
                    if (gagne)
                    {
                        if (!uiMessagePanel.gameObject.activeSelf)
                        {
                            Singleton<UIManager>.Instance.SetCorrectBtnNextOrReloadIcon(true);
                            string winMessage = Singleton<LocalizationManager>.Instance.GetLocalizedValue("MSG_WIN");
                            Singleton<UIManager>.Instance.AfficherMessageGlissantEtBoutonRetarde(Color.green, winMessage, Singleton<LocalizationManager>.Instance.GetLocalizedValue("BTN_NEXT"), true, 1f);
                        }
                    }
                    else
                    {
                        if (!uiMessagePanel.gameObject.activeSelf)
                        {
                            Singleton<UIManager>.Instance.SetCorrectBtnNextOrReloadIcon(false);
                            Singleton<UIManager>.Instance.AfficherMessageGlissantEtBoutonRetarde(Color.red, Singleton<LocalizationManager>.Instance.GetLocalizedValue("MSG_LOSE"), Singleton<LocalizationManager>.Instance.GetLocalizedValue("BTN_RETRY"), true, 1f);
                        }

                        if (dringaudioSource != null)
                        {
                            if (!dringaudioSource.isPlaying && !hasDringPlayed)
                            {
                                dringaudioSource.Play();
                                hasDringPlayed = true;
                            }
                        }
                    }
                    // Next and retry requests run here with the current modes. Each flag is
                    // cleared and the message hidden right afterwards.
                    if (mustReload)
                    {
                        ReloadLevel(tutorialMode, trainingMode);
                        mustReload = false;
                        Singleton<UIManager>.Instance.CacherMessageEtBouton();
                    }
                    if (mustNextLevel)
                    {
                        NextLevel(tutorialMode, trainingMode);
                        mustNextLevel = false;
                        Singleton<UIManager>.Instance.CacherMessageEtBouton();
                    }
                }

                #region SERIOUS FRAMERATE CONTROL
                /* SET TARGET FRAMERATE AT APP START TO MATCH THE CURRENT MONITOR OR SCREEN REFRESH RATE, 
                 * JUST TO BE SURE TARGET FRAMERATE IS SEEN BY GOOGLE PLAY REJECT POLICY BOTS */
                if (currentTargetFrameRate > 2)
                {
                    // When the refresh rate no longer equals the chosen target, the target is
                    // cleared and the search runs again.
                    if (Screen.currentResolution.refreshRate != currentTargetFrameRate)
                    {
                        Application.targetFrameRate = -1;
                        currentTargetFrameRate = -1;
                        SetTargetFrameRate();
                    }
                }
                #endregion SERIOUS FRAMERATE CONTROL
                #endregion COMPORTEMENT DU JEU
            }
        }
        #endregion MAIN UPDATE
        #region CONTROLE COMPORTEMENT
        /// <summary>
        /// Refreshes the four bonus count labels and re-enables the buttons. Tutorial leaves them
        /// untouched, and training shows 99 on each. With dingSound, each label counts up from its
        /// shown number to the stock at one ding per 0.1 real second. A shown 03 with a stock of 5
        /// plays two dings, 04 then 05. A label that is not a number, or a stock lower than shown,
        /// gives no dings.
        /// </summary>
        private IEnumerator MajBonusesButtons(bool dingSound)
        {
            if (tutorialMode)
            {
                yield break;
            }

            if (trainingMode)
            {
                uiTextBtnBonus1.text = NB99;
                uiTextBtnBonus2.text = NB99;
                uiTextBtnBonus3.text = NB99;
                uiTextBtnBonus4.text = NB99;
            }
            else
            {
                if (dingSound)
                {
                    WaitForSecondsRealtime wait = new WaitForSecondsRealtime(.1f);

                    int currentDisplayedNbBonus1 = 0;
                    if (int.TryParse(uiTextBtnBonus1.text, out currentDisplayedNbBonus1))
                    {
                        int nbAdded = nbBonus1 - currentDisplayedNbBonus1;

                        while (nbAdded > 0)
                        {
                            bonusDingAudioSource.Play();
                            uiTextBtnBonus1.text = (++currentDisplayedNbBonus1).ToString("00");
                            yield return wait;
                            bonusDingAudioSource.Stop();
                            --nbAdded;
                        }
                    }

                    int currentDisplayedNbBonus2 = 0;
                    if (int.TryParse(uiTextBtnBonus2.text, out currentDisplayedNbBonus2))
                    {
                        int nbAdded = nbBonus2 - currentDisplayedNbBonus2;

                        while (nbAdded > 0)
                        {
                            bonusDingAudioSource.Play();
                            uiTextBtnBonus2.text = (++currentDisplayedNbBonus2).ToString("00");
                            yield return wait;
                            bonusDingAudioSource.Stop();
                            --nbAdded;
                        }

                    }

                    int currentDisplayedNbBonus3 = 0;
                    if (int.TryParse(uiTextBtnBonus3.text, out currentDisplayedNbBonus3))
                    {
                        int nbAdded = nbBonus3 - currentDisplayedNbBonus3;

                        while (nbAdded > 0)
                        {
                            bonusDingAudioSource.Play();
                            uiTextBtnBonus3.text = (++currentDisplayedNbBonus3).ToString("00");
                            yield return wait;
                            bonusDingAudioSource.Stop();
                            --nbAdded;
                        }

                    }

                    int currentDisplayedNbBonus4 = 0;
                    if (int.TryParse(uiTextBtnBonus4.text, out currentDisplayedNbBonus4))
                    {
                        int nbAdded = nbBonus4 - currentDisplayedNbBonus4;

                        while (nbAdded > 0)
                        {
                            bonusDingAudioSource.Play();
                            uiTextBtnBonus4.text = (++currentDisplayedNbBonus4).ToString("00");
                            yield return wait;
                            bonusDingAudioSource.Stop();
                            --nbAdded;
                        }

                    }
                }
                // The final assignment writes the true stock as two digits whether or not dings
                // ran, so overlapping runs end on the same text.
                uiTextBtnBonus1.text = nbBonus1.ToString("00");
                uiTextBtnBonus2.text = nbBonus2.ToString("00");
                uiTextBtnBonus3.text = nbBonus3.ToString("00");
                uiTextBtnBonus4.text = nbBonus4.ToString("00");
            }

            // All four buttons become usable again here, in normal and training play.
            SetBtnBonusInteractables(true, true, true, true);

            yield return null;
        }

        internal void SetBtnBonusInteractables(bool btnbonus1, bool btnbonus2, bool btnbonus3, bool btnbonus4)
        {
            uiBtnBonus1.interactable = btnbonus1;
            uiBtnBonus2.interactable = btnbonus2;
            uiBtnBonus3.interactable = btnbonus3;
            uiBtnBonus4.interactable = btnbonus4;
        }

        /// <summary>
        /// Only records the request; Update runs it on a later frame. Outside an ended level, the
        /// click does nothing.
        /// </summary>
        private void uiBtnNextOrReload_onClick()
        {
            lock (syncLock)
            {
                if (niveauTermine)
                {
                    if (gagne)
                    {
                        mustNextLevel = true;
                    }
                    else
                    {
                        mustReload = true;
                    }
                }
            }
        }

        /// <summary>
        /// Moves to the next level, or in training to another round of the level 9 scene. Opponents
        /// are released without forceAll, so toxic ones from the finished level stay in
        /// keptOpponents until the next release. LiberateOpponents still sees the finished level's
        /// kind and mode here.
        /// </summary>
        private void NextLevel(bool tutorialMode = false, bool trainingMode = false)
        {
            isLevelReady = false;
            LiberateOpponents();
            LiberateBonuses();
            // In training the coroutines keep running, so a running training loop is not stopped.
            if (!trainingMode)
            {
                StopAllCoroutines(); //arrêter l'animation de luttes entre niveaux
            }

            this.tutorialMode = tutorialMode;
            this.trainingMode = trainingMode;

            if (trainingMode)
            {
                // Training always replays level 9.
                level = 9;
            }
            else
            {
                ++level;
            }

            if (!tutorialMode)
            {
                if (Opponents == null)
                {
                    Opponents = Singleton<SceneManager>.Instance.InitializeScene(level, tutorialMode, trainingMode);
                }
                else
                {
                    Opponents.Clear();
                    Opponents.AddRange(Singleton<SceneManager>.Instance.InitializeScene(level, tutorialMode, trainingMode));
                }
            }

            bool isBossLevel = level > 0 && level.ToString().EndsWith("0") && !trainingMode && !tutorialMode;
            isDegagezLesMouchesStage = level.ToString().EndsWith("4") && !trainingMode && !tutorialMode;
            isBombLevel = level.ToString().EndsWith("7") && !trainingMode && !tutorialMode;
            isMoulonLevel = level.ToString().EndsWith("3") && !trainingMode && !tutorialMode;
            int progressionTotal = Opponents.Count;
            if (isBossLevel)
            {
                progressionTotal = 0;
                for (int i = 0; i < Opponents.Count; i++)
                {
                    progressionTotal += (int)Opponents[i].ResistanceActuelle;
                }
            }
            else if (isBombLevel)
            {
                progressionTotal = 12;
            }

            Singleton<UIManager>.Instance.ResetUiProgressionSlider(progressionTotal);

            if (!tutorialMode && !trainingMode)
            {
                // Progress is saved only in normal play, after level has been incremented and the
                // new scene built.
                Singleton<SavedGameManager>.Instance.StartCoroutine("SaveAvancement");
            }

            ResetLevelValues();
            Singleton<RobotFrog>.Instance.ReinitFrog();
            if (!tutorialMode && !trainingMode)
            {
                StartCoroutine("DeroulerLeNiveau");
            }

            isLevelReady = true;
        }

        /// <summary>
        /// Rebuilds the current level. InitializeScene gets a fourth argument of true here, unlike
        /// in the other builds.
        /// </summary>
        private void ReloadLevel(bool tutorialMode = false, bool trainingMode = false)
        {
            isLevelReady = false;
            LiberateOpponents();
            LiberateBonuses();

            if (!tutorialMode)
            {
                if (Opponents == null)
                {
                    Opponents = Singleton<SceneManager>.Instance.InitializeScene(level, tutorialMode, trainingMode, true);
                }
                else
                {
                    Opponents.Clear();
                    Opponents.AddRange(Singleton<SceneManager>.Instance.InitializeScene(level, tutorialMode, trainingMode, true));
                }
            }

            bool isBossLevel = level > 0 && level.ToString().EndsWith("0") && !trainingMode && !tutorialMode;
            isDegagezLesMouchesStage = level.ToString().EndsWith("4") && !trainingMode && !tutorialMode;
            isBombLevel = level.ToString().EndsWith("7") && !trainingMode && !tutorialMode;
            isMoulonLevel = level.ToString().EndsWith("3") && !trainingMode && !tutorialMode;
            int progressionTotal = Opponents.Count;
            if (isBossLevel)
            {
                progressionTotal = 0;
                for (int i = 0; i < Opponents.Count; i++)
                {
                    progressionTotal += (int)Opponents[i].ResistanceActuelle;
                }
            }
            else if (isBombLevel)
            {
                progressionTotal = 12;
            }

            Singleton<UIManager>.Instance.ResetUiProgressionSlider(progressionTotal);

            ResetLevelValues();

            // Every coroutine is stopped after the reset, in training too, before the level
            // coroutine restarts by name.
            StopAllCoroutines(); //arrêter l'animation de luttes entre niveaux
            if (trainingMode)
            {
                StartCoroutine("DeroulerLeNiveauTraining");
            }
            else if (!tutorialMode)
            {
                StartCoroutine("DeroulerLeNiveau");
            }
            Singleton<RobotFrog>.Instance.ReinitFrog();
            isLevelReady = true;

            Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_THOU_SHALL_NOT_PASS");
        }

        /// <summary>
        /// Puts every per-level value, the score display, the bonuses, the weapon and the frog back
        /// to their start state. Callers rebuild Opponents first, because this method reads
        /// Opponents.Count and level; Opponents must not be null.
        /// </summary>
        internal void ResetLevelValues()
        {
            jeuEnPause = false;
            hasBeenBombed = false;
            warningDeBombe.SetActive(false);
            // Only the bomb held in the newBombe slot is destroyed here.
            if (newBombe != null)
            {
                Destroy(newBombe);
            }
            if (!Singleton<RobotFrog>.Instance.malade)
            {
                Time.timeScale = 1f;
            }
            // currentTimeScale, which Reprendre restores, becomes 1 in every case.
            currentTimeScale = 1f;
            // In training or tutorial, kills and score carry over between rounds unless level is 1
            // or lower. Normal play always clears them.
            if ((!trainingMode && !tutorialMode) || level <= 1)
            {
                killedOpponents = 0;
            }
            nbMouches = Opponents.Count;
            // gagne is kept in training and tutorial.
            if (!trainingMode && !tutorialMode)
            {
                gagne = false;
            }
            frappeActuelle = frappe;
            niveauTermine = false;
            bossLevel = level > 0 && level.ToString().EndsWith("0") && !trainingMode && !tutorialMode;
            resistanceTotale = 0;
            resistanceMouchesBattues = 0;
            if ((!trainingMode && !tutorialMode) || level <= 1)
            {
                score = 0;
            }

            // Stops any twinkling that AnimateMaxScore started.
            TwinklingStar twinkl = uiScoreEtoile1.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.Inanimate();
            }
            twinkl = uiScoreEtoile2.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.Inanimate();
            }
            twinkl = uiScoreEtoile3.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.Inanimate();
            }
            twinkl = uiScoreEtoile4.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.Inanimate();
            }
            twinkl = uiScoreEtoile5.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.Inanimate();
            }
            twinkl = uiScoreEtoile6.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.Inanimate();
            }
            twinkl = uiScoreEtoile7.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.Inanimate();
            }

            // Hides and empties the whole score display and the message panel.
            uiScoreSlider.value = 0;
            uiScoreSlider.gameObject.SetActive(false);
            uiTextHardcoreScoreBehindSlider.gameObject.SetActive(false);
            uiTextHardcoreScoreBehindSlider.text = string.Empty;
            uiTextHardcoreScoreBehindSlider_surligne.gameObject.SetActive(false);
            uiTextHardcoreScoreBehindSlider_surligne.text = string.Empty;
            uiScoreStarsPanel.gameObject.SetActive(false);
            uiAdditionalStarsPanel.SetActive(false);
            uiMessagePanel.gameObject.SetActive(false);
            uiScoreEtoile1.gameObject.SetActive(false);
            uiScoreEtoile2.gameObject.SetActive(false);
            uiScoreEtoile3.gameObject.SetActive(false);
            uiScoreEtoile4.gameObject.SetActive(false);
            uiScoreEtoile5.gameObject.SetActive(false);
            uiScoreEtoile6.gameObject.SetActive(false);
            uiScoreEtoile7.gameObject.SetActive(false);
            uiAdditionalEtoile1.gameObject.SetActive(false);
            uiAdditionalEtoile2.gameObject.SetActive(false);
            uiAdditionalEtoile3.gameObject.SetActive(false);
            uiAdditionalEtoile4.gameObject.SetActive(false);
            uiAdditionalEtoile5.gameObject.SetActive(false);
            uiAdditionalEtoile6.gameObject.SetActive(false);
            uiAdditionalEtoile7.gameObject.SetActive(false);
            uiAdditionalEtoile8.gameObject.SetActive(false);
            // The flags drop first; then StopBonus tears down each bonus's visuals, the time scale
            // and the wheel.
            bonus1Active = false;
            bonus2Activebouclierantibombe = false;
            bonus3Activerouedentee = false;
            bonus4ActiveMiniFrogs = false;
            Singleton<RobotFrog>.Instance.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            // Silences a lose alarm that is still playing, and lets the next loss play it again.
            if (dringaudioSource != null)
            {
                if (dringaudioSource.isPlaying)
                {
                    dringaudioSource.Stop();
                }
            }
            hasDringPlayed = false;
            StopBonus(BonusEnum.Bonus_001);
            StopBonus(BonusEnum.Bonus_002);
            StopBonus(BonusEnum.Bonus_003);
            StopBonus(BonusEnum.Bonus_004);
            Singleton<MunitionsManager>.Instance.uiBtnArme001_onClick();
            Singleton<MunitionsManager>.Instance.SetCurrentWeapon(ArmeEnum.Arme_001);

            // Berserk ends, and the frog returns to normal size and color.
            Singleton<RobotFrog>.Instance.isBerserk = false;
            Singleton<RobotFrog>.Instance.gameObject.transform.localScale = Vector3.one;
            Singleton<RobotFrog>.Instance.SetFrogTrueColor();

            Singleton<MunitionsManager>.Instance.StopFlammes();

            #region FURY
            // Outside training, the fury bar is rebuilt from four counters over 100, clamped to
            // 0..1, so 20 + 15 + 10 + 5 gives 0.5. Life also returns to full. In training,
            // DeroulerLeNiveauTraining fills both bars itself.
            if (!Singleton<Deroulement>.Instance.trainingMode)
            {
                Singleton<RobotFrog>.Instance.BarreDeFureur.fillAmount = Mathf.Clamp01((Singleton<RobotFrog>.Instance.fureurArme2Counter + Singleton<RobotFrog>.Instance.fureurArme3Counter + Singleton<RobotFrog>.Instance.fureurArme4Counter + Singleton<RobotFrog>.Instance.fureurbonusCounter) / 100f);
                Singleton<RobotFrog>.Instance.vieCounter = 1f;
                Singleton<RobotFrog>.Instance.BarreDeVie.fillAmount = Mathf.Clamp01(Singleton<RobotFrog>.Instance.vieCounter);
            }
            #endregion
            StartCoroutine("MajBonusesButtons", false);
        }

        /// <summary>
        /// Adds qte of one bonus, clamped to 0..99, so 98 plus 5 gives 99. It pulses the button and
        /// refreshes the labels with dings, so the count climbs visibly. An unknown bonus adds
        /// nothing but still refreshes.
        /// </summary>
        internal void AddBonus(BonusEnum typeBonus, int qte = 1)
        {
            switch (typeBonus)
            {
                case BonusEnum.Bonus_001:
                    StartCoroutine("AnimateBonusButton", uiBtnBonus1);

                    nbBonus1 = Mathf.Clamp(nbBonus1 + qte, 0, 99);
                    break;
                case BonusEnum.Bonus_002:
                    StartCoroutine("AnimateBonusButton", uiBtnBonus2);

                    nbBonus2 = Mathf.Clamp(nbBonus2 + qte, 0, 99);
                    break;
                case BonusEnum.Bonus_003:
                    StartCoroutine("AnimateBonusButton", uiBtnBonus3);

                    nbBonus3 = Mathf.Clamp(nbBonus3 + qte, 0, 99);
                    break;
                case BonusEnum.Bonus_004:
                    StartCoroutine("AnimateBonusButton", uiBtnBonus4);

                    nbBonus4 = Mathf.Clamp(nbBonus4 + qte, 0, 99);
                    break;
            }
            StartCoroutine("MajBonusesButtons", true);
        }

        /// <summary>
        /// Adds the truncated initial resistance of every non-toxic opponent, and of toxic bosses,
        /// to resistanceTotale. It adds to the running total, so it relies on ResetLevelValues
        /// having zeroed it and on a single call per level.
        /// </summary>
        private void PreparerScore()
        {
            if (Opponents != null && Opponents.Count > 0)
            {
                Opponents.ForEach(delegate (Mouche mouche)
                {
                    if (!mouche.toxic || mouche.isBoss)
                    {
                        resistanceTotale += (int)mouche.ResistanceInitiale;
                    }
                });
            }
        }

        /// <summary>
        /// Adds the truncated initial resistance of each eaten opponent, then sets score to that
        /// sum over resistanceTotale as a percentage: 60 of 80 gives 75. It also accumulates, so it
        /// expects one call per level. With no opponents, a bomb level scores 100 and any other
        /// level keeps its current score.
        /// </summary>
        private void CalculerScore()
        {
            if (Opponents != null && Opponents.Count > 0)
            {
                Opponents.ForEach(delegate (Mouche mouche)
                {
                    if (mouche.isEaten)
                    {
                        resistanceMouchesBattues += (int)mouche.ResistanceInitiale;
                    }
                });
                score = resistanceMouchesBattues * 100f / resistanceTotale;
            }
            else if (isBombLevel)
            {
                score = 100;
            }
        }

        /// <summary>
        /// Runs one normal level: intro, release of opponents, the bomb schedule on bomb levels, a
        /// wait until the level ends, then outcome, stars and the score display. It sets
        /// niveauTermine at the end but never clears it; ResetLevelValues does that.
        /// </summary>
        internal IEnumerator DeroulerLeNiveau()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);

            // Level 0 means no game yet, so level 1 is built and reset here.
            if (level == 0)
            {
                LiberateOpponents();
                LiberateBonuses();
                level = 1;
                if (Opponents == null)
                {
                    Opponents = Singleton<SceneManager>.Instance.InitializeScene(level);
                }
                else
                {
                    Opponents.Clear();
                    Opponents.AddRange(Singleton<SceneManager>.Instance.InitializeScene(level));
                }
                ResetLevelValues();
            }
            // The scoring total is taken now, from initial resistances, before anything can be
            // eaten.
            PreparerScore();

            uiTextNiveau.text = string.Format("{0} {1}", Singleton<LocalizationManager>.Instance.GetLocalizedValue("LBL_LEVEL"), level);
            uiTextNiveau_surligne.text = uiTextNiveau.text;

            // Waits until the transition has finished and the frog is not sick.
            yield return new WaitUntil(() => !Singleton<RobotFrog>.Instance.malade && isLevelReady);

            if (getreadyAudioSource != null)
            {
                getreadyAudioSource.Play();
            }

            // Yielding the UIManager coroutine waits for the get-ready slide to finish.
            yield return Singleton<UIManager>.Instance.StartCoroutine("AfficherGetReadyGlissant");

            if (isDegagezLesMouchesStage)
            {
                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_I_TAKE_YOU_ALL");
            }
            else if (isBombLevel)
            {
                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_GETTING_BOMBED");
            }
            else if (isMoulonLevel)
            {
                // Quiet level intro: the music fades out over 5 s and three speech lines follow
                // one after another. The music then fades back in over 20 s, without waiting.
                yield return Singleton<SceneManager>.Instance.StartCoroutine("FadeMusicToBlackOnTime", 5f);
                yield return Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_TOO_QUIET");
                yield return Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_DISLIKE_IT");
                yield return Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_BETTER_OFF_LESS_QUIET");
                Singleton<SceneManager>.Instance.StartCoroutine("FadeMusicFromBlackOnTime", 20f);
            }

            // Releases opponents in list order. Before each one, it waits out a pause and checks
            // for a bomb hit. The shield absorbs a hit and ends; without it, life drops to 0 and
            // releasing stops. Zero life from any cause also stops it.
            if (Opponents != null && Opponents.Count > 0)
            {
                for (short i = 0; i < Opponents.Count; i++)
                {
                    yield return waituntilNonJeuEnPause;
                    if (hasBeenBombed)
                    {
                        if (bonus2Activebouclierantibombe)
                        {
                            StopBonus(BonusEnum.Bonus_002);
                            hasBeenBombed = false;
                        }
                        else
                        {
                            Singleton<RobotFrog>.Instance.vieCounter = 0f;
                            Singleton<RobotFrog>.Instance.BarreDeVie.fillAmount = 0;
                            break;
                        }
                    }
                    if (Singleton<RobotFrog>.Instance.vieCounter <= 0)
                    {
                        break;
                    }

                    if (!isDegagezLesMouchesStage && !isMoulonLevel)
                    {
                        Opponents[i].gameObject.SetActive(true);
                        Opponents[i].isActivated = true;
                        // Delay between releases in scaled seconds: 1.2 minus a random 0 to 0.7,
                        // so 0.5 to 1.2 s. A draw of 3 gives 0.9 s. Slow motion stretches it.
                        float delay = 1.2f;
                        int randomDelay = _randomizer.Next(0, 8);
                        delay -= randomDelay / 10f;
                        yield return new WaitForSeconds(delay);
                        Singleton<UIManager>.Instance.ProgressOnRoad();
                        // In waves of 20 or more, a bomb warning comes two opponents before every
                        // fifteenth: i = 13, 28, 43 and so on. It needs at least 11 more opponents
                        // after it, for example Count >= 25 when i is 13.
                        if (i > 0 && Opponents.Count >= 20 && (i%15) == 13 && Opponents.Count >= (i + 10 + 2))
                        {
                            if (!warningDeBombe.activeSelf)
                            {
                                warningDeBombe.SetActive(true);
                                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_BOMB_APPROACHING");
                                detecteur.PlaySoundApproaching();
                            }
                        }
                        // The bomb drops at i = 15, 30, 45 and so on, when at least 9 opponents
                        // remain after it. Only one such bomb is on screen at a time, since
                        // newBombe must be gone first.
                        if (i > 0 && Opponents.Count >= 20 && (i % 15) == 0 && Opponents.Count >= (i + 10))
                        {
                            if (newBombe == null)
                            {
                                newBombe = Instantiate(bombe);
                                newBombe.SetActive(true);
                                warningDeBombe.SetActive(false);
                                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_BOMB_INCOMING");
                                detecteur.PlaySoundIncoming();
                            }
                        }
                    }
                    else if (isMoulonLevel)
                    {
                        Opponents[i].gameObject.SetActive(true);
                        Opponents[i].isActivated = true;
                        // Quiet level: the gap starts at 2 s and shrinks by 0.05 s per opponent. i
                        // = 0 waits 2 s, i = 20 waits 1 s, and from i = 39 on each wait is 0.05 s.
                        float spawnInterval = Mathf.Clamp(2f - (i * .05f), .05f, 2f);
                        yield return new WaitForSeconds(spawnInterval);
                        Singleton<UIManager>.Instance.ProgressOnRoad();
                    }
                    else
                    {
                        // Clear-them-all stage: every opponent is released with no delay and no
                        // progression step.
                        Opponents[i].gameObject.SetActive(true);
                        Opponents[i].isActivated = true;
                    }
                }
            }

            #region counter + progress on road + react to events such as being bombed...
            // Stage clock for the bomb schedule, plus the end conditions read by the wait below.
            float dureeStageCounter = 0f;
            bool areAllMoucheEatenOrLost = false;
            bool areAllBombsLaunched = false;
            // Only bomb levels run the loop inside; for clear-them-all stages and bosses, the
            // block just declares its flags.
            if (isDegagezLesMouchesStage || bossLevel || isBombLevel)
            {
                // One flag per scheduled event, so each event fires once, when the clock first
                // passes its time.
                bool bomblevelwarning1launched = false, bomblevelwarning2launched = false, bomblevelwarning3launched = false, bomblevelwarning4launched = false, bomblevelwarning5launched = false, bomblevelwarning6launched = false, bomblevelwarning7launched = false, bomblevelwarning8launched = false, bomblevelwarning9launched = false, bomblevelwarning10launched = false, bomblevelwarning11launched = false, bomblevelwarning12launched = false;
                bool bomblevelbomb1launched = false, bomblevelbomb2launched = false, bomblevelbomb3launched = false, bomblevelbomb4launched = false, bomblevelbomb5launched = false, bomblevelbomb6launched = false, bomblevelbomb7launched = false, bomblevelbomb8launched = false, bomblevelbomb9launched = false, bomblevelbomb10launched = false, bomblevelbomb11launched = false, bomblevelbomb12launched = false;
                bool shortIntervalleBomblevelbomb0101launched = false, shortIntervalleBomblevelbomb0102launched = false, shortIntervalleBomblevelbomb0201launched = false, shortIntervalleBomblevelbomb0202launched = false, shortIntervalleBomblevelbomb0203launched = false, shortIntervalleBomblevelbomb0204launched = false, shortIntervalleBomblevelbomb0301launched = false, shortIntervalleBomblevelbomb0302launched = false, shortIntervalleBomblevelbomb0303launched = false, shortIntervalleBomblevelbomb0304launched = false, shortIntervalleBomblevelbomb0305launched = false, shortIntervalleBomblevelbomb0306launched = false;

                /* TANT QUE LA DUREE DU stage AND BOMBS ARE STILL COMING */
                while (isBombLevel && dureeStageCounter < 30f && (!hasBeenBombed || bonus2Activebouclierantibombe) && !areAllMoucheEatenOrLost && Singleton<RobotFrog>.Instance.vieCounter > 0)
                {
                    if (hasBeenBombed && bonus2Activebouclierantibombe)
                    {
                        StopBonus(BonusEnum.Bonus_002);
                        hasBeenBombed = false;
                    }

                    yield return waituntilNonJeuEnPause;
                    yield return waitEndOfFrame;

                    if (isBombLevel)
                    {
                        if (bonus1Active)
                        {
                            // The clock uses unscaled time, multiplied by 0.5 during slow motion
                            // and frozen while the time scale is 0. At 60 fps a frame adds about
                            // 0.0167 s, or 0.0083 s in slow motion, so 30 s of clock takes 60 real
                            // seconds.
                            dureeStageCounter += Time.timeScale != 0f ? Time.unscaledDeltaTime * timeScaleDuBonus001 : 0f;
                        }
                        else
                        {
                            dureeStageCounter += Time.timeScale != 0f ? Time.unscaledDeltaTime : 0f;
                        }

                        // Warnings come every 2.5 s from 0 to 27.5 s, two seconds before the
                        // main bombs at 2, 4.5, 7 and so on.
                        if (dureeStageCounter > 0f && !bomblevelwarning1launched)
                        {
                            warningDeBombe.SetActive(true);
                            Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_GETTING_BOMBED");
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning1launched = true;
                        }
                        if (dureeStageCounter > 2.5f && !bomblevelwarning2launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning2launched = true;
                        }
                        if (dureeStageCounter > 5f && !bomblevelwarning3launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning3launched = true;
                        }
                        if (dureeStageCounter > 7.5f && !bomblevelwarning4launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning4launched = true;
                        }
                        if (dureeStageCounter > 10f && !bomblevelwarning5launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning5launched = true;
                        }
                        if (dureeStageCounter > 12.5f && !bomblevelwarning6launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning6launched = true;
                        }
                        if (dureeStageCounter > 15f && !bomblevelwarning7launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning7launched = true;
                        }
                        if (dureeStageCounter > 17.5f && !bomblevelwarning8launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning8launched = true;
                        }
                        if (dureeStageCounter > 20f && !bomblevelwarning9launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning9launched = true;
                        }
                        if (dureeStageCounter > 22.5f && !bomblevelwarning10launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning10launched = true;
                        }
                        if (dureeStageCounter > 25f && !bomblevelwarning11launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning11launched = true;
                        }
                        if (dureeStageCounter > 27.5f && !bomblevelwarning12launched)
                        {
                            warningDeBombe.SetActive(true);
                            detecteur.PlaySoundApproaching();
                            bomblevelwarning12launched = true;
                        }
                        // Main bombs fall at 2, 4.5, 7, 9.5, 12, 14.5, 17, 19.5, 22, 24.5, 27 and
                        // 29.5 s. Each hides the warning and advances progression once, twelve
                        // steps in all, matching the bar size set for bomb levels.
                        if (dureeStageCounter > 2f && !bomblevelbomb1launched)
                        {
                            newBombe = Instantiate(bombe);
                            newBombe.SetActive(true);
                            warningDeBombe.SetActive(false);
                            Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_BOMB_INCOMING");
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb1launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        if (dureeStageCounter > 4.5 && !bomblevelbomb2launched)
                        {
                            newBombe02 = Instantiate(bombe);
                            newBombe02.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb2launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        // Three bombs at fixed x positions: one third, one half and two thirds of
                        // the safe area's width. A 1080 wide area gives 360, 540 and 720.
                        if (dureeStageCounter > 7f && !bomblevelbomb3launched)
                        {
                            newBombe03 = Instantiate(bombe);
                            Bombe bomblevelbomb0301 = newBombe03.GetComponent<Bombe>();
                            bomblevelbomb0301.fixedXPosition = true;
                            bomblevelbomb0301.wantedScreenXPosition = (Screen.safeArea.xMax - Screen.safeArea.xMin) / 3f;
                            newBombe03.SetActive(true);
                            newBombe04 = Instantiate(bombe);
                            Bombe bomblevelbomb0302 = newBombe04.GetComponent<Bombe>();
                            bomblevelbomb0302.fixedXPosition = true;
                            bomblevelbomb0302.wantedScreenXPosition = (Screen.safeArea.xMax - Screen.safeArea.xMin) / 2f;
                            newBombe04.SetActive(true);
                            newBombe05 = Instantiate(bombe);
                            Bombe bomblevelbomb0303 = newBombe05.GetComponent<Bombe>();
                            bomblevelbomb0303.fixedXPosition = true;
                            bomblevelbomb0303.wantedScreenXPosition = 2f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 3f;
                            newBombe05.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb3launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        if (dureeStageCounter > 9.5 && !bomblevelbomb4launched)
                        {
                            newBombe06 = Instantiate(bombe);
                            newBombe06.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb4launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        if (dureeStageCounter > 12f && !bomblevelbomb5launched)
                        {
                            newBombe07 = Instantiate(bombe);
                            newBombe07.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb5launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        // Short-interval bombs come in bursts between main bombs, at 12.6 and 13.2
                        // s, from 20 to 21.5 s, and from 24.9 to 26.9 s. They do not advance
                        // progression.
                        if (dureeStageCounter > 12.6f && !shortIntervalleBomblevelbomb0101launched)
                        {
                            newBombe08 = Instantiate(bombe);
                            newBombe08.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0101launched = true;
                        }
                        if (dureeStageCounter > 13.2f && !shortIntervalleBomblevelbomb0102launched)
                        {
                            newBombe09 = Instantiate(bombe);
                            newBombe09.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0102launched = true;
                        }
                        if (dureeStageCounter > 14.5 && !bomblevelbomb6launched)
                        {
                            newBombe = Instantiate(bombe);
                            newBombe.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb6launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        if (dureeStageCounter > 17f && !bomblevelbomb7launched)
                        {
                            // Five bombs at 2/8 to 6/8 of the safe area's width.
                            newBombe01 = Instantiate(bombe);
                            Bombe bomblevelbomb0701 = newBombe01.GetComponent<Bombe>();
                            bomblevelbomb0701.fixedXPosition = true;
                            bomblevelbomb0701.wantedScreenXPosition = 2f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 8f;
                            newBombe01.SetActive(true);
                            newBombe02 = Instantiate(bombe);
                            Bombe bomblevelbomb0702 = newBombe02.GetComponent<Bombe>();
                            bomblevelbomb0702.fixedXPosition = true;
                            bomblevelbomb0702.wantedScreenXPosition = 3f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 8f;
                            newBombe02.SetActive(true);
                            newBombe03 = Instantiate(bombe);
                            Bombe bomblevelbomb0703 = newBombe03.GetComponent<Bombe>();
                            bomblevelbomb0703.fixedXPosition = true;
                            bomblevelbomb0703.wantedScreenXPosition = 4f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 8f;
                            newBombe03.SetActive(true);
                            newBombe04 = Instantiate(bombe);
                            Bombe bomblevelbomb0704 = newBombe04.GetComponent<Bombe>();
                            bomblevelbomb0704.fixedXPosition = true;
                            bomblevelbomb0704.wantedScreenXPosition = 5f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 8f;
                            newBombe04.SetActive(true);
                            newBombe05 = Instantiate(bombe);
                            Bombe bomblevelbomb0705 = newBombe05.GetComponent<Bombe>();
                            bomblevelbomb0705.fixedXPosition = true;
                            bomblevelbomb0705.wantedScreenXPosition = 6f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 8f;
                            newBombe05.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb7launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        if (dureeStageCounter > 19.5f && !bomblevelbomb8launched)
                        {
                            newBombe06 = Instantiate(bombe);
                            newBombe06.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb8launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        if (dureeStageCounter > 20f && !shortIntervalleBomblevelbomb0201launched)
                        {
                            newBombe07 = Instantiate(bombe);
                            newBombe07.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0201launched = true;
                        }
                        if (dureeStageCounter > 20.5f && !shortIntervalleBomblevelbomb0202launched)
                        {
                            newBombe08 = Instantiate(bombe);
                            newBombe08.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0202launched = true;
                        }
                        if (dureeStageCounter > 21f && !shortIntervalleBomblevelbomb0203launched)
                        {
                            newBombe09 = Instantiate(bombe);
                            newBombe09.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0203launched = true;
                        }
                        if (dureeStageCounter > 21.5f && !shortIntervalleBomblevelbomb0204launched)
                        {
                            newBombe = Instantiate(bombe);
                            newBombe.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0204launched = true;
                        }
                        if (dureeStageCounter > 22f && !bomblevelbomb9launched)
                        {
                            newBombe01 = Instantiate(bombe);
                            newBombe01.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb9launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        if (dureeStageCounter > 24.5 && !bomblevelbomb10launched)
                        {
                            newBombe02 = Instantiate(bombe);
                            newBombe02.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb10launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        if (dureeStageCounter > 24.9f && !shortIntervalleBomblevelbomb0301launched)
                        {
                            newBombe03 = Instantiate(bombe);
                            newBombe03.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0301launched = true;
                        }
                        if (dureeStageCounter > 25.3f && !shortIntervalleBomblevelbomb0302launched)
                        {
                            newBombe04 = Instantiate(bombe);
                            newBombe04.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0302launched = true;
                        }
                        if (dureeStageCounter > 25.7f && !shortIntervalleBomblevelbomb0303launched)
                        {
                            newBombe05 = Instantiate(bombe);
                            newBombe05.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0303launched = true;
                        }
                        if (dureeStageCounter > 26.1f && !shortIntervalleBomblevelbomb0304launched)
                        {
                            newBombe06 = Instantiate(bombe);
                            newBombe06.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0304launched = true;
                        }
                        if (dureeStageCounter > 26.5f && !shortIntervalleBomblevelbomb0305launched)
                        {
                            newBombe07 = Instantiate(bombe);
                            newBombe07.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0305launched = true;
                        }
                        if (dureeStageCounter > 26.9f && !shortIntervalleBomblevelbomb0306launched)
                        {
                            newBombe08 = Instantiate(bombe);
                            newBombe08.SetActive(true);
                            detecteur.PlaySoundIncoming();
                            shortIntervalleBomblevelbomb0306launched = true;
                        }
                        if (dureeStageCounter > 27f && !bomblevelbomb11launched)
                        {
                            // Seven bombs at 2/10 to 8/10 of the width; on a 1080 wide area, from
                            // 216 to 864 in steps of 108.
                            newBombe09 = Instantiate(bombe);
                            Bombe bomblevelbomb1101 = newBombe09.GetComponent<Bombe>();
                            bomblevelbomb1101.fixedXPosition = true;
                            bomblevelbomb1101.wantedScreenXPosition = 2f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 10f;
                            newBombe09.SetActive(true);
                            newBombe = Instantiate(bombe);
                            Bombe bomblevelbomb1102 = newBombe.GetComponent<Bombe>();
                            bomblevelbomb1102.fixedXPosition = true;
                            bomblevelbomb1102.wantedScreenXPosition = 3f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 10f;
                            newBombe.SetActive(true);
                            newBombe01 = Instantiate(bombe);
                            Bombe bomblevelbomb1103 = newBombe01.GetComponent<Bombe>();
                            bomblevelbomb1103.fixedXPosition = true;
                            bomblevelbomb1103.wantedScreenXPosition = 4f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 10f;
                            newBombe01.SetActive(true);
                            newBombe02 = Instantiate(bombe);
                            Bombe bomblevelbomb1104 = newBombe02.GetComponent<Bombe>();
                            bomblevelbomb1104.fixedXPosition = true;
                            bomblevelbomb1104.wantedScreenXPosition = 5f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 10f;
                            newBombe02.SetActive(true);
                            newBombe03 = Instantiate(bombe);
                            Bombe bomblevelbomb1105 = newBombe03.GetComponent<Bombe>();
                            bomblevelbomb1105.fixedXPosition = true;
                            bomblevelbomb1105.wantedScreenXPosition = 6f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 10f;
                            newBombe03.SetActive(true);
                            newBombe04 = Instantiate(bombe);
                            Bombe bomblevelbomb1106 = newBombe04.GetComponent<Bombe>();
                            bomblevelbomb1106.fixedXPosition = true;
                            bomblevelbomb1106.wantedScreenXPosition = 7f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 10f;
                            newBombe04.SetActive(true);
                            newBombe05 = Instantiate(bombe);
                            Bombe bomblevelbomb1107 = newBombe05.GetComponent<Bombe>();
                            bomblevelbomb1107.fixedXPosition = true;
                            bomblevelbomb1107.wantedScreenXPosition = 8f * (Screen.safeArea.xMax - Screen.safeArea.xMin) / 10f;
                            newBombe05.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb11launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                        }
                        // The last bomb. The coroutine waits until it is destroyed or no longer
                        // visible, then one real second, before marking the schedule complete. The
                        // clock is frozen meanwhile, so the loop keeps running until the clock
                        // passes 30 s. If the bomb has no Renderer on its root, the wait ends at
                        // once.
                        if (dureeStageCounter > 29.5 && !bomblevelbomb12launched)
                        {
                            newBombe = Instantiate(bombe);
                            Renderer newBombeRenderer = newBombe.gameObject.GetComponent<Renderer>();
                            newBombe.SetActive(true);
                            warningDeBombe.SetActive(false);
                            detecteur.PlaySoundIncoming();
                            bomblevelbomb12launched = true;
                            Singleton<UIManager>.Instance.ProgressOnRoad();
                            yield return new WaitUntil(() => newBombe == null || newBombeRenderer == null || !newBombeRenderer.isVisible);
                            yield return new WaitForSecondsRealtime(1f);
                            areAllBombsLaunched = true;
                        }
                    }
                    else
                    {
                        /* WHILE ALL MOUCHES ARE NOT EATEN OR LOST YET */
                        areAllMoucheEatenOrLost = Opponents != null && Opponents.Count > 0;
                        for (short k = 0; k < Opponents.Count; k++)
                        {
                            if (!Opponents[k].isEaten && !Opponents[k].isLost)
                            {
                                areAllMoucheEatenOrLost = false;
                                break;
                            }
                        }
                    }
                }
            }

            /* WHILE ALL MOUCHES ARE NOT EATEN OR LOST YET AND stage DURATION IS NOT COMPLETED YET*/
            while (!(hasBeenBombed || (isBombLevel && areAllBombsLaunched) || areAllMoucheEatenOrLost) && Singleton<RobotFrog>.Instance.vieCounter > 0)
            {
                #region CHECK IF ALL MOUCHES HAVE BEEN EATEN OR LOST
                areAllMoucheEatenOrLost = Opponents != null && Opponents.Count > 0;
                for (short j = 0; j < Opponents.Count; j++)
                {
                    if (!Opponents[j].isEaten && !Opponents[j].isLost)
                    {
                        areAllMoucheEatenOrLost = false;
                        break;
                    }
                }
                #endregion

                /* END OF LOOP SLOW DOWN */
                yield return waitEndOfFrame;
            }
            #endregion
            yield return new WaitUntil(() => (hasBeenBombed || (isBombLevel && areAllBombsLaunched)) || areAllMoucheEatenOrLost || Singleton<RobotFrog>.Instance.vieCounter <= 0);

            // Score comes first, then the outcome, checked in this order: zero life loses with
            // score 0; a boss level wins and marks its boss beaten; a bomb hit loses with score 0;
            // a bomb level wins; otherwise 50 or more wins.
            CalculerScore();

            if (Singleton<RobotFrog>.Instance.vieCounter <= 0)
            {
                gagne = false;
                score = 0;
            }
            else if (bossLevel)
            {
                gagne = true;
                // Boss index from level: 10 gives 0, 20 gives 1, 30 gives 2.
                LevelEnum currentBossCompleted = (LevelEnum)((level / 10) - 1);
                Singleton<LevelSelector>.Instance.SetBossIsBeaten(currentBossCompleted);
            }
            else if (hasBeenBombed)
            {
                gagne = false;
                score = 0;
            }
            else if (isBombLevel)
            {
                gagne = true;
            }
            else if (score >= 50)
            {
                gagne = true;
            }
            else
            {
                gagne = false;
            }

            if (!gagne)
            {
                // Next(0, 2) returns 0 or 1, one speech line for each.
                switch (_randomizer.Next(0, 2))
                {
                    case 0:
                        Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_ILL_BE_BACK");
                        break;
                    case 1:
                        Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_IT_HURTS");
                        break;
                }
            }

            // From here on, Update shows the end message and accepts next or retry.
            niveauTermine = true;
            if (gagne)
            {
                // Stars are granted before the score animation. A won boss level also shows the x3
                // badge and plays its two sounds.
                GagnerDesEtoiles();
                if (bossLevel)
                {
                    bossStarsX3.SetActive(true);
                    victoryaudioSource.Play();
                    bossbonusx3_audiosrc.Play();
                }
            }

            // A level lost to death or a bomb has score 0 and shows no score animation, while one lost
            // on a score under 50 still shows it; a won level with score 0, such as a boss won on
            // resistance, shows none either.
            if (score > 0)
            {
                yield return StartCoroutine("AfficherLeScore");
            }
        }

        /// <summary>
        /// Grants stars for a won level. Base stars by score: 1 from 50, 2 from 62.5, 3 from 75, 4
        /// from 87.5, 5 at exactly 100, 6 above 100, and 7 above 100 with every opponent eaten; a
        /// won bomb level gets 5. Then (level - 1) / 10 + 1 tier stars are added, and a boss
        /// triples the sum. Level 20 at 100 gives (5 + 2) * 3 = 21; level 15 at 80 gives 3 + 2 = 5.
        /// </summary>
        private void GagnerDesEtoiles()
        {
            int stars = 0;
            // Perfect means a non-empty list with every opponent present and eaten. The loop stops
            // at the first miss.
            bool isPerfectScore = Opponents != null && Opponents.Count > 0;
            for (short i = 0; isPerfectScore && i < Opponents.Count; i++)
            {
                isPerfectScore = isPerfectScore && Opponents[i] != null && Opponents[i].isEaten;
            }

            if (isBombLevel && gagne)
            {
                stars = 5;
            }
            else if (score > 100f && isPerfectScore)
            {
                stars = 7;
            }
            else if (score > 100f)
            {
                stars = 6;
            }
            else if (score == 100f)
            {
                stars = 5;
            }
            else if (score >= 87.5f)
            {
                stars = 4;
            }
            else if (score >= 75f)
            {
                stars = 3;
            }
            else if (score >= 62.5f)
            {
                stars = 2;
            }
            else if (score >= 50f)
            {
                stars = 1;
            }

            int additionalstars = (level - 1) / 10 + 1;
            stars += additionalstars;

            if (bossLevel)
            {
                stars *= 3;
            }

            // Stars go to StarsManager together with the level on which they were earned.
            if (stars > 0)
            {
                Singleton<StarsManager>.Instance.AddStars(stars, level);
            }
        }

        /// <summary>
        /// Endless training: rounds of the level 9 scene built in training mode, released one by
        /// one at a fixed real-time pace. Bombs follow the same warning and drop pattern as normal
        /// waves, but with no minimum wave size. Rounds repeat while gagne is true when checked;
        /// this method sets it to true each round and never clears it.
        /// </summary>
        internal IEnumerator DeroulerLeNiveauTraining()
        {
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);

            LiberateOpponents();
            LiberateBonuses();
            if (Opponents == null)
            {
                Opponents = Singleton<SceneManager>.Instance.InitializeScene(9, trainingMode: true);
            }
            else
            {
                Opponents.Clear();
                Opponents.AddRange(Singleton<SceneManager>.Instance.InitializeScene(9, trainingMode: true));
            }
            // ResetLevelValues skips the fury and life bars in training, so both are filled here.
            ResetLevelValues();
            Singleton<RobotFrog>.Instance.BarreDeFureur.fillAmount = 1f;
            Singleton<RobotFrog>.Instance.BarreDeVie.fillAmount = 1f;

            // Seconds between releases: 6 minus SceneManager's currentStepCoef, so 5 gives 1 s and
            // 2 gives 4 s. The wait object is built once, so a change to the coefficient takes
            // effect only when the coroutine restarts.
            int releaseTimeStep = 6 - Singleton<SceneManager>.Instance.currentStepCoef;
            WaitForSecondsRealtime releaseTimeStepWait = new WaitForSecondsRealtime(releaseTimeStep);

            do
            {
                uiTextNiveau.text = Singleton<LocalizationManager>.Instance.GetLocalizedValue("BTN_TRAINING");
                uiTextNiveau_surligne.text = uiTextNiveau.text;
                gagne = true;
                if (Opponents != null)
                {
                    // The release loop also stops early once gagne turns false.
                    for (short i = 0; i < Opponents.Count && gagne; i++)
                    {
                        yield return waituntilNonJeuEnPause;
                        Opponents[i].gameObject.SetActive(true);
                        Opponents[i].isActivated = true;
                        yield return releaseTimeStepWait;
                        Singleton<UIManager>.Instance.ProgressOnRoad();

                        // Bomb warning at i = 13, 28 and so on, and drop at i = 15, 30 and so on,
                        // with the same remaining-opponent checks as normal waves. A round of 30
                        // gets one warning at 13 and one bomb at 15.
                        if (i > 0 && (i % 15) == 13 && Opponents.Count >= (i + 10 + 2))
                        {
                            if (!warningDeBombe.activeSelf)
                            {
                                warningDeBombe.SetActive(true);
                                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_BOMB_APPROACHING");
                                detecteur.PlaySoundApproaching();
                            }
                        }
                        if (i > 0 && (i % 15) == 0 && Opponents.Count >= (i + 10))
                        {
                            if (newBombe == null)
                            {
                                newBombe = Instantiate(bombe);
                                newBombe.SetActive(true);
                                warningDeBombe.SetActive(false);
                                Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_BOMB_INCOMING");
                                detecteur.PlaySoundIncoming();
                            }
                        }
                    }
                }

                // The round swap happens under the lock, with isLevelReady lowered until the new
                // scene is in place.
                lock (syncLock)
                {
                    isLevelReady = false;
                    // In training every opponent, toxic or not, goes to keptOpponents and is destroyed by
                    // the next call. The new scene is added without clearing, since
                    // LiberateOpponents already cleared the list.
                    LiberateOpponents();
                    Opponents.AddRange(Singleton<SceneManager>.Instance.InitializeScene(9, trainingMode: true));
                    isLevelReady = true;
                }
            } while (gagne);

            // Once the loop ends, the level is marked finished and every opponent and bonus is
            // removed.
            lock (syncLock)
            {
                niveauTermine = true;
            }

            LiberateOpponents(true);
            LiberateBonuses();
        }

        /// <summary>
        /// Animates the score display. It shows the label and, on a win, the tier stars. A slider
        /// then climbs to the score one step per frame, lighting stars 1 to 5 with their notes;
        /// after two short pauses come stars 6 and 7. Every frame waits out a pause.
        /// </summary>
        private IEnumerator AfficherLeScore()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
            WaitUntil waituntilNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);

            // The score label is pinned to the top-left corner, 5 units in. The overlay copy
            // stretches over its parent, extended by one unit to the left and at the top.
            uiTextHardcoreScoreBehindSlider_RT.anchorMin = new Vector2(0f, 1f);
            uiTextHardcoreScoreBehindSlider_RT.anchorMax = new Vector2(0f, 1f);
            uiTextHardcoreScoreBehindSlider_RT.pivot = new Vector2(0f, 1f);
            uiTextHardcoreScoreBehindSlider_RT.anchoredPosition = new Vector2(5f, 5f);
            uiTextHardcoreScoreBehindSlider.alignment = TextAnchor.UpperLeft;
            uiTextHardcoreScoreBehindSlider.text = Singleton<LocalizationManager>.Instance.GetLocalizedValue("LBL_SCORE_GAIN");
            uiTextHardcoreScoreBehindSlider.gameObject.SetActive(true);

            uiTextHardcoreScoreBehindSlider_surligne_RT.anchorMin = Vector2.zero;
            uiTextHardcoreScoreBehindSlider_surligne_RT.anchorMax = Vector2.one;
            uiTextHardcoreScoreBehindSlider_surligne_RT.pivot = new Vector2(.5f, .5f);
            uiTextHardcoreScoreBehindSlider_surligne_RT.anchoredPosition = Vector2.zero;
            uiTextHardcoreScoreBehindSlider_surligne_RT.offsetMin = new Vector2(-1f, 0f);
            uiTextHardcoreScoreBehindSlider_surligne_RT.offsetMax = new Vector2(0f, 1f);

            uiTextHardcoreScoreBehindSlider_surligne.alignment = TextAnchor.UpperLeft;
            uiTextHardcoreScoreBehindSlider_surligne.text = Singleton<LocalizationManager>.Instance.GetLocalizedValue("LBL_SCORE_GAIN");
            uiTextHardcoreScoreBehindSlider_surligne.gameObject.SetActive(true);

            // Lights up to eight tier stars. Level 35 lights four, since (35 - 1) / 10 + 1 = 4.
            if (gagne)
            {
                int additionalstars = (level - 1) / 10 + 1;

                uiAdditionalStarsPanel.SetActive(true);
                if (additionalstars >= 1)
                {
                    uiAdditionalEtoile1.gameObject.SetActive(true);
                }
                if (additionalstars >= 2)
                {
                    uiAdditionalEtoile2.gameObject.SetActive(true);
                }
                if (additionalstars >= 3)
                {
                    uiAdditionalEtoile3.gameObject.SetActive(true);
                }
                if (additionalstars >= 4)
                {
                    uiAdditionalEtoile4.gameObject.SetActive(true);
                }
                if (additionalstars >= 5)
                {
                    uiAdditionalEtoile5.gameObject.SetActive(true);
                }
                if (additionalstars >= 6)
                {
                    uiAdditionalEtoile6.gameObject.SetActive(true);
                }
                if (additionalstars >= 7)
                {
                    uiAdditionalEtoile7.gameObject.SetActive(true);
                }
                if (additionalstars >= 8)
                {
                    uiAdditionalEtoile8.gameObject.SetActive(true);
                }
            }

            // Same perfect test as in GagnerDesEtoiles.
            bool perfectScore = Opponents != null && Opponents.Count > 0;
            for (short i = 0; perfectScore && i < Opponents.Count; i++)
            {
                perfectScore = perfectScore && Opponents[i] != null && Opponents[i].isEaten;
            }


            uiScoreSlider.maxValue = 100;
            // The slider shows at most 100 whatever the score; a score of 112 still takes 113
            // frames. Counting down from the score makes the last step the score itself, so a
            // star at 62.5 or 87.5 shows.
            for (int n = (int)score; n >= 0; n--)
            {
                float shownScore = score - n;
                uiScoreSlider.gameObject.SetActive(true);

                uiScoreStarsPanel.gameObject.SetActive(true);
                // Each star plays its note only on the frame it first lights, because the check
                // comes before it is shown. For a score of 75.4 the shown values run 0.4, 1.4 and
                // so on, lighting star 1 at 50.4, star 2 at 63.4 and star 3 at 75.4.
                if (shownScore >= 50)
                {
                    if (!uiScoreEtoile1.gameObject.activeSelf)
                    {
                        starsAudioSource.Stop();
                        starsAudioSource.clip = star1AudioClip;
                        starsAudioSource.Play();
                    }
                    uiScoreEtoile1.gameObject.SetActive(true);
                }
                if (shownScore >= 62.5f)
                {
                    if (!uiScoreEtoile2.gameObject.activeSelf)
                    {
                        starsAudioSource.Stop();
                        starsAudioSource.clip = star2AudioClip;
                        starsAudioSource.Play();
                    }
                    uiScoreEtoile2.gameObject.SetActive(true);
                }
                if (shownScore >= 75)
                {
                    if (!uiScoreEtoile3.gameObject.activeSelf)
                    {
                        starsAudioSource.Stop();
                        starsAudioSource.clip = star3AudioClip;
                        starsAudioSource.Play();
                    }
                    uiScoreEtoile3.gameObject.SetActive(true);
                }
                if (shownScore >= 87.5f)
                {
                    if (!uiScoreEtoile4.gameObject.activeSelf)
                    {
                        starsAudioSource.Stop();
                        starsAudioSource.clip = star4AudioClip;
                        starsAudioSource.Play();
                    }
                    uiScoreEtoile4.gameObject.SetActive(true);
                }
                if (shownScore >= 100f)
                {
                    if (!uiScoreEtoile5.gameObject.activeSelf)
                    {
                        starsAudioSource.Stop();
                        starsAudioSource.clip = star5AudioClip;
                        starsAudioSource.Play();
                    }
                    uiScoreEtoile5.gameObject.SetActive(true);

                    // Once 100 is shown, every star component is told to twinkle, on each
                    // remaining frame.
                    AnimateMaxScore();
                }
                uiScoreSlider.value = shownScore;
                yield return waituntilNonJeuEnPause;
                yield return waitEndOfFrame;
            }

            // Seven frames of pause, then star 6 if the score is above 100. Seven more, then star
            // 7 if the score is also perfect.
            int additionalCounter = 0;
            while (additionalCounter < 7)
            {
                yield return waituntilNonJeuEnPause;
                yield return waitEndOfFrame;
                ++additionalCounter;
            }

            if (score > 100f)
            {
                if (!uiScoreEtoile6.gameObject.activeSelf)
                {
                    starsAudioSource.Stop();
                    starsAudioSource.clip = star6AudioClip;
                    starsAudioSource.Play();
                }
                uiScoreEtoile6.gameObject.SetActive(true);
            }

            additionalCounter = 0;
            while (additionalCounter < 7)
            {
                yield return waituntilNonJeuEnPause;
                yield return waitEndOfFrame;
                ++additionalCounter;
            }

            if (score > 100f && perfectScore)
            {
                if (!uiScoreEtoile7.gameObject.activeSelf)
                {
                    starsAudioSource.Stop();
                    starsAudioSource.clip = star7AudioClip;
                    starsAudioSource.Play();
                }
                uiScoreEtoile7.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Turns on twinkling for each score star that has a TwinklingStar; ResetLevelValues turns
        /// it off with Inanimate.
        /// </summary>
        private void AnimateMaxScore()
        {
            TwinklingStar twinkl = uiScoreEtoile1.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.twinkle = true;
            }
            twinkl = uiScoreEtoile2.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.twinkle = true;
            }
            twinkl = uiScoreEtoile3.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.twinkle = true;
            }
            twinkl = uiScoreEtoile4.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.twinkle = true;
            }
            twinkl = uiScoreEtoile5.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.twinkle = true;
            }
            twinkl = uiScoreEtoile6.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.twinkle = true;
            }
            twinkl = uiScoreEtoile7.gameObject.GetComponent<TwinklingStar>();
            if (twinkl != null)
            {
                twinkl.twinkle = true;
            }
        }

        /// <summary>
        /// Destroys bonus objects and the objects of every active PointEffector2D.
        /// Resources.FindObjectsOfTypeAll also returns inactive objects. Only bonuses whose name is
        /// longer than ten characters are destroyed; shorter names are left alone.
        /// </summary>
        internal void LiberateBonuses()
        {
            Bonus[] bonuses = Resources.FindObjectsOfTypeAll<Bonus>();
            if (bonuses != null && bonuses.Length > 0)
            {
                for (short k = 0; k < bonuses.Length; k++)
                {
                    if (bonuses[k] != null)
                    {
                        if (bonuses[k].name.Length > 10)
                        {
                            Destroy(bonuses[k].gameObject);
                        }
                    }
                }
            }


            // FindObjectsOfType returns active objects only, and the whole GameObject of each
            // effector is destroyed.
            PointEffector2D[] pointEffectors = FindObjectsOfType<PointEffector2D>();
            if (pointEffectors != null && pointEffectors.Length > 0)
            {
                for (short k = 0; k < pointEffectors.Length; k++)
                {
                    if (pointEffectors[k] != null)
                    {
                        Destroy(pointEffectors[k].gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Destroys the opponents of the current level. Opponents kept by the previous call are
        /// always destroyed first. With no index, everything is destroyed when forceAll, a
        /// clear-them-all stage or a boss level is in play; otherwise toxic ones are kept, and in
        /// training every one is kept. With an index, only that one opponent
        /// is removed and destroyed.
        /// </summary>
        internal void LiberateOpponents(bool forceAll = false, int? index = null)
        {
            // Opponents kept by the previous call are destroyed before anything else, whether or
            // not an index is given.
            if (keptOpponents != null && keptOpponents.Count > 0)
            {
                for (int i = 0; i < keptOpponents.Count; i++)
                {
                    if (keptOpponents[i] != null)
                    {
                        Destroy(keptOpponents[i].gameObject);
                    }
                }
                keptOpponents.Clear();
            }
            if (Opponents != null)
            {
                if (index == null)
                {
                    for (int i = 0; i < Opponents.Count; i++)
                    {
                        if (Opponents[i] != null)
                        {
                            // Destroy rule: non-toxic opponents outside training, or every
                            // opponent with forceAll, on a clear-them-all stage or on a boss
                            // level; the rest are kept. A normal level of 12 with 3 toxic destroys
                            // 9 and keeps 3. The stage and boss flags are read as they stand, so
                            // callers release before recomputing them.
                            if ((!Opponents[i].toxic && !trainingMode) || forceAll || isDegagezLesMouchesStage || bossLevel)
                            {
                                Destroy(Opponents[i].gameObject);
                            }
                            else
                            {
                                keptOpponents.Add(Opponents[i]);
                            }
                        }
                    }
                    // The list is emptied whether each opponent was destroyed or kept.
                    Opponents.Clear();
                }
                else
                {
                    // Index path: removes a single opponent, so every later index shifts down by
                    // one. An index past the end removes nothing.
                    if (Opponents.Count > index && Opponents[(int)index] != null)
                    {
                        Mouche m = Opponents[(int)index];
                        Opponents.RemoveAt((int)index);
                        if (m != null)
                        {
                            Destroy(m.gameObject);
                        }
                    }
                }
            }
        }

        #region SCREEN BUTTONS
        /// <summary>
        /// Resumes and hides the menu. If the level has ended with its buttons shown, focus goes to
        /// next or retry, or to level selection when that button is hidden.
        /// </summary>
        private void uiBtnReprendre_onClick()
        {
            Reprendre();
            Singleton<UIManager>.Instance.CacherMenu();
            if (niveauTermine && uiEndLevelButtons.activeSelf)
            {
                if (uiBtnNextOrReload.gameObject.activeSelf)
                {
                    if (EventSystem.current.currentSelectedGameObject != uiBtnNextOrReload.gameObject)
                    {
                        uiBtnNextOrReload.Select();
                        EventSystem.current.SetSelectedGameObject(uiBtnNextOrReload.gameObject);
                    }
                }
                else if (EventSystem.current.currentSelectedGameObject != uiBtnEndStageSelectLevel.gameObject)
                {
                    uiBtnEndStageSelectLevel.Select();
                    EventSystem.current.SetSelectedGameObject(uiBtnEndStageSelectLevel.gameObject);
                }
            }
        }

        private void uiBtnQuitter_onClick()
        {
            Quitter();
        }

        private void uiBtnPause_onClick()
        {
            // In training, the pause button leaves training for the menu instead of pausing.
            if (trainingMode)
            {
                uiBtnStopTraining_onClick();
                return;
            }
            Pause();
            Singleton<UIManager>.Instance.AfficherMenu();
        }

        /// <summary>
        /// Freezes scaled time and sets the pause flag. currentTimeScale is left as it is, so
        /// Reprendre can restore slow motion.
        /// </summary>
        private void Pause()
        {
            lock (syncLock)
            {
                Time.timeScale = 0;
                jeuEnPause = true;
            }
        }

        /// <summary>
        /// Continue from the menu. When not paused, it starts play: a new game at level 0,
        /// otherwise the current level rebuilt from scratch with the same steps as ReloadLevel.
        /// When paused, it only unpauses. Except for the new game, which returns early, it then
        /// reinitializes the frog, restores currentTimeScale and clears the UI selection.
        /// </summary>
        internal void Reprendre()
        {
            lock (syncLock)
            {
                if (!jeuEnPause)
                {
                    if (level == 0)
                    {
                        // NouvellePartie does its own unpausing and setup, so the shared tail
                        // below is skipped.
                        NouvellePartie();
                        return;
                    }
                    else
                    {
                        isLevelReady = false;
                        // forceAll destroys every opponent, toxic ones too, since the level
                        // restarts.
                        LiberateOpponents(true);
                        LiberateBonuses();
                        if (Opponents == null)
                        {
                            Opponents = Singleton<SceneManager>.Instance.InitializeScene(level);
                        }
                        else
                        {
                            Opponents.Clear();
                            Opponents.AddRange(Singleton<SceneManager>.Instance.InitializeScene(level));
                        }

                        bool isBossLevel = level > 0 && level.ToString().EndsWith("0") && !trainingMode && !tutorialMode;
                        isDegagezLesMouchesStage = level.ToString().EndsWith("4") && !trainingMode && !tutorialMode;
                        isBombLevel = level.ToString().EndsWith("7") && !trainingMode && !tutorialMode;
                        isMoulonLevel = level.ToString().EndsWith("3") && !trainingMode && !tutorialMode;
                        int progressionTotal = Opponents.Count;
                        if (isBossLevel)
                        {
                            progressionTotal = 0;
                            for (int i = 0; i < Opponents.Count; i++)
                            {
                                progressionTotal += (int)Opponents[i].ResistanceActuelle;
                            }
                        }
                        else if (isBombLevel)
                        {
                            progressionTotal = 12;
                        }

                        Singleton<UIManager>.Instance.ResetUiProgressionSlider(progressionTotal);

                        ResetLevelValues();

                        if (trainingMode)
                        {
                            StartCoroutine("DeroulerLeNiveauTraining");
                        }
                        else
                        {
                            if (!tutorialMode)
                            {
                                StartCoroutine("DeroulerLeNiveau");
                            }
                        }

                        isLevelReady = true;

                        Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_THOU_SHALL_NOT_PASS");
                    }
                }
                uiBtnReprendre.gameObject.SetActive(true);
                Singleton<UIManager>.Instance.SetCorrectIconeReprendre();

                Singleton<RobotFrog>.Instance.ReinitFrog();
                jeuEnPause = false;
                // Restores the speed from before the pause, 0.5 if slow motion was running.
                Time.timeScale = currentTimeScale;
                EventSystem.current.SetSelectedGameObject(null);
            }
        }

        private void Quitter()
        {
            // Application.Quit has no effect in the editor.
            Application.Quit();
        }
        #endregion SCREEN BUTTONS

        /// <summary>
        /// When the app is sent to the background, play pauses and the menu shows, provided Start
        /// has finished and the menu is not already open. Returning does not resume; the player
        /// resumes from the menu.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                if (isInitialized && !Singleton<UIManager>.Instance.isMenuOpen)
                {
                    Pause();
                    Singleton<UIManager>.Instance.AfficherMenu();
                }
            }
        }
        #endregion CONTROLE COMPORTEMENT
    }
}
