/*
 * Drives the game's UI canvas. Start waits until the asset-bundle loader and the loading screen
 * report ready, loads nine sprites one after another, and reports each step to the loading screen;
 * it then hides the secondary panels, measures screen and world limits for sprite placement, and
 * sets isInitialized. AfficherMenu and CacherMenu switch between the menu and the in-play bar, and
 * pick the bar elements from the training, tutorial or normal mode read from Deroulement.Instance.
 * The result message panel is shown centered, slid in from the left, or shown with its buttons
 * after a delay, and CacherMessageEtBouton cancels those coroutines by name and hides everything.
 * The GET READY banner slides in from the right and out again, and the shared stopGetReady flag
 * raised by AfficherMenu aborts it at its next check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Every method reads mode, level and result state from Deroulement.Instance at call time, and
    /// the private sprite fields stay null until Start has loaded them.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        #region VARIABLES

        [Header("RÉFÉRENCES AUX PANELS")]
        [Tooltip("Affiché au démarage du jeu")]
        public GameObject uiMenuPanel;
        [Tooltip("Affiché en même temps que le menu des options")]
        public GameObject titleLayout;
        [Tooltip("Affiché en jeu ou en training")]
        public GameObject uiBarPanel;
        [Tooltip("Permet de déterminer si le menu est affiché ou non")]
        internal bool isMenuOpen = false;
        [Tooltip("Affiché en même temps que l'icone 'i' uiBtnInfo")]
        public GameObject uiInfoPanel;
        [Tooltip("Affiché en même temps que le menu des modes de jeu")]
        public GameObject uiGameModesPanel;
        [Tooltip("Affiché au démarage du jeu lors que l'on clique 'Paramètres'")]
        public GameObject uiOptionsPanel;
        [Tooltip("Affiché à la fin du jeu lors que l'on clique l'opton niveaux secret")]
        public GameObject uiSelectLevelPanel;
        [Tooltip("Affiché à la fin du jeu lors que l'on clique l'opton armes secrers")]
        public GameObject uiArsenalPanel;

        [Header("Info Jeu")]
        [Tooltip("Position niveau dans la barre")]
        public GameObject uiBarNiveauPanel;
        [Tooltip("Position score dans la barre")]
        public GameObject uiBarScorePanel;
        [Tooltip("Position score étoiles dans le panel message")]
        public GameObject uiScoreStarsPanel;
        [Tooltip("Position score étoiles additionnelles dans le panel message")]
        public GameObject uiAdditionalStarsPanel;

        [Header("Messages")]
        [Tooltip("Panel d'info message")]
        public GameObject uiMessagePanel;
        [Tooltip("RectTransform du panel d'info message")]
        public RectTransform uiMessagePanelRectTransform;
        [Tooltip("Panel d'info message text")]
        public Text uiTxtMessage;
        [Tooltip("Panel d'info message surligné")]
        public Text uiTxtMessage_surligne;
        [Tooltip("Panel d'info message button")]
        public Button uiBtnNextOrReload;
        [Tooltip("Panel d'info message button text")]
        public Text uiTxtBtnNextOrReload;

        [Header("Bar de jeu")]
        [Tooltip("Bonus bar panel")]
        public GameObject uiBonusBarPanel;
        [Tooltip("Armes bar panel")]
        public GameObject uiArmesBarPanel;
        [Tooltip("Bar slider")]
        public Slider uiProgressionSlider;

        [Header("The Asset Bundle")]
        [Tooltip("The UI asset bundle")]
        private AssetBundle uiBundle;

        [Header("Textures")]
        [Tooltip("Sound Icon")]
        public Image soundIcon;
        [Tooltip("Reprendre Icone")]
        public Image uiBtnReprendreIcone;
        [Tooltip("Barre de jeu mode image")]
        public Image uiBarModeIconImage;
        [Tooltip("panel Info button Icon")]
        public Image btnNextOrReloadIcon;
        /// <summary>
        /// Filled in Start from the ui asset bundle, one per requested asset name; asset as Sprite
        /// leaves a field null when the asset is missing or not a sprite.
        /// </summary>
        private Sprite soundOffSprite;
        private Sprite soundOnSprite;
        private Sprite hardcoreIcon;
        private Sprite nextIcon;
        private Sprite reloadIcon;
        private Sprite reloadLevelIcon;
        private Sprite trainingIcon;
        private Sprite tutorialIcon;
        private Sprite globeIcon;

        [Header("Refs Boutons")]
        public Button uiBtnFenviTor;
        public Button uiBtnReloadTraining;
        public Button uiBtnStopTraining;
        public GameObject uiBtnTrainingMessagePanel;
        public Button uiBtnTrainingPreviousStep;
        public Button uiBtnTrainingNextStep;

        [Header("Total d'étoiles")]
        public GameObject uiNbTotalEtoilesPanel;

        [Header("Glidy Frog position dans le menu")]
        public GameObject nuageGlidyFrog;

        /// <summary>
        /// Filled by SetUiLimitsForSprites, so they hold the values measured by its last call; each
        /// name pairs a world-unit value with a screen-pixel one.
        /// </summary>
        [HideInInspector] internal float worldpositionScreenHeight;
        [HideInInspector] internal float screenpositionScreenHeight;
        [HideInInspector] internal float glidyWorldPointMaxY;
        [HideInInspector] internal float glidyScreenPointMaxY;
        [HideInInspector] internal float glidyWorldPointHeight;
        [HideInInspector] internal float glidyScreenPointHeight;
        [HideInInspector] internal float uiBarWorldPointMinY;
        [HideInInspector] internal float uiBarScreenPointMinY;
        [HideInInspector] internal float uiBarWorldPointHeight;
        [HideInInspector] internal float uiBarScreenPointHeight;
        [HideInInspector] internal float uiArmesBarWorldPointMinY;
        [HideInInspector] internal float uiArmesBarScreenPointMinY;

        /// <summary>
        /// Raised only as the last step of Start, after every sprite is loaded and the limits are
        /// measured.
        /// </summary>
        [HideInInspector] internal bool isInitialized = false;

        [Header("Tutorial Panels")]
        [Tooltip("Panel info stuff categories")]
        public GameObject uiTutorialSelectionPanel;

        [Header("Stuff List")]
        [Tooltip("Panel info stuff list")]
        public GameObject uiStuffCategoriesPanel;

        [Header("Stuff List")]
        [Tooltip("Panel info stuff list")]
        public GameObject uiStuffListPanel;

        [Header("Confirmer")]
        [Tooltip("Panel info confirmer")]
        public GameObject uiConfirmEquipStuffPanel;

        [Header("Global Health Bar")]
        public GameObject barreDeVieContainer;

        [Header("Firy rage Bar")]
        public GameObject barreDeFureurContainer;

        /// <summary>
        /// Abort request for GlisseMessageRightToLeftThenLeftToRight: AfficherMenu raises it, the
        /// coroutine clears it when it stops on it, and CacherMenu clears it. If it is raised while
        /// no banner runs, it stays raised until CacherMenu, so a banner started in between stops
        /// at its first check.
        /// </summary>
        bool stopGetReady = false;

        [Header("Boss Stars Theo")]
        public GameObject bossStarsX3;

        [Header("Bouton menu")]
        public Button uiBtnReprendre;
        public Button uiBtnCurrentWorldTour;

        [Header("GamePad")]
        public GameObject uiGamePadPanel;
        public Button uiBtnControlMapMentionInUIBar;

        public Button uiBtnEndStageSelectLevel;
        public Button uiBtnEndLevelArsenal;

        [Header("Wipedata")]
        public GameObject uiConfirmWipeDataPanel;
        public GameObject uiWipeDataPanel;

        #endregion VARIABLES

        #region PROTECTED_INTERFACE

        /// <summary>
        /// Protected, so only this class and its subclasses can call the constructor.
        /// </summary>
        protected UIManager() { }

        #endregion PROTECTED_INTERFACE

        #region INTERNAL_INTERFACE

        /// <summary>
        /// Must equal the number of ProgressOnLoad calls in Start: nine, one per sprite, plus one
        /// after the panels are hidden and the limits are measured, for 10. Adding or removing a
        /// load step in Start means changing this value too.
        /// </summary>
        internal int GetInitialLoadingEventsNumber()
        {
            return 10;
        }

        /// <summary>
        /// Each sprite request is awaited before the next begins, so the loads run one after
        /// another and every completed load advances the loading screen by one step before the next
        /// request.
        /// </summary>
        private IEnumerator Start()
        {
            yield return new WaitUntil(() => Singleton<AssetsLoadingHelper>.Instance.isInitialized && Singleton<LoadingScreen>.Instance.isInitialized);

            uiBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.ui);

            AssetBundleRequest soundOffSpriteRQ = uiBundle.LoadAssetAsync<Sprite>("soundoff");
            yield return new WaitUntil(() => soundOffSpriteRQ.isDone);
            soundOffSprite = soundOffSpriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest soundOnSpriteRQ = uiBundle.LoadAssetAsync<Sprite>("soundon");
            yield return new WaitUntil(() => soundOnSpriteRQ.isDone);
            soundOnSprite = soundOnSpriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest hardcoreIconRQ = uiBundle.LoadAssetAsync<Sprite>("hardcore_icon");
            yield return new WaitUntil(() => hardcoreIconRQ.isDone);
            hardcoreIcon = hardcoreIconRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest nextIconRQ = uiBundle.LoadAssetAsync<Sprite>("chevron-right");
            yield return new WaitUntil(() => nextIconRQ.isDone);
            nextIcon = nextIconRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest reloadIconRQ = uiBundle.LoadAssetAsync<Sprite>("reload");
            yield return new WaitUntil(() => reloadIconRQ.isDone);
            reloadIcon = reloadIconRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest reloadLevelIconRQ = uiBundle.LoadAssetAsync<Sprite>("reload-level");
            yield return new WaitUntil(() => reloadLevelIconRQ.isDone);
            reloadLevelIcon = reloadLevelIconRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest trainingIconRQ = uiBundle.LoadAssetAsync<Sprite>("training-icon");
            yield return new WaitUntil(() => trainingIconRQ.isDone);
            trainingIcon = trainingIconRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest tutorialIconRQ = uiBundle.LoadAssetAsync<Sprite>("tutorial-icon");
            yield return new WaitUntil(() => tutorialIconRQ.isDone);
            tutorialIcon = tutorialIconRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest globeIconRQ = uiBundle.LoadAssetAsync<Sprite>("globe");
            yield return new WaitUntil(() => globeIconRQ.isDone);
            globeIcon = globeIconRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            // Panels are hidden and limits measured only after all sprites are in; one
            // ProgressOnLoad covers both, then isInitialized is raised so the flag never shows a
            // half-set-up manager.
            CacherMenuPanels();
            SetUiLimitsForSprites();
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            this.isInitialized = true;
        }

        /// <summary>
        /// Measures the safe area and two UI bars in pixels and world units and stores them in the
        /// fields above. It reads the current Screen.safeArea, so results hold for the screen size
        /// at call time; nuageGlidyFrog needs a SpriteRenderer and both bars a RectTransform, or
        /// GetComponent gives null and the reads throw.
        /// </summary>
        internal void SetUiLimitsForSprites()
        {
            // The same safe-area height in two units: pixels directly, and the Helpers distance
            // between the converted top-center and bottom-center points.
            screenpositionScreenHeight = Screen.safeArea.height;
            worldpositionScreenHeight = Helpers.Distance2D(Helpers.ScreenToWorldPosition2D(new Vector2(Screen.safeArea.center.x, Screen.safeArea.yMax)), Helpers.ScreenToWorldPosition2D(new Vector2(Screen.safeArea.center.x, Screen.safeArea.yMin)));

            SpriteRenderer sr = nuageGlidyFrog.gameObject.GetComponent<SpriteRenderer>();
            // bounds.size.y is the sprite's rendered height in world units, scale included. Adding
            // it to the world point of the safe area's bottom-left corner and converting back
            // gives the screen y of the sprite's top edge when it rests on the safe-area bottom,
            // so the screen height and the screen max y are the same number.
            glidyWorldPointHeight = sr.bounds.size.y;
            Vector2 safeAreaBottomLeftWorld = Helpers.ScreenToWorldPosition2D(new Vector2(Screen.safeArea.xMin, Screen.safeArea.yMin));
            glidyScreenPointHeight = Helpers.WorldToScreenPosition2D(new Vector2(safeAreaBottomLeftWorld.x, safeAreaBottomLeftWorld.y + glidyWorldPointHeight)).y;
            glidyScreenPointMaxY = glidyScreenPointHeight;
            glidyWorldPointMaxY = safeAreaBottomLeftWorld.y + glidyWorldPointHeight;

            RectTransform barPanelRT = uiBarPanel.gameObject.GetComponent<RectTransform>();
            Vector3[] barCorners = new Vector3[4];
            // GetWorldCorners fills the array bottom-left, top-left, top-right, bottom-right, so
            // index 0 holds the bar's bottom edge.
            barPanelRT.GetWorldCorners(barCorners);
            uiBarWorldPointMinY = barCorners[0].y;
            uiBarScreenPointMinY = Helpers.WorldToScreenPosition2D(new Vector2(0, uiBarWorldPointMinY)).y;
            // Safe-area height minus the screen y of the bar's bottom edge: a height of 1920 and a
            // bar bottom at screen y 1770 give 150 pixels.
            uiBarScreenPointHeight = Screen.safeArea.height - uiBarScreenPointMinY;
            // World distance from the safe area's top-center point to the point at x 0 on the
            // bar's bottom edge.
            uiBarWorldPointHeight = Helpers.Distance2D(Helpers.ScreenToWorldPosition2D(new Vector2(Screen.safeArea.center.x, Screen.safeArea.yMax)), new Vector2(0, uiBarWorldPointMinY));

            RectTransform armesPanelRT = uiArmesBarPanel.gameObject.GetComponent<RectTransform>();
            Vector3[] armesBarCorners = new Vector3[4];
            armesPanelRT.GetWorldCorners(armesBarCorners);
            // armesBarCorners[0].y is a world coordinate, turned into a screen y as for the bar above.
            uiArmesBarWorldPointMinY = armesBarCorners[0].y;
            uiArmesBarScreenPointMinY = Helpers.WorldToScreenPosition2D(new Vector2(0, uiArmesBarWorldPointMinY)).y;
        }

        /// <summary>
        /// Hides every secondary panel but leaves the menu, title and bar panels alone. Start uses
        /// it so the scene begins without sub-panels, and CacherMenu uses it so no sub-panel opened
        /// from the menu stays active once play resumes.
        /// </summary>
        private void CacherMenuPanels()
        {
            uiGameModesPanel.gameObject.SetActive(false);
            uiInfoPanel.gameObject.SetActive(false);
            uiBtnTrainingMessagePanel.gameObject.SetActive(false);
            uiTutorialSelectionPanel.gameObject.SetActive(false);
            uiArsenalPanel.gameObject.SetActive(false);
            uiSelectLevelPanel.gameObject.SetActive(false);
            uiStuffCategoriesPanel.gameObject.SetActive(false);
            uiStuffListPanel.gameObject.SetActive(false);
            uiConfirmEquipStuffPanel.gameObject.SetActive(false);
            uiOptionsPanel.gameObject.SetActive(false);
            uiConfirmWipeDataPanel.gameObject.SetActive(false);
            uiWipeDataPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the menu, title and total-stars panel, and hides the play bar with its parts, the
        /// health and rage bars and the gamepad panel. Any message is cleared together with its
        /// pending coroutines.
        /// </summary>
        internal void AfficherMenu()
        {
            uiMenuPanel.gameObject.SetActive(true);
            titleLayout.gameObject.SetActive(true);
            uiBarPanel.gameObject.SetActive(false);
            uiBonusBarPanel.gameObject.SetActive(false);
            uiArmesBarPanel.gameObject.SetActive(false);
            uiProgressionSlider.gameObject.SetActive(false);
            uiNbTotalEtoilesPanel.gameObject.SetActive(true);
            uiBtnFenviTor.gameObject.SetActive(true);
            uiBtnTrainingMessagePanel.gameObject.SetActive(false);
            barreDeFureurContainer.gameObject.SetActive(false);
            barreDeVieContainer.gameObject.SetActive(false);
            uiGamePadPanel.gameObject.SetActive(false);

            CacherMessageEtBouton();

            isMenuOpen = true; // POSITION IMPORTANTE
            // The message panel was hidden just above; raising the flag stops a running GET READY
            // banner at its next check, so it no longer moves the panel's anchors.
            stopGetReady = true;

            // Clearing the selection first makes the following SetSelectedGameObject a real change
            // even when the target was already selected, since EventSystem ignores a call for the
            // object already selected. Focus goes to Reprendre when it is active, otherwise to the
            // current world tour button, so one of the two is always focused.
            EventSystem.current.SetSelectedGameObject(null);
            if (uiBtnReprendre.gameObject.activeSelf)
            {
                uiBtnReprendre.Select();
                EventSystem.current.SetSelectedGameObject(uiBtnReprendre.gameObject);
            }
            else
            {
                uiBtnCurrentWorldTour.Select();
                EventSystem.current.SetSelectedGameObject(uiBtnCurrentWorldTour.gameObject);
            }
        }

        /// <summary>
        /// Leaves the menu for play. The bar's parts depend on the mode, with training checked
        /// before tutorial; the health and rage bars show in every mode, and both flags are cleared
        /// at the end.
        /// </summary>
        internal void CacherMenu()
        {
            CacherMenuPanels();
            uiMenuPanel.gameObject.SetActive(false);
            titleLayout.gameObject.SetActive(false);
            uiBarPanel.gameObject.SetActive(true);
            uiBtnFenviTor.gameObject.SetActive(false); // Uniquement pour éviter les dépassements sur le Nexus S

            // An ended level in normal mode gets its result panel back, centered, with its texts
            // and colors as last set; focus is not restored here.
            if (Deroulement.Instance.niveauTermine && !Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode)
            {
                AfficherMessageEtBouton();
            }

            // Training keeps the bonus bar, the arms bar and the gamepad panel. It hides the
            // score, the progression slider, and the step and reload buttons.
            if (Deroulement.Instance.trainingMode)
            {
                uiBonusBarPanel.gameObject.SetActive(true);
                uiArmesBarPanel.gameObject.SetActive(true);
                uiBarScorePanel.gameObject.SetActive(false);
                uiNbTotalEtoilesPanel.gameObject.SetActive(false);
                uiBtnReloadTraining.gameObject.SetActive(false);
                uiBtnStopTraining.gameObject.SetActive(false);
                uiBtnTrainingMessagePanel.gameObject.SetActive(false);
                uiBarNiveauPanel.gameObject.SetActive(true);
                uiProgressionSlider.gameObject.SetActive(false);
                uiBtnTrainingPreviousStep.gameObject.SetActive(false);
                uiBtnTrainingNextStep.gameObject.SetActive(false);
                uiGamePadPanel.gameObject.SetActive(true);
                uiBtnControlMapMentionInUIBar.gameObject.SetActive(true);
            }
            else if (Deroulement.Instance.tutorialMode)
            {
                // Tutorial
                uiBarScorePanel.gameObject.SetActive(false);
                // The tutorial branch leaves the bonus and arms bars and the gamepad panel
                // untouched, so they keep their previous state, which is hidden if AfficherMenu
                // ran before.
                uiNbTotalEtoilesPanel.gameObject.SetActive(false);
                uiBtnReloadTraining.gameObject.SetActive(true);
                uiBtnStopTraining.gameObject.SetActive(true);
                uiBtnTrainingMessagePanel.gameObject.SetActive(true);
                uiBarNiveauPanel.gameObject.SetActive(false);
                uiProgressionSlider.gameObject.SetActive(true);
                uiBtnTrainingPreviousStep.gameObject.SetActive(true);
                uiBtnTrainingNextStep.gameObject.SetActive(true);
                uiBtnControlMapMentionInUIBar.gameObject.SetActive(false);
            }
            else
            {
                // Dans le jeu
                uiBonusBarPanel.gameObject.SetActive(true);
                uiArmesBarPanel.gameObject.SetActive(true);
                // The score panel is moved to anchored x -25 before being hidden, so it sits there
                // whenever other code shows it again.
                uiBarScorePanel.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(-25f, 0f, 0f);
                uiBarScorePanel.gameObject.SetActive(false);
                uiNbTotalEtoilesPanel.gameObject.SetActive(true);
                uiBtnReloadTraining.gameObject.SetActive(false);
                uiBtnStopTraining.gameObject.SetActive(false);
                uiBtnTrainingMessagePanel.gameObject.SetActive(false);
                uiBarNiveauPanel.gameObject.SetActive(true);
                uiProgressionSlider.gameObject.SetActive(true);
                uiBtnTrainingPreviousStep.gameObject.SetActive(false);
                uiBtnTrainingNextStep.gameObject.SetActive(false);
                uiBtnControlMapMentionInUIBar.gameObject.SetActive(false);
            }

            barreDeFureurContainer.gameObject.SetActive(true);
            barreDeVieContainer.gameObject.SetActive(true);

            // stopGetReady is lowered here so a GET READY banner started after the menu closes is
            // not stopped by a flag that AfficherMenu left raised.
            isMenuOpen = false;
            stopGetReady = false;
        }

        /// <summary>
        /// Centers the message panel across the full width and shows it with its buttons, without
        /// changing texts, color or focus. The anchors are reset first because the sliding methods
        /// leave them off screen or part-way.
        /// </summary>
        internal void AfficherMessageEtBouton()
        {

            uiMessagePanelRectTransform.anchorMin = new Vector2(0f, 0.5f);
            uiMessagePanelRectTransform.anchorMax = new Vector2(1f, 0.5f);
            uiMessagePanelRectTransform.pivot = new Vector2(0.5f, 0.5f);
            uiMessagePanel.gameObject.SetActive(true);

            // Next is hidden only after winning the ended level of a normal game whose number is a
            // multiple of 10: level 20 won hides it, while level 23 won or level 20 lost shows it.
            // Select-level and arsenal show in normal mode only.
            if (!Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode && Deroulement.Instance.level % 10 == 0 && Deroulement.Instance.niveauTermine && Deroulement.Instance.gagne)
            {
                uiBtnNextOrReload.gameObject.SetActive(false);
            }
            else
            {
                uiBtnNextOrReload.gameObject.SetActive(true);
            }

            uiBtnEndStageSelectLevel.gameObject.SetActive(!Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode);
            uiBtnEndLevelArsenal.gameObject.SetActive(!Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode);

            // Star panels are only turned on here, never off; with a score of 0 they keep their
            // previous state until CacherMessageEtBouton hides them.
            if (Deroulement.Instance.niveauTermine && !Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode && Deroulement.Instance.score > 0)
            {
                uiScoreStarsPanel.gameObject.SetActive(true);
                uiAdditionalStarsPanel.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Updates the button text and visibility of a message already on screen; it does not
        /// activate uiMessagePanel.
        /// </summary>
        internal void AfficherBouton(string buttonText)
        {
            uiTxtBtnNextOrReload.text = buttonText;

            // Same rule as in AfficherMessageEtBouton: training and tutorial always keep the button.
            bool nextLevelButtonVisible = Deroulement.Instance.trainingMode || Deroulement.Instance.tutorialMode || Deroulement.Instance.level % 10 != 0 || !Deroulement.Instance.niveauTermine || !Deroulement.Instance.gagne;
            uiBtnNextOrReload.gameObject.SetActive(nextLevelButtonVisible);
            uiBtnEndStageSelectLevel.gameObject.SetActive(!Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode);
            uiBtnEndLevelArsenal.gameObject.SetActive(!Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode);

            // Focus is set only when it is not already on the target, so calling this repeatedly
            // does not re-trigger selection. When Next is hidden, focus goes to select-level.
            if (uiBtnNextOrReload.gameObject.activeSelf)
            {
                if (EventSystem.current.currentSelectedGameObject != uiBtnNextOrReload.gameObject)
                {
                    uiBtnNextOrReload.Select();
                    EventSystem.current.SetSelectedGameObject(uiBtnNextOrReload.gameObject);
                }
            }
            else
            {
                if (EventSystem.current.currentSelectedGameObject != uiBtnEndStageSelectLevel.gameObject)
                {
                    uiBtnEndStageSelectLevel.Select();
                    EventSystem.current.SetSelectedGameObject(uiBtnEndStageSelectLevel.gameObject);
                }
            }
        }

        /// <summary>
        /// Shows the panel at its current anchors, so a panel left off screen by a sliding method
        /// stays there. The button text is set now, but the buttons appear only when
        /// AfficherBoutonRetarde runs. Starting it by name lets CacherMessageEtBouton stop the
        /// pending run, and each call with bouton set starts its own run.
        /// </summary>
        internal void AfficherMessageEtBoutonRetarde(Color color, string message, string buttonText = "", bool bouton = false, float retardement = 0f)
        {
            uiMessagePanel.GetComponent<Image>().color = color;
            uiTxtMessage.text = message;
            // The highlight text copies the main text so both layers show the same message.
            uiTxtMessage_surligne.text = uiTxtMessage.text;
            uiTxtBtnNextOrReload.text = buttonText;
            uiMessagePanel.gameObject.SetActive(true);

            if (bouton)
            {
                StartCoroutine("AfficherBoutonRetarde", retardement);
            }
        }

        /// <summary>
        /// Waits, then applies the same visibility rule as AfficherBouton and focuses Next or, when
        /// Next is hidden, select-level. WaitForSeconds counts scaled time, so multiplying by
        /// Time.timeScale makes the delay about retardement real seconds while the scale stays
        /// constant and above zero: 2 at timeScale 0.5 waits 1 scaled second, which takes 2 real
        /// seconds.
        /// </summary>
        private IEnumerator AfficherBoutonRetarde(float retardement)
        {
            yield return new WaitForSeconds(retardement * Time.timeScale);

            bool nextLevelButtonVisible = Deroulement.Instance.trainingMode || Deroulement.Instance.tutorialMode || Deroulement.Instance.level % 10 != 0 || !Deroulement.Instance.niveauTermine || !Deroulement.Instance.gagne;
            uiBtnNextOrReload.gameObject.SetActive(nextLevelButtonVisible);
            uiBtnEndStageSelectLevel.gameObject.SetActive(!Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode);
            uiBtnEndLevelArsenal.gameObject.SetActive(!Deroulement.Instance.trainingMode && !Deroulement.Instance.tutorialMode);

            // Clearing first makes the next SetSelectedGameObject take effect even if the target
            // is already selected.
            EventSystem.current.SetSelectedGameObject(null); // Pour éviter un bug
            if (uiBtnNextOrReload.gameObject.activeSelf)
            {
                uiBtnNextOrReload.Select();
                EventSystem.current.SetSelectedGameObject(uiBtnNextOrReload.gameObject);
            }
            else
            {
                uiBtnEndStageSelectLevel.Select();
                EventSystem.current.SetSelectedGameObject(uiBtnEndStageSelectLevel.gameObject);
            }
        }

        /// <summary>
        /// StopCoroutine with a string only reaches coroutines started with that same string, as
        /// both are in this class. The GET READY slide is not stopped here and ends only through
        /// stopGetReady; every panel and button of the message, boss stars included, is hidden
        /// whatever was shown.
        /// </summary>
        internal void CacherMessageEtBouton()
        {
            StopCoroutine("AfficherBoutonRetarde");
            StopCoroutine("GlisseMessage");
            uiMessagePanel.gameObject.SetActive(false);
            uiBtnNextOrReload.gameObject.SetActive(false);
            uiBtnEndStageSelectLevel.gameObject.SetActive(false);
            uiBtnEndLevelArsenal.gameObject.SetActive(false);
            uiScoreStarsPanel.gameObject.SetActive(false);
            uiAdditionalStarsPanel.gameObject.SetActive(false);
            bossStarsX3.SetActive(false);
        }

        /// <summary>
        /// Parks the panel one full width left of the screen (anchors -1 to 0, pivot -0.5) before
        /// activating it, so it enters from the left. GlisseMessage applies its first step before
        /// its first yield, so no frame shows it centered. The delayed button coroutine runs
        /// alongside the slide, which lasts about 20 frames.
        /// </summary>
        internal void AfficherMessageGlissantEtBoutonRetarde(Color color, string message, string buttonText = "", bool bouton = false, float retardement = 0f)
        {
            uiMessagePanelRectTransform.anchorMin = new Vector2(-1f, 0.5f);
            uiMessagePanelRectTransform.anchorMax = new Vector2(0f, 0.5f);
            uiMessagePanelRectTransform.pivot = new Vector2(-0.5f, 0.5f);
            uiMessagePanel.GetComponent<Image>().color = color;
            uiTxtMessage.text = message;
            uiTxtMessage_surligne.text = uiTxtMessage.text;
            uiTxtBtnNextOrReload.text = buttonText;
            uiMessagePanel.gameObject.SetActive(true);
            StartCoroutine("GlisseMessage");

            if (bouton)
            {
                StartCoroutine("AfficherBoutonRetarde", retardement);
            }
        }

        /// <summary>
        /// Yielding on StartCoroutine resumes the caller only after the banner has slid out or
        /// stopGetReady has stopped it. The centered anchors set here are replaced by the slide's
        /// first step before its first yield.
        /// </summary>
        internal IEnumerator AfficherGetReadyGlissant()
        {
            uiMessagePanelRectTransform.anchorMin = new Vector2(0f, 0.5f);
            uiMessagePanelRectTransform.anchorMax = new Vector2(1f, 0.5f);
            uiMessagePanelRectTransform.pivot = new Vector2(0.5f, 0.5f);
            uiMessagePanel.GetComponent<Image>().color = Color.yellow;
            uiTxtMessage.text = "GET READY";
            uiTxtMessage_surligne.text = uiTxtMessage.text;
            uiMessagePanel.gameObject.SetActive(true);
            yield return StartCoroutine("GlisseMessageRightToLeftThenLeftToRight");
        }

        /// <summary>
        /// Enters from the right, holds, and leaves to the right, starting from anchors 1 to 2 and
        /// pivot 1.5. Each step moves anchors and pivot by 0.05, a twentieth of the width: about 20
        /// steps of two frames in, a 1.5 second hold, then about 20 steps of one frame out. A stop
        /// clears the flag and leaves the panel where it was, and only a full run deactivates it.
        /// </summary>
        internal IEnumerator GlisseMessageRightToLeftThenLeftToRight()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
            float anchorMinX = 1f;
            float anchorMaxX = 2f;
            float pivotX = 1.5f;
            while (anchorMinX > 0f)
            {
                anchorMinX -= 0.05f;
                anchorMaxX -= 0.05f;
                pivotX -= 0.05f;
                uiMessagePanelRectTransform.anchorMin = new Vector2(anchorMinX, 0.5f);
                uiMessagePanelRectTransform.anchorMax = new Vector2(anchorMaxX, 0.5f);
                uiMessagePanelRectTransform.pivot = new Vector2(pivotX, 0.5f);
                if (stopGetReady)
                {
                    stopGetReady = false;
                    yield break;
                }
                yield return waitEndOfFrame;
                if (stopGetReady)
                {
                    stopGetReady = false;
                    yield break;
                }
                yield return waitEndOfFrame;
                if (stopGetReady)
                {
                    stopGetReady = false;
                    yield break;
                }
            }

            // Snaps to exact centered anchors, removing any float drift from the repeated
            // subtraction before the hold.
            uiMessagePanelRectTransform.anchorMin = new Vector2(0f, 0.5f);
            uiMessagePanelRectTransform.anchorMax = new Vector2(1f, 0.5f);
            uiMessagePanelRectTransform.pivot = new Vector2(0.5f, 0.5f);

            // Unscaled time makes the hold last 1.5 real seconds even when Time.timeScale is 0 or
            // reduced.
            float secondsCounter = 0f;
            while (secondsCounter < 1.5f)
            {
                yield return waitEndOfFrame;
                secondsCounter += Time.unscaledDeltaTime;
                if (stopGetReady)
                {
                    stopGetReady = false;
                    yield break;
                }
            }

            // anchorMinX is still the value left by the first loop, not the snapped 0, so the exit
            // walks from there back to 1 and the panel ends one width to the right.
            while (anchorMinX < 1f)
            {
                anchorMinX += 0.05f;
                anchorMaxX += 0.05f;
                pivotX += 0.05f;
                uiMessagePanelRectTransform.anchorMin = new Vector2(anchorMinX, 0.5f);
                uiMessagePanelRectTransform.anchorMax = new Vector2(anchorMaxX, 0.5f);
                uiMessagePanelRectTransform.pivot = new Vector2(pivotX, 0.5f);
                if (stopGetReady)
                {
                    stopGetReady = false;
                    yield break;
                }
                yield return waitEndOfFrame;
                if (stopGetReady)
                {
                    stopGetReady = false;
                    yield break;
                }
            }

            // After hiding the panel, the remaining checks still clear a flag raised during the
            // last frames.
            uiMessagePanel.gameObject.SetActive(false);
            if (stopGetReady)
            {
                stopGetReady = false;
                yield break;
            }
            yield return waitEndOfFrame;
            if (stopGetReady)
            {
                stopGetReady = false;
                yield break;
            }
        }

        /// <summary>
        /// Slides the panel from one width left of the screen to centered, one 0.05 step per frame
        /// for about 20 frames, then snaps to exact centered anchors. It has no stopGetReady check;
        /// only StopCoroutine("GlisseMessage") in CacherMessageEtBouton ends it early.
        /// </summary>
        internal IEnumerator GlisseMessage()
        {
            WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
            float anchorMinX = -1f;
            float anchorMaxX = 0f;
            float pivotX = -0.5f;
            while (anchorMinX < 0f)
            {
                anchorMinX += 0.05f;
                anchorMaxX += 0.05f;
                pivotX += 0.05f;
                uiMessagePanelRectTransform.anchorMin = new Vector2(anchorMinX, 0.5f);
                uiMessagePanelRectTransform.anchorMax = new Vector2(anchorMaxX, 0.5f);
                uiMessagePanelRectTransform.pivot = new Vector2(pivotX, 0.5f);
                yield return waitEndOfFrame;
            }
            uiMessagePanelRectTransform.anchorMin = new Vector2(0f, 0.5f);
            uiMessagePanelRectTransform.anchorMax = new Vector2(1f, 0.5f);
            uiMessagePanelRectTransform.pivot = new Vector2(0.5f, 0.5f);
        }

        /// <summary>
        /// Picks the bar icon by mode, training before tutorial before normal. The sprite is
        /// replaced only when it is null or its name differs from the asset name requested in
        /// Start; the null test comes first because reading name on a null sprite would throw. The
        /// level panel gets the same anchored position (21, 0) in every branch.
        /// </summary>
        internal void SetCorrectUIBarModeIcon()
        {
            if (Deroulement.Instance.trainingMode)
            {
                if (uiBarModeIconImage.sprite == null || !string.Equals(uiBarModeIconImage.sprite.name, "training-icon"))
                {
                    uiBarModeIconImage.sprite = trainingIcon;
                }
                uiBarModeIconImage.gameObject.SetActive(true);
                uiBarNiveauPanel.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(21f, 0f);
            }
            else if (Deroulement.Instance.tutorialMode)
            {
                if (uiBarModeIconImage.sprite == null || !string.Equals(uiBarModeIconImage.sprite.name, "tutorial-icon"))
                {
                    uiBarModeIconImage.sprite = tutorialIcon;
                }
                uiBarModeIconImage.gameObject.SetActive(true);
                uiBarNiveauPanel.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(21f, 0f);
            }
            else
            {
                // Il y a un bug ici dans le standalone windows lorsque l'on soustrait une vie à glidy frog
                // au lieu de récupérer la sprite globe il récupère la sprite training-icon 
                // dans l'editor unity, tout fonctionne très bien
                if (uiBarModeIconImage.sprite == null || !string.Equals(uiBarModeIconImage.sprite.name, "globe"))
                {
                    uiBarModeIconImage.sprite = globeIcon;
                }
                uiBarModeIconImage.gameObject.SetActive(true);
                uiBarNiveauPanel.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(21f, 0f);
            }
        }

        /// <summary>
        /// The icon follows isMute only when this method is called.
        /// </summary>
        internal void SetCorrectSoundIcon()
        {
            if (Deroulement.Instance.isMute)
            {
                soundIcon.sprite = soundOffSprite;
            }
            else
            {
                soundIcon.sprite = soundOnSprite;
            }
        }

        /// <summary>
        /// Uses the same mode order and name test as SetCorrectUIBarModeIcon for the resume
        /// button's icon, and moves no panel.
        /// </summary>
        internal void SetCorrectIconeReprendre()
        {
            if (Deroulement.Instance.trainingMode)
            {
                if (uiBtnReprendreIcone.sprite == null || !string.Equals(uiBtnReprendreIcone.sprite.name, "training-icon"))
                {
                    uiBtnReprendreIcone.sprite = trainingIcon;
                }
                uiBtnReprendreIcone.gameObject.SetActive(true);
            }
            else if (Deroulement.Instance.tutorialMode)
            {
                if (uiBtnReprendreIcone.sprite == null || !string.Equals(uiBtnReprendreIcone.sprite.name, "tutorial-icon"))
                {
                    uiBtnReprendreIcone.sprite = tutorialIcon;
                }
                uiBtnReprendreIcone.gameObject.SetActive(true);
            }
            else
            {
                if (uiBtnReprendreIcone.sprite == null || !string.Equals(uiBtnReprendreIcone.sprite.name, "globe"))
                {
                    uiBtnReprendreIcone.sprite = globeIcon;
                }
                uiBtnReprendreIcone.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// true gives the chevron-right sprite and false the reload-level sprite; both are null
        /// before Start has loaded them.
        /// </summary>
        internal void SetCorrectBtnNextOrReloadIcon(bool success)
        {
            if (success)
            {
                btnNextOrReloadIcon.sprite = nextIcon;
            }
            else
            {
                btnNextOrReloadIcon.sprite = reloadLevelIcon;
            }
        }

        /// <summary>
        /// Stops every coroutine, including Start's loading run and any slide or delayed button.
        /// Unity runs Start only once, so stopping it before loading ends leaves isInitialized
        /// false.
        /// </summary>
        private void OnApplicationQuit()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// Disabling only the component does not stop its coroutines in Unity, so they are stopped
        /// here.
        /// </summary>
        private void OnDisable()
        {
            StopAllCoroutines();
        }


        /// <summary>
        /// Zeroes the value before changing the range, then sets the max and the value. No
        /// arguments give max 1 and value 0, and (10, 3) gives max 10 and value 3. Slider clamps
        /// the value into its range, so a currentValue above maxValue ends at maxValue.
        /// </summary>
        internal void ResetUiProgressionSlider(int? maxValue = null, int? currentValue = null)
        {
            uiProgressionSlider.value = 0;
            uiProgressionSlider.maxValue = maxValue != null ? (int)maxValue : 1;
            uiProgressionSlider.value = currentValue != null ? (int)currentValue : 0;
        }

        /// <summary>
        /// Slider clamps the sum: with max 10 and value 10, further calls leave 10, and a negative
        /// amount moves back no further than minValue.
        /// </summary>
        internal void ProgressOnRoad(int progressValue = 1)
        {
            uiProgressionSlider.value += progressValue;
        }
        #endregion INTERNAL_INTERFACE
    }
}
