// The scene's layout as the Unity scene would hold it: which object sits under which, and which
// start hidden. Read by SceneBuilder.
using System.Collections.Generic;

namespace FenviTor.ArmedFlyingRobotFrog.Example
{
    internal static class SceneLayout
    {
        // child object name -> parent object name. Roots: "Canvas" (every UI object ultimately),
        // or no entry (world objects such as the frog, the camera, templates, managers).
        // Sibling order = insertion order; it matters where GetComponentInChildren picks the first match.
        internal static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
        {
            // Top-level UI panels: each is shown/hidden on its own (UIManager.cs:301-365 CacherMenuPanels/AfficherMenu, Deroulement.cs:1434-1500 Escape).
            { "uiMenuPanel", "Canvas" }, { "titleLayout", "Canvas" }, { "uiGameTitle", "Canvas" },
            { "uiFenviTorLoadingPanel", "Canvas" }, { "uiBtnFenviTor", "Canvas" }, { "uiTxtVersion", "Canvas" },
            { "uiGameModesPanel", "Canvas" }, { "uiTutorialSelectionPanel", "Canvas" }, { "uiInfoPanel", "Canvas" },
            { "uiOptionsPanel", "Canvas" }, { "uiWipeDataPanel", "Canvas" }, { "uiConfirmWipeDataPanel", "Canvas" },
            { "uiBarPanel", "Canvas" }, { "bonusBarPanel", "Canvas" }, { "uiBonusBarPanel", "Canvas" }, { "uiArmesBarPanel", "Canvas" },
            { "uiProgressionSlider", "Canvas" }, { "uiBtnPause", "uiBarPanel" }, { "uiBtnReloadTraining", "Canvas" }, { "uiBtnStopTraining", "Canvas" },
            { "uiBtnTrainingMessagePanel", "Canvas" }, { "uiNbTotalEtoilesPanel", "Canvas" },
            { "barreDeVieContainer", "Canvas" }, { "barreDeFureurContainer", "Canvas" },
            { "uiMessagePanel", "Canvas" }, { "uiMessagePanelRectTransform", "Canvas" }, { "bossStarsX3", "Canvas" },
            { "uiSelectLevelPanel", "Canvas" }, { "uiShoppingCartPanel", "Canvas" }, { "uiArsenalPanel", "Canvas" }, { "uiTxtStarsLeft", "uiArsenalPanel" },
            { "uiStuffCategoriesPanel", "Canvas" }, { "uiStuffListPanel", "Canvas" }, { "uiConfirmEquipStuffPanel", "Canvas" },
            { "slider", "uiArsenalLaboPanel" }, { "uiImgStuffToEquipVisual", "uiArsenalLaboPanel" },
            { "uiGamePadPanel", "Canvas" }, { "bulleBD", "Canvas" }, { "canvasMenu", "Canvas" },

            // Main menu buttons: Deroulement.cs:78 (uiMenuPanel "gérer l'affichage des boutons"); AfficherMenu focuses Reprendre/CurrentWorldTour (UIManager.cs:347-359);
            // Escape with the menu open refocuses uiBtnInfo/uiBtnArsenalPanel/uiBtnOptions (Deroulement.cs:1441,1467,1493).
            { "uiBtnReprendre", "uiMenuPanel" }, { "uiBtnCurrentWorldTour", "uiMenuPanel" }, { "uiBtnNouvellePartie", "uiMenuPanel" },
            { "uiBtnArsenalPanel", "uiMenuPanel" }, { "uiBtnOptions", "uiMenuPanel" }, { "uiBtnInfo", "uiMenuPanel" }, { "uiBtnQuitter", "uiMenuPanel" },
            // Resume icon swapped with the button (UIManager.cs:783-809).
            { "uiBtnReprendreIcone", "uiBtnReprendre" },

            // Loading panel hidden when loading ends (Deroulement.cs:613); the slider's handle image (LoadingScreen.cs:11,86).
            { "loadingSlider", "uiFenviTorLoadingPanel" }, { "uiTxtVersionFromLoadingCanvas", "uiFenviTorLoadingPanel" },
            { "handleImg", "loadingSlider" },

            // Game modes panel opened by Nouvelle partie, closed by its close button (Deroulement.cs:879-885, 869-872).
            { "uiBtnTraining", "uiGameModesPanel" }, { "uiBtnTutorial", "uiGameModesPanel" }, { "uiBtnCloseGameModesPanel", "uiGameModesPanel" },
            // Tutorial selection panel opened by uiBtnTutorial (Deroulement.cs:803-806, 714-718).
            { "uiBtnCommonBasicsTutorial", "uiTutorialSelectionPanel" }, { "uiBtnBonusesTutorial", "uiTutorialSelectionPanel" },
            { "uiBtnCloseTutorialSelectionPanel", "uiTutorialSelectionPanel" },
            // Info panel (Deroulement.cs:844-870). It also needs an unnamed Scrollbar child (see notes).
            { "uiBtnReadManual", "uiInfoPanel" }, { "uiBtnCloseInfoPanel", "uiInfoPanel" },

            // Options panel: opening it selects uiBtnSound (Deroulement.cs:685-691); with it open, focus defaults to uiBtnRewiredRemapper (Deroulement.cs:1399-1405);
            // closing the wipe panel refocuses uiBtnCleanData (SavedGameManager.cs:133-139).
            { "uiBtnSound", "uiOptionsPanel" }, { "uiBtnRewiredRemapper", "uiOptionsPanel" }, { "uiBtnToggleVibration", "uiOptionsPanel" },
            { "uiBtnCleanData", "uiOptionsPanel" }, { "uiBtnCloseOptionsPanel", "uiOptionsPanel" },
            // Sound on/off icon of the sound button (UIManager.cs:771-781).
            { "soundIcon", "uiBtnSound" },

            // Wipe data panel: first Button under uiWipeDataPanelLayout gets focus, uiBtnWipeSettings first (SavedGameManager.cs:116-127, 164).
            { "uiWipeDataPanelLayout", "uiWipeDataPanel" }, { "uiBtnCloseWipeDataPanel", "uiWipeDataPanel" },
            { "uiBtnWipeSettings", "uiWipeDataPanelLayout" }, { "uiBtnWipeSavedGame", "uiWipeDataPanelLayout" },
            // Confirm wipe panel: tag, text and icon filled before it is shown (SavedGameManager.cs:207-233, 144-205).
            { "uiConfirmWipeDataPanelDatatag", "uiConfirmWipeDataPanel" }, { "whatToWipeImg", "uiConfirmWipeDataPanel" },
            { "uiTxtConfirmWipeDataPanel", "uiConfirmWipeDataPanel" },
            { "uiBtnOKConfirmWipeData", "uiConfirmWipeDataPanel" }, { "uiBtnCancelConfirmWipeData", "uiConfirmWipeDataPanel" },

            // Game bar: level/score panels "dans la barre" (UIManager.cs:36-39), mode icon beside the level panel (UIManager.cs:741), button named InUIBar.
            { "uiBarModeIconImage", "uiBarPanel" }, { "uiBarNiveauPanel", "uiBarPanel" }, { "uiBarScorePanel", "uiBarPanel" },
            { "uiBtnControlMapMentionInUIBar", "uiBarPanel" },
            // Level label of the level panel (Deroulement.cs:2225-2226).
            { "uiTextNiveau", "uiBarNiveauPanel" }, { "uiTextNiveau_surligne", "uiBarNiveauPanel" },
            // Tutorial step buttons shown with the training message panel (UIManager.cs:402-409).
            { "uiBtnTrainingPreviousStep", "uiBtnTrainingMessagePanel" }, { "uiBtnTrainingNextStep", "uiBtnTrainingMessagePanel" },

            // Bonus bar holds the bonus buttons (Deroulement.cs:84 "gérer l'affichage des boutons des bonus").
            { "uiBtnBonus1", "uiBonusBarPanel" }, { "uiBtnBonus2", "uiBonusBarPanel" }, { "uiBtnBonus3", "uiBonusBarPanel" }, { "uiBtnBonus4", "uiBonusBarPanel" },
            // Count, icon and timer fill of each bonus button (Deroulement.cs:1705-1800 MajBonusesButtons, AnimateTimer1-4, uiBtnBonusN_onClick).
            { "uiTextBtnBonus1", "uiBtnBonus1" }, { "iconBtnBonus1", "uiBtnBonus1" }, { "timerBtnBonus1", "uiBtnBonus1" },
            { "uiTextBtnBonus2", "uiBtnBonus2" }, { "iconBtnBonus2", "uiBtnBonus2" }, { "timerBtnBonus2", "uiBtnBonus2" },
            { "uiTextBtnBonus3", "uiBtnBonus3" }, { "iconBtnBonus3", "uiBtnBonus3" }, { "timerBtnBonus3", "uiBtnBonus3" },
            { "uiTextBtnBonus4", "uiBtnBonus4" }, { "iconBtnBonus4", "uiBtnBonus4" }, { "timerBtnBonus4", "uiBtnBonus4" },
            // Weapons bar ("Armes bar panel", UIManager.cs:62) holds the weapon buttons; icon and ammo text per button (MunitionsManager.cs:18-32, 534-541).
            { "uiBtnArme001", "uiArmesBarPanel" }, { "uiBtnArme002", "uiArmesBarPanel" }, { "uiBtnArme003", "uiArmesBarPanel" },
            { "uiBtnArme004", "uiArmesBarPanel" }, { "uiBtnArme005", "uiArmesBarPanel" },
            { "uiIconBtnArme001", "uiBtnArme001" }, { "uiTxtBtnArme001", "uiBtnArme001" }, { "uiIconBtnArme002", "uiBtnArme002" }, { "uiTxtBtnArme002", "uiBtnArme002" },
            { "uiIconBtnArme003", "uiBtnArme003" }, { "uiTxtBtnArme003", "uiBtnArme003" }, { "uiIconBtnArme004", "uiBtnArme004" }, { "uiTxtBtnArme004", "uiBtnArme004" },
            { "uiIconBtnArme005", "uiBtnArme005" }, { "uiTxtBtnArme005", "uiBtnArme005" },
            // Life and fury bars inside their containers, toggled as a whole (UIManager.cs:332-333, 436-437; RobotFrog.cs:88-90, 570-578).
            { "BarreDeVie", "barreDeVieContainer" }, { "BarreDeFureur", "barreDeFureurContainer" }, { "uiBtnBarreFureur", "barreDeFureurContainer" },
            // Star total label and its fitter (StarsManager.cs:447-457).
            { "uiTxtNbTotalEtoiles", "uiNbTotalEtoilesPanel" }, { "uiTxtNbTotalEtoiles_surligne", "uiNbTotalEtoilesPanel" },
            { "uiTxtNbTotalEtoilesFitter", "uiNbTotalEtoilesPanel" },

            // Message panel: text set then panel shown (UIManager.cs:513-528, 574-608); end-level buttons checked through uiEndLevelButtons (Deroulement.cs:3340-3354).
            { "uiTxtMessage", "uiMessagePanel" }, { "uiTxtMessage_surligne", "uiMessagePanel" }, { "uiEndLevelButtons", "uiMessagePanel" },
            { "uiBtnNextOrReload", "uiEndLevelButtons" }, { "uiBtnEndStageSelectLevel", "uiEndLevelButtons" },
            { "uiBtnEndLevelArsenalPanel", "uiEndLevelButtons" }, { "uiBtnEndLevelArsenal", "uiEndLevelButtons" },
            // Label and icon of the Next/Reload button (UIManager.cs:477, 811-821).
            { "uiTxtBtnNextOrReload", "uiBtnNextOrReload" }, { "btnNextOrReloadIcon", "uiBtnNextOrReload" },
            // Star panels "dans le panel message" (UIManager.cs:40-43) and their stars (Deroulement.cs:3044-3193); score gauge shown with them (Deroulement.cs:3091-3096).
            { "uiScoreStarsPanel", "uiMessagePanel" }, { "uiAdditionalStarsPanel", "uiMessagePanel" }, { "uiScoreSlider", "uiMessagePanel" },
            { "uiScoreEtoile1", "uiScoreStarsPanel" }, { "uiScoreEtoile2", "uiScoreStarsPanel" }, { "uiScoreEtoile3", "uiScoreStarsPanel" },
            { "uiScoreEtoile4", "uiScoreStarsPanel" }, { "uiScoreEtoile5", "uiScoreStarsPanel" }, { "uiScoreEtoile6", "uiScoreStarsPanel" },
            { "uiScoreEtoile7", "uiScoreStarsPanel" },
            { "uiAdditionalEtoile1", "uiAdditionalStarsPanel" }, { "uiAdditionalEtoile2", "uiAdditionalStarsPanel" }, { "uiAdditionalEtoile3", "uiAdditionalStarsPanel" },
            { "uiAdditionalEtoile4", "uiAdditionalStarsPanel" }, { "uiAdditionalEtoile5", "uiAdditionalStarsPanel" }, { "uiAdditionalEtoile6", "uiAdditionalStarsPanel" },
            { "uiAdditionalEtoile7", "uiAdditionalStarsPanel" }, { "uiAdditionalEtoile8", "uiAdditionalStarsPanel" },
            // Score label anchored at the slider's top-left, its outline stretched over the label (Deroulement.cs:3019-3039).
            { "uiTextHardcoreScoreBehindSlider", "uiScoreSlider" }, { "uiTextHardcoreScoreBehindSlider_RT", "uiScoreSlider" },
            { "uiTextHardcoreScoreBehindSlider_surligne", "uiTextHardcoreScoreBehindSlider" },
            { "uiTextHardcoreScoreBehindSlider_surligne_RT", "uiTextHardcoreScoreBehindSlider_RT" },
            // Boss star burst: BossStarsX3 animates rt/img while bossStarsX3 is shown (BossStarsX3.cs:36-90, Deroulement.cs:2840).
            { "rt", "bossStarsX3" }, { "img", "rt" },

            // World tour panel: close button, scrollbar, level buttons with their image (LevelSelector.cs:1211-1217, 1742-1860, 68-96 "image du bouton").
            { "uiBtnCloseSelectLevelPanel", "uiSelectLevelPanel" }, { "scrbar", "uiSelectLevelPanel" },
            { "uiSelectLevelStartingNewGameMessage", "uiSelectLevelPanel" },
            { "uiTxtSelectLevelStartingNewGameMessage", "uiSelectLevelStartingNewGameMessage" },
            { "uiBtnSelectLevel01", "uiSelectLevelPanel" }, { "uiBtnSelectLevel02", "uiSelectLevelPanel" }, { "uiBtnSelectLevel03", "uiSelectLevelPanel" },
            { "uiBtnSelectLevel04", "uiSelectLevelPanel" }, { "uiBtnSelectLevel05", "uiSelectLevelPanel" }, { "uiBtnSelectLevel06", "uiSelectLevelPanel" },
            { "uiBtnSelectLevel07", "uiSelectLevelPanel" }, { "uiBtnSelectLevel08", "uiSelectLevelPanel" },
            { "uiImgSelectLevel01", "uiBtnSelectLevel01" }, { "uiImgSelectLevel02", "uiBtnSelectLevel02" }, { "uiImgSelectLevel03", "uiBtnSelectLevel03" },
            { "uiImgSelectLevel04", "uiBtnSelectLevel04" }, { "uiImgSelectLevel05", "uiBtnSelectLevel05" }, { "uiImgSelectLevel06", "uiBtnSelectLevel06" },
            { "uiImgSelectLevel07", "uiBtnSelectLevel07" }, { "uiImgSelectLevel08", "uiBtnSelectLevel08" },
            // Lock images "en haut de l'écran" of the panel (LevelSelector.cs:298-328, 1368-1378).
            { "uiImgLevel01LockedUnlocked", "uiSelectLevelPanel" }, { "uiImgLevel02LockedUnlocked", "uiSelectLevelPanel" },
            { "uiImgLevel03LockedUnlocked", "uiSelectLevelPanel" }, { "uiImgLevel04LockedUnlocked", "uiSelectLevelPanel" },
            { "uiImgLevel05LockedUnlocked", "uiSelectLevelPanel" }, { "uiImgLevel06LockedUnlocked", "uiSelectLevelPanel" },
            { "uiImgLevel07LockedUnlocked", "uiSelectLevelPanel" }, { "uiImgLevel08LockedUnlocked", "uiSelectLevelPanel" },
            // Cost buttons shown for locked levels, labelled with the cost text (LevelSelector.cs:1352-1363 "CostLabel", 595-597, 1383-1393).
            { "uiBtnLevel01Cost", "uiSelectLevelPanel" }, { "uiBtnLevel02Cost", "uiSelectLevelPanel" }, { "uiBtnLevel03Cost", "uiSelectLevelPanel" },
            { "uiBtnLevel04Cost", "uiSelectLevelPanel" }, { "uiBtnLevel05Cost", "uiSelectLevelPanel" }, { "uiBtnLevel06Cost", "uiSelectLevelPanel" },
            { "uiBtnLevel07Cost", "uiSelectLevelPanel" }, { "uiBtnLevel08Cost", "uiSelectLevelPanel" },
            { "uiTxtBtnSelectLevel01Cost", "uiBtnLevel01Cost" }, { "uiTxtBtnSelectLevel02Cost", "uiBtnLevel02Cost" }, { "uiTxtBtnSelectLevel03Cost", "uiBtnLevel03Cost" },
            { "uiTxtBtnSelectLevel04Cost", "uiBtnLevel04Cost" }, { "uiTxtBtnSelectLevel05Cost", "uiBtnLevel05Cost" }, { "uiTxtBtnSelectLevel06Cost", "uiBtnLevel06Cost" },
            { "uiTxtBtnSelectLevel07Cost", "uiBtnLevel07Cost" }, { "uiTxtBtnSelectLevel08Cost", "uiBtnLevel08Cost" },
            // Per-level OK/Cancel prompt: panel shown, then its Unlock or Cancel button selected (LevelSelector.cs:953-1008, 1340-1350).
            { "uiSelectLevel01OKCancelButtonsPanel", "uiSelectLevelPanel" }, { "uiSelectLevel02OKCancelButtonsPanel", "uiSelectLevelPanel" },
            { "uiSelectLevel03OKCancelButtonsPanel", "uiSelectLevelPanel" }, { "uiSelectLevel04OKCancelButtonsPanel", "uiSelectLevelPanel" },
            { "uiSelectLevel05OKCancelButtonsPanel", "uiSelectLevelPanel" }, { "uiSelectLevel06OKCancelButtonsPanel", "uiSelectLevelPanel" },
            { "uiSelectLevel07OKCancelButtonsPanel", "uiSelectLevelPanel" }, { "uiSelectLevel08OKCancelButtonsPanel", "uiSelectLevelPanel" },
            { "uiBtnSelectLevel01Unlock", "uiSelectLevel01OKCancelButtonsPanel" }, { "uiBtnSelectLevel01Cancel", "uiSelectLevel01OKCancelButtonsPanel" },
            { "uiBtnSelectLevel02Unlock", "uiSelectLevel02OKCancelButtonsPanel" }, { "uiBtnSelectLevel02Cancel", "uiSelectLevel02OKCancelButtonsPanel" },
            { "uiBtnSelectLevel03Unlock", "uiSelectLevel03OKCancelButtonsPanel" }, { "uiBtnSelectLevel03Cancel", "uiSelectLevel03OKCancelButtonsPanel" },
            { "uiBtnSelectLevel04Unlock", "uiSelectLevel04OKCancelButtonsPanel" }, { "uiBtnSelectLevel04Cancel", "uiSelectLevel04OKCancelButtonsPanel" },
            { "uiBtnSelectLevel05Unlock", "uiSelectLevel05OKCancelButtonsPanel" }, { "uiBtnSelectLevel05Cancel", "uiSelectLevel05OKCancelButtonsPanel" },
            { "uiBtnSelectLevel06Unlock", "uiSelectLevel06OKCancelButtonsPanel" }, { "uiBtnSelectLevel06Cancel", "uiSelectLevel06OKCancelButtonsPanel" },
            { "uiBtnSelectLevel07Unlock", "uiSelectLevel07OKCancelButtonsPanel" }, { "uiBtnSelectLevel07Cancel", "uiSelectLevel07OKCancelButtonsPanel" },
            { "uiBtnSelectLevel08Unlock", "uiSelectLevel08OKCancelButtonsPanel" }, { "uiBtnSelectLevel08Cancel", "uiSelectLevel08OKCancelButtonsPanel" },
            // Cancel label written then the Cancel button shown (LevelSelector.cs:957-958, 975-1000).
            { "uiTxtBtnSelectLevel01Cancel", "uiBtnSelectLevel01Cancel" }, { "uiTxtBtnSelectLevel02Cancel", "uiBtnSelectLevel02Cancel" },
            { "uiTxtBtnSelectLevel03Cancel", "uiBtnSelectLevel03Cancel" }, { "uiTxtBtnSelectLevel04Cancel", "uiBtnSelectLevel04Cancel" },
            { "uiTxtBtnSelectLevel05Cancel", "uiBtnSelectLevel05Cancel" }, { "uiTxtBtnSelectLevel06Cancel", "uiBtnSelectLevel06Cancel" },
            { "uiTxtBtnSelectLevel07Cancel", "uiBtnSelectLevel07Cancel" }, { "uiTxtBtnSelectLevel08Cancel", "uiBtnSelectLevel08Cancel" },

            // Shopping cart: text, icon and the item's OK/Cancel layout set, cart shown, OK selected (StarsManager.cs:746-759, 550-628; LevelSelector.cs:393-413, 619-637).
            { "uiImgObjectToBuy", "uiShoppingCartPanel" }, { "uiTxtShoppingCart", "uiShoppingCartPanel" },
            { "BuyLevelButtonsLayout", "uiShoppingCartPanel" },
            { "uiBtnOKBuyLevel", "BuyLevelButtonsLayout" }, { "uiBtnCancelBuyLevel", "BuyLevelButtonsLayout" },
            { "Object002ButtonsLayout", "uiShoppingCartPanel" }, { "Object003ButtonsLayout", "uiShoppingCartPanel" }, { "Object004ButtonsLayout", "uiShoppingCartPanel" },
            { "Object005ButtonsLayout", "uiShoppingCartPanel" }, { "Object006ButtonsLayout", "uiShoppingCartPanel" },
            { "Bonus001ButtonsLayout", "uiShoppingCartPanel" }, { "Bonus002ButtonsLayout", "uiShoppingCartPanel" },
            { "Bonus003ButtonsLayout", "uiShoppingCartPanel" }, { "Bonus004ButtonsLayout", "uiShoppingCartPanel" },
            { "uiBtnOKBuyObject002", "Object002ButtonsLayout" }, { "uiBtnCancelBuyObject002", "Object002ButtonsLayout" },
            { "uiBtnOKBuyObject003", "Object003ButtonsLayout" }, { "uiBtnCancelBuyObject003", "Object003ButtonsLayout" },
            { "uiBtnOKBuyObject004", "Object004ButtonsLayout" }, { "uiBtnCancelBuyObject004", "Object004ButtonsLayout" },
            { "uiBtnOKBuyObject005", "Object005ButtonsLayout" }, { "uiBtnCancelBuyObject005", "Object005ButtonsLayout" },
            { "uiBtnOKBuyObject006", "Object006ButtonsLayout" }, { "uiBtnCancelBuyObject006", "Object006ButtonsLayout" },
            { "uiBtnOKBuyBonus001", "Bonus001ButtonsLayout" }, { "uiBtnCancelBuyBonus001", "Bonus001ButtonsLayout" },
            { "uiBtnOKBuyBonus002", "Bonus002ButtonsLayout" }, { "uiBtnCancelBuyBonus002", "Bonus002ButtonsLayout" },
            { "uiBtnOKBuyBonus003", "Bonus003ButtonsLayout" }, { "uiBtnCancelBuyBonus003", "Bonus003ButtonsLayout" },
            { "uiBtnOKBuyBonus004", "Bonus004ButtonsLayout" }, { "uiBtnCancelBuyBonus004", "Bonus004ButtonsLayout" },

            // Arsenal: close button, three tab buttons and tab panels toggled by ArsenalToggleButtonsGroup (StarsManager.cs:468-495; ArsenalToggleButtonsGroup.cs:87-170).
            { "uiBtnCloseArsenalPanel", "uiArsenalPanel" },
            { "uiBtnArsenalAmmo", "uiArsenalPanel" }, { "uiBtnArsenalBonuses", "uiArsenalPanel" }, { "uiBtnArsenalLabo", "uiArsenalPanel" },
            { "uiArsenalAmmoPanel", "uiArsenalPanel" }, { "uiArsenalBonusesPanel", "uiArsenalPanel" }, { "uiArsenalLaboPanel", "uiArsenalPanel" },
            // Tab content: the first Button found under the ammo/bonuses tab must be a row button (ArsenalToggleButtonsGroup.cs:99; StarsManager.cs:2129, 2220).
                        // Weapon rows (Less, More, Buy per row; StarsManager.cs:2148-2308) and their scrollbar.
            { "uiBtnLessObject002", "uiArsenalAmmoPanel" }, { "uiBtnMoreObject002", "uiArsenalAmmoPanel" }, { "uiBtnBuyObject002", "uiArsenalAmmoPanel" },
            { "uiTxtNbObject002ToBuy", "uiArsenalAmmoPanel" }, { "uiTxtPriceObject002ToBuy", "uiArsenalAmmoPanel" },
            { "uiBtnLessObject003", "uiArsenalAmmoPanel" }, { "uiBtnMoreObject003", "uiArsenalAmmoPanel" }, { "uiBtnBuyObject003", "uiArsenalAmmoPanel" },
            { "uiTxtNbObject003ToBuy", "uiArsenalAmmoPanel" }, { "uiTxtPriceObject003ToBuy", "uiArsenalAmmoPanel" },
            { "uiBtnLessObject004", "uiArsenalAmmoPanel" }, { "uiBtnMoreObject004", "uiArsenalAmmoPanel" }, { "uiBtnBuyObject004", "uiArsenalAmmoPanel" },
            { "uiTxtNbObject004ToBuy", "uiArsenalAmmoPanel" }, { "uiTxtPriceObject004ToBuy", "uiArsenalAmmoPanel" },
            { "uiBtnLessObject005", "uiArsenalAmmoPanel" }, { "uiBtnMoreObject005", "uiArsenalAmmoPanel" }, { "uiBtnBuyObject005", "uiArsenalAmmoPanel" },
            { "uiTxtNbObject005ToBuy", "uiArsenalAmmoPanel" }, { "uiTxtPriceObject005ToBuy", "uiArsenalAmmoPanel" },
            { "uiBtnLessObject006", "uiArsenalAmmoPanel" }, { "uiBtnMoreObject006", "uiArsenalAmmoPanel" }, { "uiBtnBuyObject006", "uiArsenalAmmoPanel" },
            { "uiTxtNbObject006ToBuy", "uiArsenalAmmoPanel" }, { "uiTxtPriceObject006ToBuy", "uiArsenalAmmoPanel" },
            { "scrbarWeaponsPanel", "uiArsenalAmmoPanel" },
            // Bonus rows and their scrollbar (StarsManager.cs:2148-2218).
            { "uiBtnLessBonus001", "uiArsenalBonusesPanel" }, { "uiBtnMoreBonus001", "uiArsenalBonusesPanel" }, { "uiBtnBuyBonus001", "uiArsenalBonusesPanel" },
            { "uiTxtNbBonus001ToBuy", "uiArsenalBonusesPanel" }, { "uiTxtPriceBonus001ToBuy", "uiArsenalBonusesPanel" },
            { "uiBtnLessBonus002", "uiArsenalBonusesPanel" }, { "uiBtnMoreBonus002", "uiArsenalBonusesPanel" }, { "uiBtnBuyBonus002", "uiArsenalBonusesPanel" },
            { "uiTxtNbBonus002ToBuy", "uiArsenalBonusesPanel" }, { "uiTxtPriceBonus002ToBuy", "uiArsenalBonusesPanel" },
            { "uiBtnLessBonus003", "uiArsenalBonusesPanel" }, { "uiBtnMoreBonus003", "uiArsenalBonusesPanel" }, { "uiBtnBuyBonus003", "uiArsenalBonusesPanel" },
            { "uiTxtNbBonus003ToBuy", "uiArsenalBonusesPanel" }, { "uiTxtPriceBonus003ToBuy", "uiArsenalBonusesPanel" },
            { "uiBtnLessBonus004", "uiArsenalBonusesPanel" }, { "uiBtnMoreBonus004", "uiArsenalBonusesPanel" }, { "uiBtnBuyBonus004", "uiArsenalBonusesPanel" },
            { "uiTxtNbBonus004ToBuy", "uiArsenalBonusesPanel" }, { "uiTxtPriceBonus004ToBuy", "uiArsenalBonusesPanel" },
            { "scrbarBonusesPanel", "uiArsenalBonusesPanel" },

            // Colour slider parts: handle and background of the slider (ColorSlider.cs:24, 34).
            { "sliderHandle", "slider" }, { "sliderBg", "slider" },

            // Control map panel: gamepad page focuses uiBtnRewiredRemapperFromTraining, keyboard/mouse page focuses uiBtnToGamepadLayout (Deroulement.cs:1407-1429).
            { "uiGamePadPanelGamepadSubPanel", "uiGamePadPanel" }, { "uiGamePadPanelKeyboardMouseSubPanel", "uiGamePadPanel" },
            { "uiBtnRewiredRemapperFromTraining", "uiGamePadPanelGamepadSubPanel" },
            { "uiBtnToGamepadLayout", "uiGamePadPanelKeyboardMouseSubPanel" },
            { "uiBtnToKeyboardMouseLayout", "uiGamePadPanelGamepadSubPanel" },

            // Speech bubble text set then bubble shown (BulleBDManager.cs:78-79).
            { "bulleBDTxt", "bulleBD" },

            // World: the shaken transform carries the camera (CameraShake.cs:7, 50-58).
            { "camera", "camTransform" },
            // World: Explosion toggles its effects but never moves them, so they sit under it (Explosion.cs:90-92, 103-106).
            { "explosion1", "expl" }, { "explosion2", "expl" }, { "explosion3", "expl" },
            // World: renderers faded while only their object is toggled (Deroulement.cs:995-1012, 1028-1060, 1287-1340; RobotFrog.cs:464-503).
            { "glassShieldSR", "glassShield" }, { "roueDenteeSR", "roueDentee" },
            { "miniFrog1SR", "miniFrog1" }, { "miniFrogBouche1SR", "miniFrog1" }, { "miniFrogBoucheDessus1SR", "miniFrog1" },
            { "miniFrog2SR", "miniFrog2" }, { "miniFrogBouche2SR", "miniFrog2" }, { "miniFrogBoucheDessus2SR", "miniFrog2" },
            // World: mouth/belly renderers coloured with the frog (RobotFrog.cs:330-350) on the toggled/moved mouth and belly objects (RobotFrog.cs:595-599; DetecteurBombe.cs:138-140).
            { "boucheSR", "bouche" }, { "bouche_dessusSR", "dessusBouche" }, { "ventre_maskSR", "ventremask" },
        };

        // Objects that are inactive when the scene loads (SetActive(false) in the editor).
        internal static readonly HashSet<string> InactiveAtStart = new HashSet<string>
        {
            // On-demand panels hidden at start (UIManager.cs:301-315 CacherMenuPanels, 322-334 AfficherMenu; BulleBDManager.cs:46).
            "uiGameModesPanel", "uiInfoPanel", "uiBtnTrainingMessagePanel", "uiTutorialSelectionPanel", "uiArsenalPanel", "uiSelectLevelPanel",
            "uiStuffCategoriesPanel", "uiStuffListPanel", "uiConfirmEquipStuffPanel", "uiOptionsPanel", "uiConfirmWipeDataPanel", "uiWipeDataPanel",
            "uiGamePadPanel", "bulleBD",
            // Resume only once a level > 0 exists (Deroulement.cs:375, 3457; NouvellePartie shows it).
            "uiBtnReprendre",
            // Message panel and end-level content (UIManager.cs:556-567 CacherMessageEtBouton; Deroulement.cs:2056-2083 ResetLevelValues).
            "uiMessagePanel", "uiBtnNextOrReload", "uiBtnEndStageSelectLevel", "uiBtnEndLevelArsenal", "uiBtnEndLevelArsenalPanel",
            "uiScoreStarsPanel", "uiAdditionalStarsPanel", "bossStarsX3", "uiScoreSlider",
            "uiTextHardcoreScoreBehindSlider", "uiTextHardcoreScoreBehindSlider_surligne",
            "uiScoreEtoile1", "uiScoreEtoile2", "uiScoreEtoile3", "uiScoreEtoile4", "uiScoreEtoile5", "uiScoreEtoile6", "uiScoreEtoile7",
            "uiAdditionalEtoile1", "uiAdditionalEtoile2", "uiAdditionalEtoile3", "uiAdditionalEtoile4",
            "uiAdditionalEtoile5", "uiAdditionalEtoile6", "uiAdditionalEtoile7", "uiAdditionalEtoile8",
            // Bar items only shown in tutorial/training, score panel never shown (UIManager.cs:384-429).
            "uiBarScorePanel", "uiBtnReloadTraining", "uiBtnStopTraining", "uiBtnControlMapMentionInUIBar",
            "uiBtnTrainingPreviousStep", "uiBtnTrainingNextStep",
            // Shopping cart and its OK/Cancel layouts (StarsManager.cs:381-393; LevelSelector.cs:570).
            "uiShoppingCartPanel", "BuyLevelButtonsLayout",
            "Object002ButtonsLayout", "Object003ButtonsLayout", "Object004ButtonsLayout", "Object005ButtonsLayout", "Object006ButtonsLayout",
            "Bonus001ButtonsLayout", "Bonus002ButtonsLayout", "Bonus003ButtonsLayout", "Bonus004ButtonsLayout",
            // Per-level unlock prompts (LevelSelector.cs:1340-1350 HideAllSubButtons).
            "uiSelectLevel01OKCancelButtonsPanel", "uiSelectLevel02OKCancelButtonsPanel", "uiSelectLevel03OKCancelButtonsPanel", "uiSelectLevel04OKCancelButtonsPanel",
            "uiSelectLevel05OKCancelButtonsPanel", "uiSelectLevel06OKCancelButtonsPanel", "uiSelectLevel07OKCancelButtonsPanel", "uiSelectLevel08OKCancelButtonsPanel",
            // Arsenal opens on the ammo tab (ArsenalToggleButtonsGroup.cs:87-92, 144-170).
            "uiArsenalBonusesPanel", "uiArsenalLaboPanel",
            // Control map opens on the gamepad page (Deroulement.cs:1421-1429).
            "uiGamePadPanelKeyboardMouseSubPanel",

            // Templates whose clones are SetActive(true) right after Instantiate: RobotFrog.cs:1164-1168, 1333, 1355, 1365...; MiniFrog.cs:181-187;
            // Deroulement.cs:2322-2323 (bombe); MunitionsManager.cs:549-552, 639-641; Mouche.cs:301-309, 321-326 (bulletDeMouche copy).
            "bullet", "laser", "bombe", "bombArme005", "bombePackante",
            // flame is not cloned: the object itself is switched on while firing weapon 3 (RobotFrog.cs:1132-1134, 1394-1423).
            "flame",
            // Per-fly effect templates cloned under each fly (SpriteFactory.cs:500-547); Mouche activates its copies on hit/death (Mouche.cs:301-326, 415-468, 613-621).
            "fumeeMoucheAbattue", "fumeeToxique", "bulletDeMouche", "impactDeBalle", "impactDeFlammes", "impactDeLaser", "impactDeSlash", "mortDeBoss",
            // Cloned WITHOUT SetActive(true) (RobotFrog.cs:283), but the copy is only ever shown by SetActive(false)+SetActive(true) on each hit (RobotFrog.cs:980-982).
            "impactDeBalleDoNotUse",
            // Bomb explosion effects (Explosion.cs:90-92, 103-106), bomb warning (Deroulement.cs:2310, ResetLevelValues).
            "explosion1", "explosion2", "explosion3", "warningDeBombe",
            // Bonus visuals shown on demand (Deroulement.cs:1004, 1045-1046, 1300-1334; RobotFrog.cs:199, 470).
            "glassShield", "miniFrog1", "miniFrog2", "roueDentee",
            // Frog extras shown only while aiming/slashing/firing (RobotFrog.cs:576-599, 625-662, 752, 1044, 1093).
            "crosshairs", "slashTrail", "fingerTouch", "bouche", "dessusBouche",
        };

        // Objects that are UI (get a RectTransform, live under "Canvas") although their field type is GameObject.
        // (Buttons/Text/Image/Slider/... fields are UI anyway.)
        internal static readonly HashSet<string> UiObjects = new HashSet<string>
        {
            // UIManager / Deroulement panels (RectTransform read: UIManager.cs:275, 287, 425, 743; the rest are panels of the menus above).
            "uiMenuPanel", "titleLayout", "uiGameTitle", "uiFenviTorLoadingPanel", "uiBarPanel", "uiBarNiveauPanel", "uiBarScorePanel",
            "uiInfoPanel", "uiGameModesPanel", "uiOptionsPanel", "uiSelectLevelPanel", "uiArsenalPanel", "uiTutorialSelectionPanel",
            "uiScoreStarsPanel", "uiAdditionalStarsPanel", "uiMessagePanel", "uiEndLevelButtons", "uiBonusBarPanel", "bonusBarPanel", "uiArmesBarPanel",
            "uiBtnTrainingMessagePanel", "uiNbTotalEtoilesPanel", "uiStuffCategoriesPanel", "uiStuffListPanel", "uiConfirmEquipStuffPanel",
            "barreDeVieContainer", "barreDeFureurContainer", "bossStarsX3", "uiGamePadPanel",
            "uiGamePadPanelGamepadSubPanel", "uiGamePadPanelKeyboardMouseSubPanel",
            "uiWipeDataPanel", "uiWipeDataPanelLayout", "uiConfirmWipeDataPanel", "uiConfirmWipeDataPanelDatatag",
            // Score stars (TwinklingStar reads an Image on them, TwinklingStar.cs:24).
            "uiScoreEtoile1", "uiScoreEtoile2", "uiScoreEtoile3", "uiScoreEtoile4", "uiScoreEtoile5", "uiScoreEtoile6", "uiScoreEtoile7",
            "uiAdditionalEtoile1", "uiAdditionalEtoile2", "uiAdditionalEtoile3", "uiAdditionalEtoile4",
            "uiAdditionalEtoile5", "uiAdditionalEtoile6", "uiAdditionalEtoile7", "uiAdditionalEtoile8",
            // World tour, cart and arsenal panels (LevelSelector, StarsManager, ArsenalToggleButtonsGroup).
            "uiSelectLevelStartingNewGameMessage",
            "uiSelectLevel01OKCancelButtonsPanel", "uiSelectLevel02OKCancelButtonsPanel", "uiSelectLevel03OKCancelButtonsPanel", "uiSelectLevel04OKCancelButtonsPanel",
            "uiSelectLevel05OKCancelButtonsPanel", "uiSelectLevel06OKCancelButtonsPanel", "uiSelectLevel07OKCancelButtonsPanel", "uiSelectLevel08OKCancelButtonsPanel",
            "uiShoppingCartPanel", "BuyLevelButtonsLayout",
            "Object002ButtonsLayout", "Object003ButtonsLayout", "Object004ButtonsLayout", "Object005ButtonsLayout", "Object006ButtonsLayout",
            "Bonus001ButtonsLayout", "Bonus002ButtonsLayout", "Bonus003ButtonsLayout", "Bonus004ButtonsLayout",
            "uiArsenalAmmoPanel", "uiArsenalBonusesPanel", "uiArsenalLaboPanel",
            // Speech bubble: its RectTransform is positioned in screen space (BulleBDManager.cs:36-45).
            "bulleBD",
        };
    }
}
