using FenviTor.ArmedFlyingRobotFrog;
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Classe utilisée pour permettre au joueur de remonter en arrière dans son tour du monde
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class LevelSelector : Singleton<LevelSelector>
    {
        private Dictionary<LevelEnum, bool> unlockedLevels;

        protected LevelSelector() { }

        internal bool isInitialized;

        /// <summary>
        /// Le panel du choix de niveau durant le jeu
        /// </summary>
        public GameObject uiSelectLevelPanel;
        /// <summary>
        /// Le bouton pour fermer le menu de sélection de niveau
        /// </summary>
        public Button uiBtnCloseSelectLevelPanel;
        /// <summary>
        /// 1er bouton du Grand Tour pour sélectionner un niveau
        /// </summary>
        public Button uiBtnSelectLevel01;
        /// <summary>
        /// 2e bouton du Grand Tour pour sélectionner un niveau
        /// </summary>
        public Button uiBtnSelectLevel02;
        /// <summary>
        /// 3e bouton du Grand Tour pour sélectionner un niveau
        /// </summary>
        public Button uiBtnSelectLevel03;
        /// <summary>
        /// 4e bouton du Grand Tour pour sélectionner un niveau
        /// </summary>
        public Button uiBtnSelectLevel04;
        /// <summary>
        /// 5e bouton du Grand Tour pour sélectionner un niveau
        /// </summary>
        public Button uiBtnSelectLevel05;
        /// <summary>
        /// 6e bouton du Grand Tour pour sélectionner un niveau
        /// </summary>
        public Button uiBtnSelectLevel06;
        /// <summary>
        /// 7e bouton du Grand Tour pour sélectionner un niveau
        /// </summary>
        public Button uiBtnSelectLevel07;
        /// <summary>
        /// 8e bouton du Grand Tour pour sélectionner un niveau
        /// </summary>
        public Button uiBtnSelectLevel08;
        /// <summary>
        /// lmage 1 du bouton de sélection du niveau
        /// </summary>
        public Image uiImgSelectLevel01;
        /// <summary>
        /// lmage 2 du bouton de sélection du niveau
        /// </summary>
        public Image uiImgSelectLevel02;
        /// <summary>
        /// lmage 3 du bouton du sélection du niveau
        /// </summary>
        public Image uiImgSelectLevel03;
        /// <summary>
        /// Image 4 du bouton de sélection du niveau
        /// </summary>
        public Image uiImgSelectLevel04;
        /// <summary>
        /// Image 5 du bouton de sélection du niveau
        /// </summary>
        public Image uiImgSelectLevel05;
        /// <summary>
        /// Image 6 du bouton du sélection du niveau
        /// </summary>
        public Image uiImgSelectLevel06;
        /// <summary>
        /// Image 7 du bouton du sélection du niveau
        /// </summary>
        public Image uiImgSelectLevel07;
        /// <summary>
        /// Image 8 du bouton de sélection du niveau
        /// </summary>
        public Image uiImgSelectLevel08;
        /// <summary>
        /// Bouton Unlock 1 pour sélectionner un niveaux du Grand Tour
        /// </summary>
        public Button uiBtnSelectLevel01Unlock;
        /// <summary>
        /// Bouton Unlock 2 pour sélectionner un niveaux du Grand Tour
        /// </summary>
        public Button uiBtnSelectLevel02Unlock;
        /// <summary>
        /// Bouton Unlock 3 pour sélectionner un niveaux du Grand Tour
        /// </summary>
        public Button uiBtnSelectLevel03Unlock;
        /// <summary>
        /// Bouton Unlock 4 pour sélectionner un niveaux du Grand Tour
        /// </summary>
        public Button uiBtnSelectLevel04Unlock;
        /// <summary>
        /// Bouton Unlock 5 pour sélectionner un niveaux du Grand Tour
        /// </summary>
        public Button uiBtnSelectLevel05Unlock;
        /// <summary>
        /// Bouton Unlock 6 pour sélectionner un niveaux du Grand Tour
        /// </summary>
        public Button uiBtnSelectLevel06Unlock;
        /// <summary>
        /// Bouton Unlock 7 pour sélectionner un niveaux du Grand Tour
        /// </summary>
        public Button uiBtnSelectLevel07Unlock;
        /// <summary>
        /// Bouton Unlock 8 pour sélectionner un niveaux du Grand Tour
        /// </summary>
        public Button uiBtnSelectLevel08Unlock;
        /// <summary>
        /// Texte du bouton Unlock 1 indiquant combien coûte le niveau 1
        /// </summary>
        public Text uiTxtBtnSelectLevel01Cost;
        /// <summary>
        /// Texte du bouton Unlock 2 indiquant combien coûte le niveau 2
        /// </summary>
        public Text uiTxtBtnSelectLevel02Cost;
        /// <summary>
        /// Texte du bouton Unlock 3 indiquant combien coûte le niveau 3
        /// </summary>
        public Text uiTxtBtnSelectLevel03Cost;
        /// <summary>
        /// Texte du bouton Unlock 4 indiquant combien coûte le niveau 4
        /// </summary>
        public Text uiTxtBtnSelectLevel04Cost;
        /// <summary>
        /// Texte du bouton Unlock 5 indiquant combien coûte le niveau 5
        /// </summary>
        public Text uiTxtBtnSelectLevel05Cost;
        /// <summary>
        /// Texte du bouton Unlock 6 indiquant combien coûte le niveau 6
        /// </summary>
        public Text uiTxtBtnSelectLevel06Cost;
        /// <summary>
        /// Texte du bouton Unlock 7 indiquant combien coûte le niveau 7
        /// </summary>
        public Text uiTxtBtnSelectLevel07Cost;
        /// <summary>
        /// Texte du bouton Unlock 8 indiquant combien coûte le niveau 8
        /// </summary>
        public Text uiTxtBtnSelectLevel08Cost;
        /// <summary>
        /// Bouton pour annuler le déblocage du niveau 1
        /// </summary>
        public Button uiBtnSelectLevel01Cancel;
        /// <summary>
        /// Bouton pour annuler le déblocage du niveau 2
        /// </summary>
        public Button uiBtnSelectLevel02Cancel;
        /// <summary>
        /// Bouton pour annuler le déblocage du niveau 3
        /// </summary>
        public Button uiBtnSelectLevel03Cancel;
        /// <summary>
        /// Bouton pour annuler le déblocage du niveau 4
        /// </summary>
        public Button uiBtnSelectLevel04Cancel;
        /// <summary>
        /// Bouton pour annuler le déblocage du niveau 5
        /// </summary>
        public Button uiBtnSelectLevel05Cancel;
        /// <summary>
        /// Bouton pour annuler le déblocage du niveau 6
        /// </summary>
        public Button uiBtnSelectLevel06Cancel;
        /// <summary>
        /// Bouton pour annuler le déblocage du niveau 7
        /// </summary>
        public Button uiBtnSelectLevel07Cancel;
        /// <summary>
        /// Bouton pour annuler le déblocage du niveau 8
        /// </summary>
        public Button uiBtnSelectLevel08Cancel;
        /// <summary>
        /// Texte du bouton Unlock du niveau 1, permet d'afficher "Cancel"
        /// </summary>
        public Text uiTxtBtnSelectLevel01Cancel;
        /// <summary>
        /// Texte du bouton Unlock du niveau 2, permet d'afficher "Cancel"
        /// </summary>
        public Text uiTxtBtnSelectLevel02Cancel;
        /// <summary>
        /// Texte du bouton Unlock du niveau 3, permet d'afficher "Cancel"
        /// </summary>
        public Text uiTxtBtnSelectLevel03Cancel;
        /// <summary>
        /// Texte du bouton Unlock du niveau 4, permet d'afficher "Cancel"
        /// </summary>
        public Text uiTxtBtnSelectLevel04Cancel;
        /// <summary>
        /// Texte du bouton Unlock du niveau 5, permet d'afficher "Cancel"
        /// </summary>
        public Text uiTxtBtnSelectLevel05Cancel;
        /// <summary>
        /// Texte du bouton Unlock du niveau 6, permet d'afficher "Cancel"
        /// </summary>
        public Text uiTxtBtnSelectLevel06Cancel;
        /// <summary>
        /// Texte du bouton Unlock du niveau 7, permet d'afficher "Cancel"
        /// </summary>
        public Text uiTxtBtnSelectLevel07Cancel;
        /// <summary>
        /// Texte du bouton Unlock du niveau 8, permet d'afficher "Cancel"
        /// </summary>
        public Text uiTxtBtnSelectLevel08Cancel;
        /// <summary>
        /// L'AssetBundle Unity contenant les textures des niveaux
        /// </summary>
        private AssetBundle uiAssetBundle;
        /// <summary>
        /// L'AssetBundle Unity contenant les images pour les verrous
        /// </summary>
        private AssetBundle spritesAssetBundle;
        /// <summary>
        /// Texture du niveau 1
        /// </summary>
        private Sprite level01sprite;
        /// <summary>
        /// Texture du niveau 2
        /// </summary>
        private Sprite level02sprite;
        /// <summary>
        /// Texture du niveau 3
        /// </summary>
        private Sprite level03sprite;
        /// <summary>
        /// Texture du niveau 4
        /// </summary>
        private Sprite level04sprite;
        /// <summary>
        /// Texture du niveau 5
        /// </summary>
        private Sprite level05sprite;
        /// <summary>
        /// Texture du niveau 6
        /// </summary>
        private Sprite level06sprite;
        /// <summary>
        /// Texture du niveau 7
        /// </summary>
        private Sprite level07sprite;
        /// <summary>
        /// Texture du niveau 8
        /// </summary>
        private Sprite level08sprite;
        /// <summary>
        /// Bouton faisant apparaitre les 2 boutons pour confirmer/infirmer le déblocage du niveau 1
        /// </summary>
        public Button uiBtnLevel01Cost;
        /// <summary>
        /// Bouton faisant apparaitre les 2 boutons pour confirmer/infirmer le déblocage du niveau 2
        /// </summary>
        public Button uiBtnLevel02Cost;
        /// <summary>
        /// Bouton faisant apparaitre les 2 boutons pour confirmer/infirmer le déblocage du niveau 3
        /// </summary>
        public Button uiBtnLevel03Cost;
        /// <summary>
        /// Bouton faisant apparaitre les 2 boutons pour confirmer/infirmer le déblocage du niveau 4
        /// </summary>
        public Button uiBtnLevel04Cost;
        /// <summary>
        /// Bouton faisant apparaitre les 2 boutons pour confirmer/infirmer le déblocage du niveau 5
        /// </summary>
        public Button uiBtnLevel05Cost;
        /// <summary>
        /// Bouton faisant apparaitre les 2 boutons pour confirmer/infirmer le déblocage du niveau 6
        /// </summary>
        public Button uiBtnLevel06Cost;
        /// <summary>
        /// Bouton faisant apparaitre les 2 boutons pour confirmer/infirmer le déblocage du niveau 7
        /// </summary>
        public Button uiBtnLevel07Cost;
        /// <summary>
        /// Bouton faisant apparaitre les 2 boutons pour confirmer/infirmer le déblocage du niveau 8
        /// </summary>
        public Button uiBtnLevel08Cost;
        /// <summary>
        /// Image en haut de l'écran du niveau 1; verrou verrouillé ou déverrouillé
        /// </summary>
        public Image uiImgLevel01LockedUnlocked;
        /// <summary>
        /// Image en haut de l'écran du niveau 2; verrou verrouillé ou déverrouillé
        /// </summary>
        public Image uiImgLevel02LockedUnlocked;
        /// <summary>
        /// Image en haut de l'écran du niveau 3; verrou verrouillé ou déverrouillé
        /// </summary>
        public Image uiImgLevel03LockedUnlocked;
        /// <summary>
        /// Image en haut de l'écran du niveau 4; verrou verrouillé ou déverrouillé
        /// </summary>
        public Image uiImgLevel04LockedUnlocked;
        /// <summary>
        /// Image en haut de l'écran du niveau 5; verrou verrouillé ou déverrouillé
        /// </summary>
        public Image uiImgLevel05LockedUnlocked;
        /// <summary>
        /// Image en haut de l'écran du niveau 6; verrou verrouillé ou déverrouillé
        /// </summary>
        public Image uiImgLevel06LockedUnlocked;
        /// <summary>
        /// Image en haut de l'écran du niveau 7; verrou verrouillé ou déverrouillé
        /// </summary>
        public Image uiImgLevel07LockedUnlocked;
        /// <summary>
        /// Image en haut de l'écran du niveau 8; verrou verrouillé ou déverrouillé
        /// </summary>
        public Image uiImgLevel08LockedUnlocked;
        /// <summary>
        /// Panel du niveau 1 permettant de sélectionner les niveaux de la to boutons subjacents servant à confirmer/infirmer
        /// </summary>
        public GameObject uiSelectLevel01OKCancelButtonsPanel;
        /// <summary>
        /// Panel du niveau 2 permettant de sélectionner les niveaux de la to boutons subjacents servant à confirmer/infirmer
        /// </summary>
        public GameObject uiSelectLevel02OKCancelButtonsPanel;
        /// <summary>
        /// Panel du niveau 3 permettant de sélectionner les niveaux de la to boutons subjacents servant à confirmer/infirmer
        /// </summary>
        public GameObject uiSelectLevel03OKCancelButtonsPanel;
        /// <summary>
        /// Panel du niveau 4 permettant de sélectionner les niveaux de la to boutons subjacents servant à confirmer/infirmer
        /// </summary>
        public GameObject uiSelectLevel04OKCancelButtonsPanel;
        /// <summary>
        /// Panel du niveau 5 permettant de sélectionner les niveaux de la to boutons subjacents servant à confirmer/infirmer
        /// </summary>
        public GameObject uiSelectLevel05OKCancelButtonsPanel;
        /// <summary>
        /// Panel du niveau 6 permettant de sélectionner les niveaux de la to boutons subjacents servant à confirmer/infirmer
        /// </summary>
        public GameObject uiSelectLevel06OKCancelButtonsPanel;
        /// <summary>
        /// Panel du niveau 7 permettant de sélectionner les niveaux de la to boutons subjacents servant à confirmer/infirmer
        /// </summary>
        public GameObject uiSelectLevel07OKCancelButtonsPanel;
        /// <summary>
        /// Panel du niveau 8 permettant de sélectionner les niveaux de la to boutons subjacents servant à confirmer/infirmer
        /// </summary>
        public GameObject uiSelectLevel08OKCancelButtonsPanel;
        /// <summary>
        /// Texture de l'encadrement autour du bouton en état "vérouillé"
        /// </summary>
        private Sprite lockedSprite;
        /// <summary>
        /// Texture de l'encadrement autour du bouton en état "dévérouillé"
        /// </summary>
        private Sprite unlockedSprite;
        /// <summary>
        /// Texture représentant une étoile (unité de monnaie interne) à afficher dans les boutons
        /// </summary>
        private Sprite starSprite;
        /// <summary>
        /// Permet de savoir combien d'étoiles il faut pour débloquer chaque livre
        /// </summary>
        private Dictionary<LevelEnum, int> nbStarsToUnlockLevel;
        /// <summary>
        /// Associe un LevelEnum à son image en haut de l'écran représentant le sprite d'état dévérouillé/vérouillé
        /// </summary>
        private Dictionary<LevelEnum, Image> allLockedUnlockedImages;
        /// <summary>
        /// Dictionnaire reliant le niveau au panel de boutons servant à confirmer/infirmer un nouvel achat de niveau
        /// </summary>
        private Dictionary<LevelEnum, GameObject> allBuyLevelPanels;
        /// <summary>
        /// Associe un niveau à un bouton pour le verrouiller/dévérouiller
        /// </summary>
        private Dictionary<LevelEnum, Button> allBuyLevelButtons;

        /// <summary>
        /// Panel pour marquer un achat de niveau qui va être fait. Comporte un cadre avec des couverles
        /// </summary>
        public GameObject uiShoppingCartPanel;
        /// <summary>
        /// Image au dessus du caddie pour montre ce qu'on s'apprête à payer
        /// </summary>
        public Image uiImgObjectToBuy;
        /// <summary>
        /// Texte en dessous du caddie affichant le montant coûté
        /// </summary>
        public Text uiTxtShoppingCart;
        /// <summary>
        /// Panel contenant les boutons OK et Cancel pour valider
        /// </summary>
        public GameObject BuyLevelButtonsLayout;
        /// <summary>
        /// Bouton OK pour valider l'achat et le déblocage d'un niveau
        /// </summary>
        public Button uiBtnOKBuyLevel;
        /// <summary>
        /// Bouton Cancel pour infirmer l'achat et le déblocage d'un niveau
        /// </summary>
        public Button uiBtnCancelBuyLevel;
        /// <summary>
        /// Dictionnaire permettant de savoir si le boss a été battu ou non
        /// </summary>
        private Dictionary<LevelEnum, bool> dictBeatenBosses;

        public Scrollbar scrbar;

        /// <summary>
        /// This is the index of the level the scrollbar is currently positioned for. Update
        /// compares it with the selected button so that it scrolls only when the level changes.
        /// </summary>
        private int selectedIndex;
        private Button selectedButton;

        /// <summary>
        /// Bouton du jeu facilitant le retour au Tour du Monde
        /// </summary>
        public Button uiBtnCurrentWorldTour;
        /// <summary>
        /// Bouton de fin d'étape menant à la sélection de niveau
        /// </summary>
        public Button uiBtnEndStageSelectLevel;

        /// <summary>
        /// These are the scrollbar positions for the eight level buttons, indexed by LevelEnum
        /// value (0 to 7). The array must keep one entry per level, because
        /// OnSelectLevelPanelEnable indexes it with the level number and Update indexes it with the
        /// LevelEnum values. The spacing is not even, so each value places its button in view
        /// rather than dividing the range evenly.
        /// </summary>
        private float[] scrollvalues = { 0f, 0.05f, 0.25f, 0.4f, 0.6f, 0.75f, 0.95f, 1f };

        public int playerId = 0; // The Rewired player id of this character
        private Player player; // The Rewired Player

        private void Awake()
        {
            // Get the Rewired Player object for this player.
            player = ReInput.players.GetPlayer(playerId);
        }

        internal int GetInitialLoadingEventsNumber()
        {
            // This is the number of ProgressOnLoad(1) calls this selector makes while loading: one
            // per LevelEnum value for the level sprites in Start, plus the two of Initialize. With
            // eight levels that is 8 + 2 = 10. Keep it in step with the number of ProgressOnLoad
            // calls in Start and Initialize, or the loading bar will not reach its end.
            return Enum.GetValues(typeof(LevelEnum)).Length + 2;
        }

        // Use this for initialization
        IEnumerator Start()
        {
            unlockedLevels = new Dictionary<LevelEnum, bool>(Enum.GetValues(typeof(LevelEnum)).Length);
            allLockedUnlockedImages = new Dictionary<LevelEnum, Image>();
            allBuyLevelPanels = new Dictionary<LevelEnum, GameObject>();
            allBuyLevelButtons = new Dictionary<LevelEnum, Button>();
            dictBeatenBosses = new Dictionary<LevelEnum, bool>();

            // Start runs as a coroutine so that it can wait for the loading helper, the stars
            // manager, the loading screen and the saved game manager to report isInitialized.
            // Without this wait the asset bundle lookups and the saved game restore below would
            // read singletons that are not ready yet.
            yield return new WaitUntil(() => Singleton<AssetsLoadingHelper>.Instance.isInitialized && Singleton<StarsManager>.Instance.isInitialized && Singleton<LoadingScreen>.Instance.isInitialized && Singleton<SavedGameManager>.Instance.isInitialized);

            uiAssetBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.ui);

            var level01spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level01");
            yield return new WaitUntil(() => level01spriteRQ.isDone);
            level01sprite = level01spriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            var level02spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level02");
            yield return new WaitUntil(() => level02spriteRQ.isDone);
            level02sprite = level02spriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            var level03spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level03");
            yield return new WaitUntil(() => level03spriteRQ.isDone);
            level03sprite = level03spriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            var level04spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level04");
            yield return new WaitUntil(() => level04spriteRQ.isDone);
            level04sprite = level04spriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            var level05spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level05");
            yield return new WaitUntil(() => level05spriteRQ.isDone);
            level05sprite = level05spriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            var level06spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level06");
            yield return new WaitUntil(() => level06spriteRQ.isDone);
            level06sprite = level06spriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            var level07spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level07");
            yield return new WaitUntil(() => level07spriteRQ.isDone);
            level07sprite = level07spriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            var level08spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level08");
            yield return new WaitUntil(() => level08spriteRQ.isDone);
            level08sprite = level08spriteRQ.asset as Sprite;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            spritesAssetBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sprites);

            var lockedSpriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("lock-locked");
            var unlockedSpriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("lock-unlocked");
            var starSpriteRQ = spritesAssetBundle.LoadAssetAsync<Sprite>("etoile");
            yield return new WaitUntil(() => lockedSpriteRQ.isDone && unlockedSpriteRQ.isDone && starSpriteRQ.isDone);
            lockedSprite = lockedSpriteRQ.asset as Sprite;
            unlockedSprite = unlockedSpriteRQ.asset as Sprite;
            starSprite = starSpriteRQ.asset as Sprite;

            uiBtnCloseSelectLevelPanel.onClick.AddListener(uiBtnCloseSelectLevelPanel_onClick);
            uiBtnSelectLevel01.onClick.AddListener(uiBtnSelectLevel01_onClick);
            uiBtnSelectLevel02.onClick.AddListener(uiBtnSelectLevel02_onClick);
            uiBtnSelectLevel03.onClick.AddListener(uiBtnSelectLevel03_onClick);
            uiBtnSelectLevel04.onClick.AddListener(uiBtnSelectLevel04_onClick);
            uiBtnSelectLevel05.onClick.AddListener(uiBtnSelectLevel05_onClick);
            uiBtnSelectLevel06.onClick.AddListener(uiBtnSelectLevel06_onClick);
            uiBtnSelectLevel07.onClick.AddListener(uiBtnSelectLevel07_onClick);
            uiBtnSelectLevel08.onClick.AddListener(uiBtnSelectLevel08_onClick);

            uiBtnLevel01Cost.onClick.AddListener(uiBtnLevel01Cost_onClick);
            uiBtnLevel02Cost.onClick.AddListener(uiBtnLevel02Cost_onClick);
            uiBtnLevel03Cost.onClick.AddListener(uiBtnLevel03Cost_onClick);
            uiBtnLevel04Cost.onClick.AddListener(uiBtnLevel04Cost_onClick);
            uiBtnLevel05Cost.onClick.AddListener(uiBtnLevel05Cost_onClick);
            uiBtnLevel06Cost.onClick.AddListener(uiBtnLevel06Cost_onClick);
            uiBtnLevel07Cost.onClick.AddListener(uiBtnLevel07Cost_onClick);
            uiBtnLevel08Cost.onClick.AddListener(uiBtnLevel08Cost_onClick);

            uiBtnSelectLevel01Unlock.onClick.AddListener(uiBtnSelectLevel01Unlock_onClick);
            uiBtnSelectLevel02Unlock.onClick.AddListener(uiBtnSelectLevel02Unlock_onClick);
            uiBtnSelectLevel03Unlock.onClick.AddListener(uiBtnSelectLevel03Unlock_onClick);
            uiBtnSelectLevel04Unlock.onClick.AddListener(uiBtnSelectLevel04Unlock_onClick);
            uiBtnSelectLevel05Unlock.onClick.AddListener(uiBtnSelectLevel05Unlock_onClick);
            uiBtnSelectLevel06Unlock.onClick.AddListener(uiBtnSelectLevel06Unlock_onClick);
            uiBtnSelectLevel07Unlock.onClick.AddListener(uiBtnSelectLevel07Unlock_onClick);
            uiBtnSelectLevel08Unlock.onClick.AddListener(uiBtnSelectLevel08Unlock_onClick);

            uiBtnSelectLevel01Cancel.onClick.AddListener(uiBtnSelectLevel01Cancel_onClick);
            uiBtnSelectLevel02Cancel.onClick.AddListener(uiBtnSelectLevel02Cancel_onClick);
            uiBtnSelectLevel03Cancel.onClick.AddListener(uiBtnSelectLevel03Cancel_onClick);
            uiBtnSelectLevel04Cancel.onClick.AddListener(uiBtnSelectLevel04Cancel_onClick);
            uiBtnSelectLevel05Cancel.onClick.AddListener(uiBtnSelectLevel05Cancel_onClick);
            uiBtnSelectLevel06Cancel.onClick.AddListener(uiBtnSelectLevel06Cancel_onClick);
            uiBtnSelectLevel07Cancel.onClick.AddListener(uiBtnSelectLevel07Cancel_onClick);
            uiBtnSelectLevel08Cancel.onClick.AddListener(uiBtnSelectLevel08Cancel_onClick);

            uiBtnCancelBuyLevel.onClick.AddListener(uiBtnCancelBuyLevel_onClick);
            uiBtnOKBuyLevel.onClick.AddListener(uiBtnOKBuyLevel_onClick);
            BuyLevelButtonsLayout.SetActive(false);

            Initialize();
        }

        internal void ClearUnlockedLevels()
        {
            unlockedLevels.Clear();
            // A reset leaves only the first level unlocked. For eight levels the string becomes
            // "10000000", and it goes through the normal restore path so the buttons are redrawn
            // to match.
            string onlyFirstElementUnlocked = string.Empty;
            for (int i = 0; i < Enum.GetValues(typeof(LevelEnum)).Length; i++)
            {
                if (i == 0)
                {
                    unlockedLevels.Add((LevelEnum)i, true);
                    onlyFirstElementUnlocked += "1";
                }
                else
                {
                    unlockedLevels.Add((LevelEnum)i, false);
                    onlyFirstElementUnlocked += "0";
                }
            }
            // The cost labels are written before the restore call redraws the buttons. This method
            // reads nbStarsToUnlockLevel, so it depends on Initialize having already run.
            SetUnlockButtonsTxtAccordingToStarsManager();
            RestoreUnlockedLevelsFromSavedGame(onlyFirstElementUnlocked);
        }

        internal void ClearBeatenBosses()
        {
            dictBeatenBosses.Clear();
            // Every boss is marked not beaten, which encodes as "00000000" for eight levels.
            // Because isBossBeaten gates IsLevelUnlockable, after this call only Level01 can be
            // unlocked.
            string defaultBossesBeaten = string.Empty;
            for (int i = 0; i < Enum.GetValues(typeof(LevelEnum)).Length; i++)
            {
                dictBeatenBosses.Add((LevelEnum)i, false);
                defaultBossesBeaten += "0";
            }
            RestoreBeatenBossesFromSavedGame(defaultBossesBeaten);
        }

        /// <summary>
        /// Valide le déblocage d'un niveau
        /// </summary>
        private void uiBtnOKBuyLevel_onClick()
        {
            // The OK button carries the level to buy in its DataTag value1, as a LevelEnum name
            // such as "Level03". Enum.Parse throws if that text is not a valid LevelEnum name.
            string value1String = uiBtnOKBuyLevel.GetComponent<DataTag>().value1;
            LevelEnum levelToUnlock = (LevelEnum)Enum.Parse(typeof(LevelEnum), value1String);
            Unlock(levelToUnlock);
            BuyLevelButtonsLayout.SetActive(false);
            uiShoppingCartPanel.SetActive(false);
        }

        /// <summary>
        /// Annule le déblocage d'un niveau
        /// </summary>
        private void uiBtnCancelBuyLevel_onClick()
        {
            BuyLevelButtonsLayout.SetActive(false);
            uiShoppingCartPanel.SetActive(false);
        }

        /// <summary>
        /// Permet de savoir combien d'étoiles il faut pour débloquer le niveau spécifié
        /// </summary>
        /// <param name="level">Le niveau que l'on désire débloquer</param>
        internal int GetHowManyStarsToUnlockLevel(LevelEnum level)
        {
            // The 50 is overwritten in every case, because TryGetValue assigns the out value even
            // on a miss, and on a miss that value is 0. So an unknown level, or a call made before
            // Initialize has filled the table, gives a cost of 0, not 50. Before Initialize the
            // dictionary is null and this call throws.
            int nbStarsMin = 50;
            nbStarsToUnlockLevel.TryGetValue(level, out nbStarsMin);
            return nbStarsMin;
        }

        /// <summary>
        /// Permet de savoir si le niveau à débloquer peut l'être ou non
        /// </summary>
        /// <param name="level">Le niveau que l'on désire débloquer</param>
        internal bool IsLevelUnlockable(LevelEnum level)
        {
            int nbStarsMin = 0;
            //Vérifie si le niveau est encore verrouillé, si le gameplayer a assez d'étoile et s'il a été capable de battre le boss du niveau précédent
            return nbStarsToUnlockLevel != null && nbStarsToUnlockLevel.TryGetValue(level, out nbStarsMin) && !Singleton<LevelSelector>.Instance.IsUnlocked(level) && Singleton<StarsManager>.Instance.GetNbStars() >= nbStarsMin
                && isBossBeaten(level - 1);
        }

        /// <summary>
        /// Affiche la zone en dessous du niveau permettant de confirmer/infirmer l'achat
        /// </summary>
        private void uiBtnLevel01Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level01);
        }

        /// <summary>
        /// Affiche la zone en dessous du niveau permettant de confirmer/infirmer l'achat
        /// </summary>
        private void uiBtnLevel02Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level02);
        }

        /// <summary>
        /// Affiche la zone en dessous du niveau permettant de confirmer/infirmer l'achat
        /// </summary>
        private void uiBtnLevel03Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level03);
        }

        /// <summary>
        /// Affiche la zone en dessous du niveau permettant de confirmer/infirmer l'achat
        /// </summary>
        private void uiBtnLevel04Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level04);
        }

        /// <summary>
        /// Affiche la zone en dessous du niveau permettant de confirmer/infirmer l'achat
        /// </summary>
        private void uiBtnLevel05Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level05);
        }

        /// <summary>
        /// Affiche la zone en dessous du niveau permettant de confirmer/infirmer l'achat
        /// </summary>
        private void uiBtnLevel06Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level06);
        }

        /// <summary>
        /// Affiche la zone en dessous du niveau permettant de confirmer/infirmer l'achat
        /// </summary>
        private void uiBtnLevel07Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level07);
        }

        /// <summary>
        /// Affiche la zone en dessous du niveau permettant de confirmer/infirmer l'achat
        /// </summary>
        private void uiBtnLevel08Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level08);
        }

        private void uiBtnSelectLevel01Unlock_onClick()
        {
            Unlock(LevelEnum.Level01);
        }

        private void uiBtnSelectLevel02Unlock_onClick()
        {
            Unlock(LevelEnum.Level02);
        }

        private void uiBtnSelectLevel03Unlock_onClick()
        {
            Unlock(LevelEnum.Level03);
        }

        private void uiBtnSelectLevel04Unlock_onClick()
        {
            Unlock(LevelEnum.Level04);
        }

        private void uiBtnSelectLevel05Unlock_onClick()
        {
            Unlock(LevelEnum.Level05);
        }

        private void uiBtnSelectLevel06Unlock_onClick()
        {
            Unlock(LevelEnum.Level06);
        }

        private void uiBtnSelectLevel07Unlock_onClick()
        {
            Unlock(LevelEnum.Level07);
        }

        private void uiBtnSelectLevel08Unlock_onClick()
        {
            Unlock(LevelEnum.Level08);
        }

        /// <summary>
        /// Closing a prompt gives focus back to its level button, which keeps keyboard and gamepad
        /// navigation inside the panel.
        /// </summary>
        private void uiBtnSelectLevel01Cancel_onClick()
        {
            uiSelectLevel01OKCancelButtonsPanel.SetActive(false);

            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel01.gameObject)
            {
                uiBtnSelectLevel01.Select();
                selectedButton = uiBtnSelectLevel01;
                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel01.gameObject);
            }
        }

        private void uiBtnSelectLevel02Cancel_onClick()
        {
            uiSelectLevel02OKCancelButtonsPanel.SetActive(false);

            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel02.gameObject)
            {
                uiBtnSelectLevel02.Select();
                selectedButton = uiBtnSelectLevel02;
                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel02.gameObject);
            }

        }

        private void uiBtnSelectLevel03Cancel_onClick()
        {
            uiSelectLevel03OKCancelButtonsPanel.SetActive(false);

            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel03.gameObject)
            {
                uiBtnSelectLevel03.Select();
                selectedButton = uiBtnSelectLevel03;
                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel03.gameObject);
            }
        }

        private void uiBtnSelectLevel04Cancel_onClick()
        {
            uiSelectLevel04OKCancelButtonsPanel.SetActive(false);

            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel04.gameObject)
            {
                uiBtnSelectLevel04.Select();
                selectedButton = uiBtnSelectLevel04;
                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel04.gameObject);
            }
        }

        private void uiBtnSelectLevel05Cancel_onClick()
        {
            uiSelectLevel05OKCancelButtonsPanel.SetActive(false);

            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel05.gameObject)
            {
                uiBtnSelectLevel05.Select();
                selectedButton = uiBtnSelectLevel05;
                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel05.gameObject);
            }
        }

        private void uiBtnSelectLevel06Cancel_onClick()
        {
            uiSelectLevel06OKCancelButtonsPanel.SetActive(false);

            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel06.gameObject)
            {
                uiBtnSelectLevel06.Select();
                selectedButton = uiBtnSelectLevel06;
                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel06.gameObject);
            }
        }

        private void uiBtnSelectLevel07Cancel_onClick()
        {
            uiSelectLevel07OKCancelButtonsPanel.SetActive(false);

            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel07.gameObject)
            {
                uiBtnSelectLevel07.Select();
                selectedButton = uiBtnSelectLevel07;
                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel07.gameObject);
            }
        }

        private void uiBtnSelectLevel08Cancel_onClick()
        {
            uiSelectLevel08OKCancelButtonsPanel.SetActive(false);

            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel08.gameObject)
            {
                uiBtnSelectLevel08.Select();
                selectedButton = uiBtnSelectLevel08;
                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel08.gameObject);
            }
        }

        /// <summary>
        /// Affiche les 2 boutons permettant de confirmer/infirmer le déblocage d'un niveau
        /// </summary>
        /// <param name="level">Le niveau que l'on désire débloquer</param>
        private void DisplayUnlockButtonsAnyLevel(LevelEnum level)
        {
            Button uiBtnSelectLevelUnlock = null;
            Text uiTxtBtnSelectLevelCancel = null;
            Button uiBtnSelectLevelCancel = null;
            GameObject uiSelectLevelOKCancelButtonsPanel = null;

            switch (level)
            {
                case LevelEnum.Level01:
                    {
                        uiBtnSelectLevelUnlock = uiBtnSelectLevel01Unlock;
                        uiTxtBtnSelectLevelCancel = uiTxtBtnSelectLevel01Cancel;
                        uiBtnSelectLevelCancel = uiBtnSelectLevel01Cancel;
                        uiSelectLevelOKCancelButtonsPanel = uiSelectLevel01OKCancelButtonsPanel;
                        break;
                    }
                case LevelEnum.Level02:
                    {
                        uiBtnSelectLevelUnlock = uiBtnSelectLevel02Unlock;
                        uiTxtBtnSelectLevelCancel = uiTxtBtnSelectLevel02Cancel;
                        uiBtnSelectLevelCancel = uiBtnSelectLevel02Cancel;
                        uiSelectLevelOKCancelButtonsPanel = uiSelectLevel02OKCancelButtonsPanel;
                        break;
                    }
                case LevelEnum.Level03:
                    {
                        uiBtnSelectLevelUnlock = uiBtnSelectLevel03Unlock;
                        uiTxtBtnSelectLevelCancel = uiTxtBtnSelectLevel03Cancel;
                        uiBtnSelectLevelCancel = uiBtnSelectLevel03Cancel;
                        uiSelectLevelOKCancelButtonsPanel = uiSelectLevel03OKCancelButtonsPanel;
                        break;
                    }
                case LevelEnum.Level04:
                    {
                        uiBtnSelectLevelUnlock = uiBtnSelectLevel04Unlock;
                        uiTxtBtnSelectLevelCancel = uiTxtBtnSelectLevel04Cancel;
                        uiBtnSelectLevelCancel = uiBtnSelectLevel04Cancel;
                        uiSelectLevelOKCancelButtonsPanel = uiSelectLevel04OKCancelButtonsPanel;
                        break;
                    }
                case LevelEnum.Level05:
                    {
                        uiBtnSelectLevelUnlock = uiBtnSelectLevel05Unlock;
                        uiTxtBtnSelectLevelCancel = uiTxtBtnSelectLevel05Cancel;
                        uiBtnSelectLevelCancel = uiBtnSelectLevel05Cancel;
                        uiSelectLevelOKCancelButtonsPanel = uiSelectLevel05OKCancelButtonsPanel;
                        break;
                    }
                case LevelEnum.Level06:
                    {
                        uiBtnSelectLevelUnlock = uiBtnSelectLevel06Unlock;
                        uiTxtBtnSelectLevelCancel = uiTxtBtnSelectLevel06Cancel;
                        uiBtnSelectLevelCancel = uiBtnSelectLevel06Cancel;
                        uiSelectLevelOKCancelButtonsPanel = uiSelectLevel06OKCancelButtonsPanel;
                        break;
                    }
                case LevelEnum.Level07:
                    {
                        uiBtnSelectLevelUnlock = uiBtnSelectLevel07Unlock;
                        uiTxtBtnSelectLevelCancel = uiTxtBtnSelectLevel07Cancel;
                        uiBtnSelectLevelCancel = uiBtnSelectLevel07Cancel;
                        uiSelectLevelOKCancelButtonsPanel = uiSelectLevel07OKCancelButtonsPanel;
                        break;
                    }
                case LevelEnum.Level08:
                    {
                        uiBtnSelectLevelUnlock = uiBtnSelectLevel08Unlock;
                        uiTxtBtnSelectLevelCancel = uiTxtBtnSelectLevel08Cancel;
                        uiBtnSelectLevelCancel = uiBtnSelectLevel08Cancel;
                        uiSelectLevelOKCancelButtonsPanel = uiSelectLevel08OKCancelButtonsPanel;
                        break;
                    }
            }

            //On cache au préalable tous les panneaux restants des autres niveaux
            HideAllSubButtons();
            //Affiche le panel du niveau correspondant avec les boutons pour valider/infirmer le déblocage
            if (IsLevelUnlockable(level))
            {
                uiBtnSelectLevelUnlock.gameObject.SetActive(true);

                uiTxtBtnSelectLevelCancel.text = Singleton<LocalizationManager>.Instance.GetLocalizedValue("BTN_CANCEL");
                uiBtnSelectLevelCancel.gameObject.SetActive(true);

                uiSelectLevelOKCancelButtonsPanel.SetActive(true);
                // When the level can be bought, focus goes to the Unlock button. Otherwise it goes
                // to the Cancel button, which shows the reasons, so a gamepad player can always
                // back out.
                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevelUnlock.gameObject)
                {
                    uiBtnSelectLevelUnlock.Select();
                    selectedButton = uiBtnSelectLevelUnlock;
                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevelUnlock.gameObject);
                }
            }
            else
            {
                uiBtnSelectLevelUnlock.gameObject.SetActive(false);

                uiTxtBtnSelectLevelCancel.text = string.Empty;

                // Each reason the level cannot be bought is shown on its own line: first the
                // previous boss, then the missing stars. The newline is added only when both
                // reasons apply. For example, with 120 stars and a cost of 200 the stars line asks
                // for 80 more.
                if (!isBossBeaten(level - 1))
                {
                    // The format argument is the level's own number, (int)level, which is one less
                    // than its display number. For Level03 this passes 2, so the boss message
                    // refers to the previous area's position.
                    uiTxtBtnSelectLevelCancel.text += string.Format(Singleton<LocalizationManager>.Instance.GetLocalizedValue("BTN_BEAT_PREVIOUS_AREA_BOSS"), (int)level);
                }
                // If the level is already unlocked, this branch is not reached from a locked
                // button. If the level is locked only because of the boss, only the boss line
                // appears.
                if (uiTxtBtnSelectLevelCancel.text != string.Empty && Singleton<StarsManager>.Instance.GetNbStars() < GetHowManyStarsToUnlockLevel(level))
                {
                    uiTxtBtnSelectLevelCancel.text += "\n";
                }
                if (Singleton<StarsManager>.Instance.GetNbStars() < GetHowManyStarsToUnlockLevel(level))
                {
                    uiTxtBtnSelectLevelCancel.text += string.Format(Singleton<LocalizationManager>.Instance.GetLocalizedValue("BTN_EARN_MORE_STARS"), GetHowManyStarsToUnlockLevel(level) - Singleton<StarsManager>.Instance.GetNbStars());
                }

                uiBtnSelectLevelCancel.gameObject.SetActive(true);

                uiSelectLevelOKCancelButtonsPanel.SetActive(true);
                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevelCancel.gameObject)
                {
                    uiBtnSelectLevelCancel.Select();
                    selectedButton = uiBtnSelectLevelCancel;
                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevelCancel.gameObject);
                }
            }
        }

        private bool isBossBeaten(LevelEnum level)
        {
            // A negative level means there is no previous area, which happens when the caller asks
            // about the level before Level01. It counts as beaten so that the first level is never
            // blocked. A level that is missing from the dictionary counts as not beaten.
            if (level < 0)
                return true;

            return dictBeatenBosses.ContainsKey(level) && dictBeatenBosses[level];
        }

        private void SelectAnyLevel_onClick(LevelEnum level)
        {
            // A locked level does nothing here. The button handlers route locked levels to the
            // purchase prompt instead.
            if (IsUnlocked(level))
            {
                // Training and tutorial modes are turned off before the jump, so the chosen area
                // starts as normal play. Training mode's coroutine is stopped and its speed is set
                // back to 1.
                if (Singleton<Deroulement>.Instance.trainingMode)
                {
                    Singleton<Deroulement>.Instance.StopCoroutine("DeroulerLeNiveauTraining");
                    Singleton<SceneManager>.Instance.MAJTrainingSpeedCoef(1);
                    Singleton<Deroulement>.Instance.trainingMode = false;
                }
                else if (Singleton<Deroulement>.Instance.tutorialMode)
                {
                    Singleton<Deroulement>.Instance.tutorialMode = false;
                    Singleton<Deroulement>.Instance.currentTuto = TutorialEnum.NONE;
                }

                Singleton<Deroulement>.Instance.StopBonus(BonusEnum.Bonus_001);
                Singleton<Deroulement>.Instance.StopBonus(BonusEnum.Bonus_002);
                Singleton<Deroulement>.Instance.StopBonus(BonusEnum.Bonus_003);

                // Time is set back to normal speed in case a pause or a bonus had changed it,
                // since the new level must start at speed 1.
                Time.timeScale = 1;
                Singleton<Deroulement>.Instance.currentTimeScale = 1;
                Singleton<Deroulement>.Instance.ResetLevelValues();

                // If the game has not started yet, choosing Level01 starts a new game the normal
                // way. Any other choice stops the running coroutines, releases bonuses and
                // opponents, and jumps straight to the first stage of the chosen area.
                if (level == LevelEnum.Level01 && !Singleton<Deroulement>.Instance.hasGameStarted)
                {
                    Singleton<Deroulement>.Instance.NouvellePartie(false, false);
                    Singleton<UIManager>.Instance.CacherMenu();
                    Singleton<RobotFrog>.Instance.ReinitFrog();
                }
                else
                {
                    Singleton<Deroulement>.Instance.StopAllCoroutines();
                    Singleton<Deroulement>.Instance.LiberateBonuses();
                    Singleton<Deroulement>.Instance.LiberateOpponents(true, null);
                    // The level number is built as the area index times ten plus one. For example,
                    // Level04 has index 3 and gives level 31, and stage is set to 1.
                    Singleton<Deroulement>.Instance.level = (int)level * 10 + 1;
                    Singleton<Deroulement>.Instance.stage = 1;

                    Singleton<Deroulement>.Instance.hasGameStarted = true;
                    Singleton<Deroulement>.Instance.jeuEnPause = false;
                    Singleton<Deroulement>.Instance.Reprendre();
                    Singleton<UIManager>.Instance.CacherMenu();
                    Singleton<RobotFrog>.Instance.ReinitFrog();
                    Singleton<Deroulement>.Instance.isLevelReady = true;

                    Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_THOU_SHALL_NOT_PASS");
                }
                // Progress is saved after every jump, whichever branch ran.
                Singleton<SavedGameManager>.Instance.StartCoroutine("SaveAvancement");

                Singleton<UIManager>.Instance.CacherMessageEtBouton();

                // The selection is cleared so that Update no longer tracks a level button after
                // the panel has gone.
                EventSystem.current.SetSelectedGameObject(null);
            }
        }

        private void uiBtnSelectLevel08_onClick()
        {
            if (IsUnlocked(LevelEnum.Level08))
            {
                SelectAnyLevel_onClick(LevelEnum.Level08);
            }
            else
            {
                DisplayUnlockButtonsAnyLevel(LevelEnum.Level08);
            }
        }

        private void uiBtnSelectLevel07_onClick()
        {
            if (IsUnlocked(LevelEnum.Level07))
            {
                SelectAnyLevel_onClick(LevelEnum.Level07);
            }
            else
            {
                DisplayUnlockButtonsAnyLevel(LevelEnum.Level07);
            }
        }

        /// <summary>
        /// Teleporte le jouer au niveau 6 si le niveau est dévérouillé. Affiche le choix question de débloquer le niveau si c'est pas le cas.
        /// </summary>
        private void uiBtnSelectLevel06_onClick()
        {
            if (IsUnlocked(LevelEnum.Level06))
            {
                SelectAnyLevel_onClick(LevelEnum.Level06);
            }
            else
            {
                DisplayUnlockButtonsAnyLevel(LevelEnum.Level06);
            }
        }

        /// <summary>
        /// Teleporte le jouer au niveau 5 si le niveau est dévérouillé. Affiche le choix question de débloquer le niveau si c'est pas le cas.
        /// </summary>
        private void uiBtnSelectLevel05_onClick()
        {
            if (IsUnlocked(LevelEnum.Level05))
            {
                SelectAnyLevel_onClick(LevelEnum.Level05);
            }
            else
            {
                DisplayUnlockButtonsAnyLevel(LevelEnum.Level05);
            }
        }

        /// <summary>
        /// Teleporte le jouer au niveau 4 si le niveau est dévérouillé. Affiche le choix question de débloquer le niveau si c'est pas le cas.
        /// </summary>
        private void uiBtnSelectLevel04_onClick()
        {
            if (IsUnlocked(LevelEnum.Level04))
            {
                SelectAnyLevel_onClick(LevelEnum.Level04);
            }
            else
            {
                DisplayUnlockButtonsAnyLevel(LevelEnum.Level04);
            }
        }

        /// <summary>
        /// Teleporte le jouer au niveau 3 si le niveau est dévérouillé. Affiche le choix question de débloquer le niveau si c'est pas le cas.
        /// </summary>
        private void uiBtnSelectLevel03_onClick()
        {
            if (IsUnlocked(LevelEnum.Level03))
            {
                SelectAnyLevel_onClick(LevelEnum.Level03);
            }
            else
            {
                DisplayUnlockButtonsAnyLevel(LevelEnum.Level03);
            }
        }

        /// <summary>
        /// Teleporte le jouer au niveau 2 si le niveau est dévérouillé. Affiche le choix question de débloquer le niveau si c'est pas le cas.
        /// </summary>
        private void uiBtnSelectLevel02_onClick()
        {
            if (IsUnlocked(LevelEnum.Level02))
            {
                SelectAnyLevel_onClick(LevelEnum.Level02);
            }
            else
            {
                DisplayUnlockButtonsAnyLevel(LevelEnum.Level02);
            }
        }

        /// <summary>
        /// Teleporte le jouer au niveau 1 si le niveau est dévérouillé. Affiche le choix question de débloquer le niveau si c'est pas le cas.
        /// </summary>
        private void uiBtnSelectLevel01_onClick()
        {
            //Le 1er niveau ne peut/doit pas être verrouillé, mais on le laisse au cas où dans le futur on le faisait quand même.
            if (IsUnlocked(LevelEnum.Level01))
            {
                SelectAnyLevel_onClick(LevelEnum.Level01);
            }
            else
            {
                DisplayUnlockButtonsAnyLevel(LevelEnum.Level01);
            }
        }

        /// <summary>
        /// Ferme le panel de sélection de niveau
        /// </summary>
        private void uiBtnCloseSelectLevelPanel_onClick()
        {
            // The open prompts are hidden before the panel closes, so none of them is still
            // showing when the panel opens again.
            HideAllSubButtons();
            uiSelectLevelPanel.SetActive(false);
        }

        /// <summary>
        /// Méthode interne qui initialise tout les était du gameplay du select level
        /// </summary>
        private void Initialize()
        {
            // These are the star costs, indexed by LevelEnum. Level01 costs 0, and the cost then
            // rises by 50 per area, from 100 for Level02 up to 400 for Level08. Unlock passes
            // these values to SubstractStars, so a level whose cost is 0 is always paid for as
            // long as the subtraction accepts 0.
            nbStarsToUnlockLevel = new Dictionary<LevelEnum, int>(8);
            nbStarsToUnlockLevel.Add(LevelEnum.Level01, 0);
            nbStarsToUnlockLevel.Add(LevelEnum.Level02, 100);
            nbStarsToUnlockLevel.Add(LevelEnum.Level03, 150);
            nbStarsToUnlockLevel.Add(LevelEnum.Level04, 200);
            nbStarsToUnlockLevel.Add(LevelEnum.Level05, 250);
            nbStarsToUnlockLevel.Add(LevelEnum.Level06, 300);
            nbStarsToUnlockLevel.Add(LevelEnum.Level07, 350);
            nbStarsToUnlockLevel.Add(LevelEnum.Level08, 400);

            string defaultUnlockedLevels = string.Empty;

            // Both dictionaries start with every level false, and their keys must run 0 to
            // Length-1 in order, because the string codecs and
            // SetButtonsColorAccordingToDictionary index them by position. The all-"0" strings
            // built here are only used when there is no saved game. Level01 is then unlocked
            // separately, further down.
            for (int i = 0; i < Enum.GetValues(typeof(LevelEnum)).Length; i++)
            {
                unlockedLevels.Add((LevelEnum)i, false);
                defaultUnlockedLevels += "0";
            }
            string defaultBossesBeaten = string.Empty;
            for (int i = 0; i < Enum.GetValues(typeof(LevelEnum)).Length; i++)
            {
                dictBeatenBosses.Add((LevelEnum)i, false);
                defaultBossesBeaten += "0";
            }

            SetUnlockButtonsTxtAccordingToStarsManager();

            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            // A saved game overrides the defaults. Without one, everything stays locked and no
            // boss is beaten. The Level01 check below then makes sure the starting area is open
            // either way.
            var arfgameSavedGame = Singleton<SavedGameManager>.Instance.GetLastRestoredSavedGame();
            if (arfgameSavedGame != null)
            {
                RestoreUnlockedLevelsFromSavedGame(arfgameSavedGame.unlockedLevels);
                RestoreBeatenBossesFromSavedGame(arfgameSavedGame.beatenBosses);
            }
            else
            {
                RestoreUnlockedLevelsFromSavedGame(defaultUnlockedLevels);
                RestoreBeatenBossesFromSavedGame(defaultBossesBeaten);
            }

            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

            //Le joueur débute avec le niveau 1 déjà débloqué
            if (!IsUnlocked(LevelEnum.Level01))
                Unlock(LevelEnum.Level01);

            // Other code waits on isInitialized. It is set only after the dictionaries, the costs
            // and the restored progress are all in place.
            isInitialized = true;
        }

        /// <summary>
        /// The string holds one character per level, in LevelEnum order. '1' means unlocked and any
        /// other character means locked. For example, "11000000" opens Level01 and Level02. A
        /// shorter string changes only the leading levels and leaves the rest as they were. A
        /// longer string adds keys beyond the enum, which would throw in the fixed Level01 to
        /// Level08 lookups only if those keys were missing. A null string throws.
        /// </summary>
        internal void RestoreUnlockedLevelsFromSavedGame(string unlockedLevelsAsString)
        {
            for (int i = 0; i < unlockedLevelsAsString.Length; i++)
            {
                if (unlockedLevels.ContainsKey((LevelEnum)i))
                {
                    unlockedLevels[(LevelEnum)i] = unlockedLevelsAsString[i] == '1';
                }
                else
                {
                    unlockedLevels.Add((LevelEnum)i, unlockedLevelsAsString[i] == '1');
                }
            }
            // The order here matters. The lock icons and the cost buttons are refreshed from the
            // restored dictionary, any open prompt is closed, and then the unlocked areas get
            // their artwork. Locked buttons keep whatever image they already had.
            SetButtonsLockImgAccordingToDictionary();
            SetButtonsCostLabelAccordingToDictionary();
            HideAllSubButtons();
            //On remet les bonnes couleurs au prochain démarrage
            SetLevelsButtonsImageAccordingToDictionary();
        }

        /// <summary>
        /// This uses the same one-character-per-level format as the unlocked levels string: '1'
        /// means the boss of that area is beaten. The button visuals are not refreshed here,
        /// because boss state only affects whether an area can be unlocked.
        /// </summary>
        internal void RestoreBeatenBossesFromSavedGame(string beatenBossesAsString)
        {
            for (int i = 0; i < beatenBossesAsString.Length; i++)
            {
                if (dictBeatenBosses.ContainsKey((LevelEnum)i))
                {
                    dictBeatenBosses[(LevelEnum)i] = beatenBossesAsString[i] == '1';
                }
                else
                {
                    dictBeatenBosses.Add((LevelEnum)i, beatenBossesAsString[i] == '1');
                }
            }
        }

        /// <summary>
        /// Cache tous les sous boutons des niveaux
        /// </summary>
        private void HideAllSubButtons()
        {
            uiSelectLevel01OKCancelButtonsPanel.gameObject.SetActive(false);
            uiSelectLevel02OKCancelButtonsPanel.gameObject.SetActive(false);
            uiSelectLevel03OKCancelButtonsPanel.gameObject.SetActive(false);
            uiSelectLevel04OKCancelButtonsPanel.gameObject.SetActive(false);
            uiSelectLevel05OKCancelButtonsPanel.gameObject.SetActive(false);
            uiSelectLevel06OKCancelButtonsPanel.gameObject.SetActive(false);
            uiSelectLevel07OKCancelButtonsPanel.gameObject.SetActive(false);
            uiSelectLevel08OKCancelButtonsPanel.gameObject.SetActive(false);
        }

        private void SetButtonsCostLabelAccordingToDictionary()
        {
            //Rend visible les bons boutons des niveaux (ceux verrouillés)
            uiBtnLevel01Cost.gameObject.SetActive(!unlockedLevels[LevelEnum.Level01]);
            uiBtnLevel02Cost.gameObject.SetActive(!unlockedLevels[LevelEnum.Level02]);
            uiBtnLevel03Cost.gameObject.SetActive(!unlockedLevels[LevelEnum.Level03]);
            uiBtnLevel04Cost.gameObject.SetActive(!unlockedLevels[LevelEnum.Level04]);
            uiBtnLevel05Cost.gameObject.SetActive(!unlockedLevels[LevelEnum.Level05]);
            uiBtnLevel06Cost.gameObject.SetActive(!unlockedLevels[LevelEnum.Level06]);
            uiBtnLevel07Cost.gameObject.SetActive(!unlockedLevels[LevelEnum.Level07]);
            uiBtnLevel08Cost.gameObject.SetActive(!unlockedLevels[LevelEnum.Level08]);
        }

        /// <summary>
        /// Dessine le sprite de lock dévérouillé/verouillé en haut des boutons du tour du monde
        /// </summary>
        private void SetButtonsLockImgAccordingToDictionary()
        {
            uiImgLevel01LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level01] ? unlockedSprite : lockedSprite;
            uiImgLevel02LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level02] ? unlockedSprite : lockedSprite;
            uiImgLevel03LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level03] ? unlockedSprite : lockedSprite;
            uiImgLevel04LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level04] ? unlockedSprite : lockedSprite;
            uiImgLevel05LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level05] ? unlockedSprite : lockedSprite;
            uiImgLevel06LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level06] ? unlockedSprite : lockedSprite;
            uiImgLevel07LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level07] ? unlockedSprite : lockedSprite;
            uiImgLevel08LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level08] ? unlockedSprite : lockedSprite;
        }

        /// <summary>
        /// Affiche le nombre d'étoiles nécessaires pour débloquer chaque niveaux de chaque livres
        /// </summary>
        private void SetUnlockButtonsTxtAccordingToStarsManager()
        {
            uiTxtBtnSelectLevel01Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level01).ToString();
            uiTxtBtnSelectLevel02Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level02).ToString();
            uiTxtBtnSelectLevel03Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level03).ToString();
            uiTxtBtnSelectLevel04Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level04).ToString();
            uiTxtBtnSelectLevel05Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level05).ToString();
            uiTxtBtnSelectLevel06Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level06).ToString();
            uiTxtBtnSelectLevel07Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level07).ToString();
            uiTxtBtnSelectLevel08Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level08).ToString();
        }

        /// <summary>
        /// Permet de savoir si le niveau est débloqué ou non
        /// </summary>
        /// <param name="level">Le niveau que l'on désire savoir si il est débloqué</param>
        internal bool IsUnlocked(LevelEnum level)
        {
            return unlockedLevels != null && unlockedLevels.ContainsKey(level) && unlockedLevels[level];
        }

        /// <summary>
        /// Débloque le niveau selon un type d'enum LevelEnum passé en paramètre
        /// </summary>
        /// <param name="level">Le niveau que l'on désire débloquer</param>
        internal void Unlock(LevelEnum level)
        {
            // A level that is not in the dictionary is ignored. The star cost is taken first. If
            // SubstractStars refuses, nothing changes, because both the visuals and the dictionary
            // update depend on costPayed. This method does not check the previous boss. That check
            // lives only in IsLevelUnlockable, so callers must go through it first.
            if (unlockedLevels.ContainsKey(level))
            {
                bool costPayed = false;

                switch (level)
                {
                    case LevelEnum.Level01:
                        {
                            costPayed = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level01));
                            if (costPayed)
                            {
                                uiSelectLevel01OKCancelButtonsPanel.gameObject.SetActive(false);
                                uiBtnLevel01Cost.gameObject.SetActive(false);
                                uiImgSelectLevel01.sprite = level01sprite;
                                uiImgLevel01LockedUnlocked.sprite = unlockedSprite;

                                uiBtnSelectLevel01.interactable = true;
                                // The selection is changed only when it would actually move, so
                                // the select events are not raised again for a button that is
                                // already selected. selectedButton is kept in step so that Update
                                // scrolls to this button.
                                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel01.gameObject)
                                {
                                    uiBtnSelectLevel01.Select();
                                    selectedButton = uiBtnSelectLevel01;
                                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel01.gameObject);
                                }
                            }
                            break;
                        }
                    case LevelEnum.Level02:
                        {
                            costPayed = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level02));
                            if (costPayed)
                            {
                                uiSelectLevel02OKCancelButtonsPanel.gameObject.SetActive(false);
                                uiBtnLevel02Cost.gameObject.SetActive(false);
                                uiImgSelectLevel02.sprite = level02sprite;
                                uiImgLevel02LockedUnlocked.sprite = unlockedSprite;

                                uiBtnSelectLevel02.interactable = true;
                                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel02.gameObject)
                                {
                                    uiBtnSelectLevel02.Select();
                                    selectedButton = uiBtnSelectLevel02;
                                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel02.gameObject);
                                }
                            }
                            break;
                        }
                    case LevelEnum.Level03:
                        {
                            costPayed = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level03));
                            if (costPayed)
                            {
                                uiSelectLevel03OKCancelButtonsPanel.gameObject.SetActive(false);
                                uiBtnLevel03Cost.gameObject.SetActive(false);
                                uiImgSelectLevel03.sprite = level03sprite;
                                uiImgLevel03LockedUnlocked.sprite = unlockedSprite;

                                uiBtnSelectLevel03.interactable = true;
                                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel03.gameObject)
                                {
                                    uiBtnSelectLevel03.Select();
                                    selectedButton = uiBtnSelectLevel03;
                                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel03.gameObject);
                                }

                            }
                            break;
                        }
                    case LevelEnum.Level04:
                        {
                            costPayed = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level04));
                            if (costPayed)
                            {
                                uiSelectLevel04OKCancelButtonsPanel.gameObject.SetActive(false);
                                uiBtnLevel04Cost.gameObject.SetActive(false);
                                uiImgSelectLevel04.sprite = level04sprite;
                                uiImgLevel04LockedUnlocked.sprite = unlockedSprite;

                                uiBtnSelectLevel04.interactable = true;
                                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel04.gameObject)
                                {
                                    uiBtnSelectLevel04.Select();
                                    selectedButton = uiBtnSelectLevel04;
                                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel04.gameObject);
                                }
                            }
                            break;
                        }
                    case LevelEnum.Level05:
                        {
                            costPayed = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level05));
                            if (costPayed)
                            {
                                uiSelectLevel05OKCancelButtonsPanel.gameObject.SetActive(false);
                                uiBtnLevel05Cost.gameObject.SetActive(false);
                                uiImgSelectLevel05.sprite = level05sprite;
                                uiImgLevel05LockedUnlocked.sprite = unlockedSprite;

                                uiBtnSelectLevel05.interactable = true;
                                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel05.gameObject)
                                {
                                    uiBtnSelectLevel05.Select();
                                    selectedButton = uiBtnSelectLevel05;
                                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel05.gameObject);
                                }
                            }
                            break;
                        }
                    case LevelEnum.Level06:
                        {
                            costPayed = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level06));
                            if (costPayed)
                            {
                                uiSelectLevel06OKCancelButtonsPanel.gameObject.SetActive(false);
                                uiBtnLevel06Cost.gameObject.SetActive(false);
                                uiImgSelectLevel06.sprite = level06sprite;
                                uiImgLevel06LockedUnlocked.sprite = unlockedSprite;

                                uiBtnSelectLevel06.interactable = true;
                                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel06.gameObject)
                                {
                                    uiBtnSelectLevel06.Select();
                                    selectedButton = uiBtnSelectLevel06;
                                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel06.gameObject);
                                }
                            }
                            break;
                        }
                    case LevelEnum.Level07:
                        {
                            costPayed = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level07));
                            if (costPayed)
                            {
                                uiSelectLevel07OKCancelButtonsPanel.gameObject.SetActive(false);
                                uiBtnLevel07Cost.gameObject.SetActive(false);
                                uiImgSelectLevel07.sprite = level07sprite;
                                uiImgLevel07LockedUnlocked.sprite = unlockedSprite;

                                uiBtnSelectLevel07.interactable = true;
                                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel07.gameObject)
                                {
                                    uiBtnSelectLevel07.Select();
                                    selectedButton = uiBtnSelectLevel07;
                                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel07.gameObject);
                                }
                            }
                            break;
                        }
                    case LevelEnum.Level08:
                        {
                            costPayed = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level08));
                            if (costPayed)
                            {
                                uiSelectLevel08OKCancelButtonsPanel.gameObject.SetActive(false);
                                uiBtnLevel08Cost.gameObject.SetActive(false);
                                uiImgSelectLevel08.sprite = level08sprite;
                                uiImgLevel08LockedUnlocked.sprite = unlockedSprite;

                                uiBtnSelectLevel08.interactable = true;
                                if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel08.gameObject)
                                {
                                    uiBtnSelectLevel08.Select();
                                    selectedButton = uiBtnSelectLevel08;
                                    EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel08.gameObject);
                                }
                            }
                            break;
                        }
                }

                //Débloque le niveau seulement si le joueur à assez d'étoiles pour le déblocage
                if (costPayed)
                {
                    // The dictionary is set to true only after payment succeeds, so the saved
                    // state never shows a level unlocked without its cost having been taken.
                    unlockedLevels[level] = true;
                    //On ne sauvegarde pas le tour du monde si il s'agit du premier niveau
                    if (level != LevelEnum.Level01)
                        Singleton<SavedGameManager>.Instance.StartCoroutine("SaveAvancement");
                }

            }
        }

        /// <summary>
        /// Unlocked areas are shown green and locked ones red. The loop counts by position, so it
        /// needs keys 0 to Count-1 to exist.
        /// </summary>
        internal void SetButtonsColorAccordingToDictionary()
        {
            for (int i = 0; i < unlockedLevels.Count; i++)
            {
                Color chosenColor = unlockedLevels[(LevelEnum)i] ? Color.green : Color.red;
                switch (i)
                {
                    case (int)LevelEnum.Level01:
                        {
                            Helpers.ChangeButtonColor(uiBtnSelectLevel01, chosenColor);
                            break;
                        }
                    case (int)LevelEnum.Level02:
                        {
                            Helpers.ChangeButtonColor(uiBtnSelectLevel02, chosenColor);
                            break;
                        }
                    case (int)LevelEnum.Level03:
                        {
                            Helpers.ChangeButtonColor(uiBtnSelectLevel03, chosenColor);
                            break;
                        }
                    case (int)LevelEnum.Level04:
                        {
                            Helpers.ChangeButtonColor(uiBtnSelectLevel04, chosenColor);
                            break;
                        }
                    case (int)LevelEnum.Level05:
                        {
                            Helpers.ChangeButtonColor(uiBtnSelectLevel05, chosenColor);
                            break;
                        }
                    case (int)LevelEnum.Level06:
                        {
                            Helpers.ChangeButtonColor(uiBtnSelectLevel06, chosenColor);
                            break;
                        }
                    case (int)LevelEnum.Level07:
                        {
                            Helpers.ChangeButtonColor(uiBtnSelectLevel07, chosenColor);
                            break;
                        }
                    case (int)LevelEnum.Level08:
                        {
                            Helpers.ChangeButtonColor(uiBtnSelectLevel08, chosenColor);
                            break;
                        }
                }//switch
            }//for
        }

        /// <summary>
        /// Each level button is interactable exactly when its level is unlocked.
        /// </summary>
        internal void SetLevelsButtonsInteractableAccordingToDictionary()
        {
            uiBtnSelectLevel01.interactable = IsUnlocked(LevelEnum.Level01);
            uiBtnSelectLevel02.interactable = IsUnlocked(LevelEnum.Level02);
            uiBtnSelectLevel03.interactable = IsUnlocked(LevelEnum.Level03);
            uiBtnSelectLevel04.interactable = IsUnlocked(LevelEnum.Level04);
            uiBtnSelectLevel05.interactable = IsUnlocked(LevelEnum.Level05);
            uiBtnSelectLevel06.interactable = IsUnlocked(LevelEnum.Level06);
            uiBtnSelectLevel07.interactable = IsUnlocked(LevelEnum.Level07);
            uiBtnSelectLevel08.interactable = IsUnlocked(LevelEnum.Level08);
        }

        internal void SetLevelsButtonsImageAccordingToDictionary()
        {
            if (IsUnlocked(LevelEnum.Level01))
                uiImgSelectLevel01.sprite = level01sprite;
            if (IsUnlocked(LevelEnum.Level02))
                uiImgSelectLevel02.sprite = level02sprite;
            if (IsUnlocked(LevelEnum.Level03))
                uiImgSelectLevel03.sprite = level03sprite;
            if (IsUnlocked(LevelEnum.Level04))
                uiImgSelectLevel04.sprite = level04sprite;
            if (IsUnlocked(LevelEnum.Level05))
                uiImgSelectLevel05.sprite = level05sprite;
            if (IsUnlocked(LevelEnum.Level06))
                uiImgSelectLevel06.sprite = level06sprite;
            if (IsUnlocked(LevelEnum.Level07))
                uiImgSelectLevel07.sprite = level07sprite;
            if (IsUnlocked(LevelEnum.Level08))
                uiImgSelectLevel08.sprite = level08sprite;
        }

        /// <summary>
        /// Marque la clé représentant le niveau à true dans le dictionnaire contenant un boolean pour savoir si on a dejà fait battre le levelBoss ou pas
        /// </summary>
        /// <param name="level">Le niveau à marquer à true</param>
        internal void SetBossIsBeaten(LevelEnum level)
        {
            // Marking a boss as beaten saves right away, so a level that later becomes unlockable
            // survives a restart. The indexer adds the key if it is missing.
            dictBeatenBosses[level] = true;
            Singleton<SavedGameManager>.Instance.StartCoroutine("SaveAvancement");
        }

        /// <summary>
        /// This gives one character per level in LevelEnum order, the format that
        /// RestoreUnlockedLevelsFromSavedGame reads back. It relies on the keys being contiguous
        /// from 0.
        /// </summary>
        internal string GetUnlockedLevelsAsString()
        {
            string result = string.Empty;
            for (int i = 0; i < unlockedLevels.Count; i++)
            {
                result += unlockedLevels[(LevelEnum)i] ? "1" : "0";
            }
            return result;
        }

        /// <summary>
        /// This uses the same positional format as the unlocked levels string and is read back by
        /// RestoreBeatenBossesFromSavedGame.
        /// </summary>
        internal string GetBeatenBossesAsString()
        {
            string result = string.Empty;
            for (int i = 0; i < dictBeatenBosses.Count; i++)
            {
                result += dictBeatenBosses[(LevelEnum)i] ? "1" : "0";
            }
            return result;
        }

        /// <summary>
        /// Méthode utilisée pour le débloque intégral dans les options du menu
        /// </summary>
        internal int GetHowManyUnlockedLevels()
        {
            // This counts the unlocked entries. After initialization Level01 is always included,
            // so the result is at least 1.
            return unlockedLevels.Count(x => x.Value);
        }

        internal void OnSelectLevelPanelEnable()
        {
            // The loop walks from the last level down to the first, so the panel opens on the
            // highest unlocked level. If a still-locked level higher up can already be bought, its
            // unlock prompt opens instead. The method returns at the first match. If nothing is
            // unlocked and nothing can be bought, the scrollbar and the selection are left
            // unchanged.
            for (int i = Enum.GetValues(typeof(LevelEnum)).Length - 1; i >= 0; i--)
            {
                //On affiche en partant du dernier afficher
                if (IsUnlocked((LevelEnum)i))
                {
                    switch (i)
                    {
                        case (int)LevelEnum.Level08:
                            scrbar.value = scrollvalues[i];
                            selectedIndex = i;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel08.gameObject)
                            {
                                uiBtnSelectLevel08.Select();
                                selectedButton = uiBtnSelectLevel08;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel08.gameObject);
                            }
                            return;
                        case (int)LevelEnum.Level07:
                            scrbar.value = scrollvalues[i];
                            selectedIndex = i;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel07.gameObject)
                            {
                                uiBtnSelectLevel07.Select();
                                selectedButton = uiBtnSelectLevel07;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel07.gameObject);
                            }
                            return;
                        case (int)LevelEnum.Level06:
                            scrbar.value = scrollvalues[i];
                            selectedIndex = i;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel06.gameObject)
                            {
                                uiBtnSelectLevel06.Select();
                                selectedButton = uiBtnSelectLevel06;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel06.gameObject);
                            }
                            return;
                        case (int)LevelEnum.Level05:
                            scrbar.value = scrollvalues[i];
                            selectedIndex = i;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel05.gameObject)
                            {
                                uiBtnSelectLevel05.Select();
                                selectedButton = uiBtnSelectLevel05;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel05.gameObject);
                            }
                            return;
                        case (int)LevelEnum.Level04:
                            scrbar.value = scrollvalues[i];
                            selectedIndex = i;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel04.gameObject)
                            {
                                uiBtnSelectLevel04.Select();
                                selectedButton = uiBtnSelectLevel04;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel04.gameObject);
                            }
                            return;
                        case (int)LevelEnum.Level03:
                            scrbar.value = scrollvalues[i];
                            selectedIndex = i;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel03.gameObject)
                            {
                                uiBtnSelectLevel03.Select();
                                selectedButton = uiBtnSelectLevel03;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel03.gameObject);
                            }
                            return;
                        case (int)LevelEnum.Level02:
                            scrbar.value = scrollvalues[i];
                            selectedIndex = i;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel02.gameObject)
                            {
                                uiBtnSelectLevel02.Select();
                                selectedButton = uiBtnSelectLevel02;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel02.gameObject);
                            }
                            return;
                        case (int)LevelEnum.Level01:
                            scrbar.value = scrollvalues[i];
                            selectedIndex = i;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel01.gameObject)
                            {
                                uiBtnSelectLevel01.Select();
                                selectedButton = uiBtnSelectLevel01;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel01.gameObject);
                            }
                            return;
                        // The default case can only be reached if LevelEnum has more than eight
                        // values. In that case the code falls back to the first button and the
                        // first scroll position.
                        default:
                            scrbar.value = scrollvalues[(int)LevelEnum.Level01];
                            selectedIndex = (int)LevelEnum.Level01;
                            if (EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel01.gameObject)
                            {
                                uiBtnSelectLevel01.Select();
                                selectedButton = uiBtnSelectLevel01;
                                EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel01.gameObject);
                            }
                            return;
                    }
                }
                else if (!IsUnlocked((LevelEnum)i) && IsLevelUnlockable((LevelEnum)i))
                {
                    scrbar.value = scrollvalues[i];
                    selectedIndex = i;
                    DisplayUnlockButtonsAnyLevel((LevelEnum)i);
                    return;
                }
            }
        }

        //Update is called once per frame
        void Update()
        {
            if (uiSelectLevelPanel.activeSelf)
            {
                // Each branch scrolls only when the selected button has changed to a different
                // level than the one recorded in selectedIndex, so the bar is not reset every
                // frame. The checks match by button reference, so a sub-button of a level such as
                // Unlock or Cancel does not scroll here.
                if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel01 && selectedIndex != (int)LevelEnum.Level01)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level01];
                    selectedIndex = (int)LevelEnum.Level01;
                }
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel02 && selectedIndex != (int)LevelEnum.Level02)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level02];
                    selectedIndex = (int)LevelEnum.Level02;
                }
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel03 && selectedIndex != (int)LevelEnum.Level03)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level03];
                    selectedIndex = (int)LevelEnum.Level03;
                }
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel04 && selectedIndex != (int)LevelEnum.Level04)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level04];
                    selectedIndex = (int)LevelEnum.Level04;
                }
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel05 && selectedIndex != (int)LevelEnum.Level05)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level05];
                    selectedIndex = (int)LevelEnum.Level05;
                }
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel06 && selectedIndex != (int)LevelEnum.Level06)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level06];
                    selectedIndex = (int)LevelEnum.Level06;
                }
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel07 && selectedIndex != (int)LevelEnum.Level07)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level07];
                    selectedIndex = (int)LevelEnum.Level07;
                }
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel08 && selectedIndex != (int)LevelEnum.Level08)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level08];
                    selectedIndex = (int)LevelEnum.Level08;
                }
                else if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
                {
                    Button newSelectedButton = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
                    if (selectedButton == null || (newSelectedButton != null && newSelectedButton != selectedButton))
                    {
                        selectedButton = newSelectedButton;
                    }
                }

                // Cancel acts in two steps. While a level button is selected, it closes the whole
                // panel and gives focus back to the button that opened it: the world tour button
                // when the menu is open, otherwise the end-of-stage button. While a sub-button is
                // selected, it closes only the open prompt.
                if (player.GetButtonDown("UICancel") || Input.GetKeyDown(KeyCode.Escape))
                {
                    if (selectedButton == uiBtnSelectLevel01 || selectedButton == uiBtnSelectLevel02 || selectedButton == uiBtnSelectLevel03 || selectedButton == uiBtnSelectLevel04 || selectedButton == uiBtnSelectLevel05 || selectedButton == uiBtnSelectLevel06 || selectedButton == uiBtnSelectLevel07 || selectedButton == uiBtnSelectLevel08)
                    {
                        uiSelectLevelPanel.gameObject.SetActive(false);
                        if (Singleton<UIManager>.Instance.isMenuOpen)
                        {
                            if (EventSystem.current.currentSelectedGameObject != uiBtnCurrentWorldTour.gameObject)
                            {
                                uiBtnCurrentWorldTour.Select();
                                EventSystem.current.SetSelectedGameObject(uiBtnCurrentWorldTour.gameObject);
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
                    else
                    {
                        // Only the first active prompt is closed. HideAllSubButtons keeps at most
                        // one open, so checking them in order from Level01 to Level08 is enough.
                        if(uiSelectLevel01OKCancelButtonsPanel.activeSelf) {
                            uiBtnSelectLevel01Cancel_onClick();
                        } else if (uiSelectLevel02OKCancelButtonsPanel.activeSelf) {
                            uiBtnSelectLevel02Cancel_onClick();
                        } else if (uiSelectLevel03OKCancelButtonsPanel.activeSelf) {
                            uiBtnSelectLevel03Cancel_onClick();
                        } else if (uiSelectLevel04OKCancelButtonsPanel.activeSelf) {
                            uiBtnSelectLevel04Cancel_onClick();
                        } else if (uiSelectLevel05OKCancelButtonsPanel.activeSelf) {
                            uiBtnSelectLevel05Cancel_onClick();
                        } else if (uiSelectLevel06OKCancelButtonsPanel.activeSelf) {
                            uiBtnSelectLevel06Cancel_onClick();
                        } else if (uiSelectLevel07OKCancelButtonsPanel.activeSelf) {
                            uiBtnSelectLevel07Cancel_onClick();
                        } else if (uiSelectLevel08OKCancelButtonsPanel.activeSelf) {
                            uiBtnSelectLevel08Cancel_onClick();
                        }
                    }

                }
            }
        }
    }
}
