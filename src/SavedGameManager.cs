/*
 * Keeps the player's progress in a Base64-encoded JSON file under the persistent data path, and
 * runs the menu panels that wipe either the settings or that file. Start builds the file path,
 * moves any progress still held in PlayerPrefs into the file, restores the file into the game's
 * singleton managers, wires the buttons and only then sets isInitialized. Saving and clearing run
 * as coroutines. Each waits until the manager is initialized and no save, restore or clear is
 * running, so the isSaving, isRestoring and isClearingSavedGame flags act as a simple lock on the
 * main thread. The last restored or saved progress is cached in memory and handed out as a copy,
 * and the last written text lets an unchanged save skip the disk.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;
using UnityEngine.EventSystems;

namespace FenviTor.ArmedFlyingRobotFrog
{

    /// <summary>
    /// One component owns both the save file and the wipe-data UI; the SETTINGS and SAVEDGAME
    /// constants tag which wipe the confirm panel is asking about.
    /// </summary>
    public class SavedGameManager : Singleton<SavedGameManager>
    {
        /// <summary>
        /// Only the file name; Start joins it to Application.persistentDataPath to form
        /// savedGameFullPath.
        /// </summary>
        private const string SAVEDGAME_FILE_NAME = "SavedGame.dat";

        private string savedGameFullPath;

        /// <summary>
        /// Set as the last step of Start. Until then Update does nothing, and every save or clear
        /// coroutine waits, so work requested earlier runs only once the path is known and the old
        /// data has been moved and restored.
        /// </summary>
        internal bool isInitialized;
        private bool isSaving;
        private bool isRestoring;
        /// <summary>
        /// Becomes true after the first successful restore; from then on RestoreAvancement returns
        /// true without touching the file.
        /// </summary>
        private bool avancementRestored;
        /// <summary>
        /// In-memory copy of the progress last restored, moved from PlayerPrefs or saved; null when
        /// none exists or after a wipe.
        /// </summary>
        private ArmedFlyingRobotFrogSavedGame lastRestoredSavedGame;
        /// <summary>
        /// Exact Base64 text last written; SaveAvancement compares against it to skip writing
        /// identical data.
        /// </summary>
        private string lastWrittenEncodedSavedGame;


        public Button uiBtnCleanData;

        public Button uiBtnWipeSettings;
        public Button uiBtnWipeSavedGame;

        public Button uiBtnCloseWipeDataPanel;
        public Button uiBtnOKConfirmWipeData;
        public Button uiBtnCancelConfirmWipeData;

        public GameObject uiWipeDataPanel;
        public GameObject uiWipeDataPanelLayout;

        public GameObject uiConfirmWipeDataPanel;
        /// <summary>
        /// Its value1 holds SETTINGS or SAVEDGAME to record which wipe the confirm panel is asking
        /// about; OK and Cancel both branch on it.
        /// </summary>
        public DataTag uiConfirmWipeDataPanelDatatag;
        public Text uiTxtConfirmWipeDataPanel;

        public Image whatToWipeImg;
        public Sprite globeIcon;
        public Sprite cogIcon;

        private const string SETTINGS = "Settings";
        private const string SAVEDGAME = "SavedGame";

		/// <summary>
		/// True while ClearSavedGame runs; RestoreAvancement refuses to run and save coroutines
		/// wait while it is set.
		/// </summary>
		private bool isClearingSavedGame;
        /// <summary>
        /// Becomes true only two frames after a confirm panel opens and is reset by every panel
        /// action, so Update accepts the UISubmit shortcut on a panel that has settled, not on the
        /// press that opened it.
        /// </summary>
        private bool isReadyConfirmWipeDataPanel;
        
        public Text uiTxtVersion;
        public Text uiTxtVersionFromLoadingCanvas;

        /// <summary>
        /// Rewired player index whose UISubmit action can confirm a wipe.
        /// </summary>
        public int playerId = 0;
        private Player player;

        void Awake()
        {
            // Done in Awake so player is set before Update first reads it.
            player = ReInput.players.GetPlayer(playerId);

        }

        void Start()
        {
            uiTxtVersionFromLoadingCanvas.text = "v" + Application.version;
            uiTxtVersion.text = "v" + Application.version;


            // Every file operation uses this path, so it must be set before the move and restore
            // below.
            savedGameFullPath = Path.Combine(Application.persistentDataPath, SAVEDGAME_FILE_NAME);

            // Must run before RestoreAvancement: the move writes the file that the restore then
            // reads.
            MoveFromPlayerPrefsToFile();

            RestoreAvancement();

            uiBtnCleanData.onClick.AddListener(uiBtnCleanData_onClick);
            uiBtnCloseWipeDataPanel.onClick.AddListener(uiBtnCloseWipeDataPanel_onClick);
            // These coroutines are started by name, so renaming the methods would stop them from
            // being found at run time without any compile error.
            uiBtnWipeSettings.onClick.AddListener(() => StartCoroutine("uiBtnWipeSettings_onClick"));
            uiBtnWipeSavedGame.onClick.AddListener(() => StartCoroutine("uiBtnWipeSavedGame_onClick"));
            uiBtnOKConfirmWipeData.onClick.AddListener(uiBtnOKConfirmWipeData_onClick);
            uiBtnCancelConfirmWipeData.onClick.AddListener(uiBtnCancelConfirmWipeData_onClick);

			// Set last so Update and waiting coroutines act only once listeners exist and the
			// saved game has been restored or found missing.
			isInitialized = true;
		}

        
        void Update()
        {
            if (!isInitialized)
            {
                return;
            }

            // UISubmit confirms the pending wipe only while the confirm panel is visible and has
            // had its two settling frames; the flag is cleared before the handler runs so one
            // press cannot confirm twice.
            if (player.GetButtonDown("UISubmit") && uiConfirmWipeDataPanel.activeSelf && isReadyConfirmWipeDataPanel)
            {
                isReadyConfirmWipeDataPanel = false;
                uiBtnOKConfirmWipeData_onClick();
            }
        }

        /// <summary>
        /// Opens the wipe-data panel and moves controller focus to its first button. Clearing the
        /// selection first makes the following SetSelectedGameObject take effect even if that
        /// button was already selected. If the layout holds no button, nothing gets selected.
        /// </summary>
        void uiBtnCleanData_onClick()
        {
            uiWipeDataPanel.SetActive(true);

            EventSystem.current.SetSelectedGameObject(null);
            Button uiFirst = uiWipeDataPanelLayout.GetComponentInChildren<Button>();
            if (uiFirst != null)
            {
                EventSystem.current.SetSelectedGameObject(uiFirst.gameObject);
                uiFirst.Select();
            }

            isReadyConfirmWipeDataPanel = false;
        }

        /// <summary>
        /// Hides the wipe-data panel and returns focus to the button that opens it.
        /// </summary>
        internal void uiBtnCloseWipeDataPanel_onClick()
        {
            uiWipeDataPanel.SetActive(false);

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnCleanData.gameObject);
            uiBtnCleanData.Select();

            isReadyConfirmWipeDataPanel = false;
        }

        /// <summary>
        /// Hides the confirm panel without wiping and returns focus to the button matching the tag
        /// in value1; any other tag falls back to the first button in the panel layout.
        /// </summary>
        internal void uiBtnCancelConfirmWipeData_onClick()
        {
            string datatag1 = uiConfirmWipeDataPanelDatatag.value1;
            uiConfirmWipeDataPanel.SetActive(false);
            switch (datatag1)
            {
                case SETTINGS:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(uiBtnWipeSettings.gameObject);
                    uiBtnWipeSettings.Select();
                    break;
                case SAVEDGAME:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(uiBtnWipeSavedGame.gameObject);
                    uiBtnWipeSavedGame.Select();
                    break;
                default:
                    EventSystem.current.SetSelectedGameObject(null);
                    Button uiFirst = uiWipeDataPanelLayout.GetComponentInChildren<Button>();
                    EventSystem.current.SetSelectedGameObject(uiFirst.gameObject);
                    uiFirst.Select();
                    break;
            }

            isReadyConfirmWipeDataPanel = false;
        }

        /// <summary>
        /// Runs the confirmed wipe: SETTINGS deletes every PlayerPrefs key at once, while SAVEDGAME
        /// starts ClearSavedGame, which may finish on a later frame. The panel is then hidden and
        /// focus returns to the matching wipe button; an unknown tag wipes nothing and sets no
        /// focus.
        /// </summary>
        void uiBtnOKConfirmWipeData_onClick()
        {
            string datatag1 = uiConfirmWipeDataPanelDatatag.value1;
            switch (datatag1)
            {
                case SETTINGS:
                    // DeleteAll removes every key, including any legacy progress keys still
                    // present.
                    PlayerPrefs.DeleteAll();
                    break;
                case SAVEDGAME:
                    StartCoroutine("ClearSavedGame");
                    break;
            }
            uiConfirmWipeDataPanel.SetActive(false);
            switch (datatag1)
            {
                case SETTINGS:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(uiBtnWipeSettings.gameObject);
                    uiBtnWipeSettings.Select();
                    break;
                case SAVEDGAME:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(uiBtnWipeSavedGame.gameObject);
                    uiBtnWipeSavedGame.Select();
                    break;
            }

            isReadyConfirmWipeDataPanel = false;
        }

        /// <summary>
        /// Shows the confirm panel for a settings wipe. It tags the panel with SETTINGS and sets
        /// the cog icon and localized text, then keeps the UISubmit shortcut disabled for two
        /// end-of-frame waits.
        /// </summary>
        IEnumerator uiBtnWipeSettings_onClick()
        {
            isReadyConfirmWipeDataPanel = false;
            uiConfirmWipeDataPanelDatatag.value1 = SETTINGS;
            whatToWipeImg.sprite = cogIcon;
            uiTxtConfirmWipeDataPanel.text = Singleton<LocalizationManager>.Instance.GetLocalizedValue("LBL_CONFIRM_WIPE_SETTINGS");
            uiConfirmWipeDataPanel.SetActive(true);
            EventSystem.current.SetSelectedGameObject(null);
            yield return new WaitForEndOfFrame();//wait a frame for GO to be activated
            yield return new WaitForEndOfFrame();//wait a frame to deactivate "OK"'s button highl
            isReadyConfirmWipeDataPanel = true;
        }

        /// <summary>
        /// Works like the settings version, but tags the panel SAVEDGAME and shows the globe icon
        /// and the saved-game wording.
        /// </summary>
        IEnumerator uiBtnWipeSavedGame_onClick()
        {
            isReadyConfirmWipeDataPanel = false;
            uiConfirmWipeDataPanelDatatag.value1 = SAVEDGAME;
            whatToWipeImg.sprite = globeIcon;
            uiTxtConfirmWipeDataPanel.text = Singleton<LocalizationManager>.Instance.GetLocalizedValue("LBL_CONFIRM_WIPE_SAVED_GAME");
            uiConfirmWipeDataPanel.SetActive(true);
            EventSystem.current.SetSelectedGameObject(null);
            yield return new WaitForEndOfFrame();//wait a frame for GO to be activated
            yield return new WaitForEndOfFrame();//wait a frame to deactivate "OK"'s button highl
            isReadyConfirmWipeDataPanel = true;
        }
        
        /// <summary>
        /// Deletes the save file and zeroes the progress held by the game managers. It first waits
        /// for any running save, restore or clear, then holds isClearingSavedGame so none of them
        /// starts while the state is being reset.
        /// </summary>
        IEnumerator ClearSavedGame()
        {
            yield return new WaitUntil(() => isInitialized && !isSaving && !isRestoring && !isClearingSavedGame);
            isClearingSavedGame = true;

            try {
                // Any failure here is swallowed so the in-memory reset still runs; File.Delete on
                // a missing file in an existing folder simply does nothing.
                File.Delete(savedGameFullPath);
            } catch(Exception) {
            }

            // Both caches are dropped so the wiped progress is not handed out again and the next
            // save is not skipped as unchanged.
            lastRestoredSavedGame = null;
            lastWrittenEncodedSavedGame = null;


            // Level goes back to 1 and every bonus and munition count to 0; nbBonus5 is reset too,
            // although the saved bonuses string stores only four counts.
            Singleton<Deroulement>.Instance.level = 1;
            Singleton<Deroulement>.Instance.ResetLevelValues();
            Singleton<Deroulement>.Instance.nbBonus1 = 0;
            Singleton<Deroulement>.Instance.nbBonus2 = 0;
            Singleton<Deroulement>.Instance.nbBonus3 = 0;
            Singleton<Deroulement>.Instance.nbBonus4 = 0;
            Singleton<Deroulement>.Instance.nbBonus5 = 0;
            Singleton<MunitionsManager>.Instance.nbMunitions002 = 0;
            Singleton<MunitionsManager>.Instance.nbMunitions003 = 0;
            Singleton<MunitionsManager>.Instance.nbMunitions004 = 0;
            Singleton<MunitionsManager>.Instance.nbMunitions005 = 0;
            Singleton<MunitionsManager>.Instance.nbBombPackantes = 0;
            // Subtracting the current star count brings the total to zero.
            Singleton<StarsManager>.Instance.SubstractStars(Singleton<StarsManager>.Instance.GetNbStars());
            Singleton<LevelSelector>.Instance.ClearUnlockedLevels();
            Singleton<LevelSelector>.Instance.ClearBeatenBosses();
            Singleton<StuffManager>.Instance.ClearUnlockedPiecesOfStuff();
            Singleton<StuffManager>.Instance.ClearEquipment();

            // Released before yielding, so a save that was waiting can proceed and, with both
            // caches cleared, will write the reset state.
            isClearingSavedGame = false;

            yield return null;

            isReadyConfirmWipeDataPanel = false;
        }

        #region PlayerPrefs to file
        /// <summary>
        /// Moves a saved game kept in PlayerPrefs to the file:
        /// - read current PlayerPrefs which are not null
        /// - write to file
        /// - delete key in PlayerPrefs
        /// </summary>
        void MoveFromPlayerPrefsToFile()
        {
            // Marks a write in progress for the whole move.
            isSaving = true;
            string currentlevelString = PlayerPrefs.GetString("currentlevel");
            int currentlevel = 0;
            // Legacy data counts only when currentlevel parses to a positive integer; for example
            // "0", "abc" or a missing key leaves both PlayerPrefs and the file untouched.
            if(!string.IsNullOrEmpty(currentlevelString) && int.TryParse(currentlevelString, out currentlevel) && currentlevel > 0)
            {
                // Missing keys take the defaults shown: not muted, vibration allowed, zero stars;
                // missing string keys come back as empty strings.
                bool isMute = PlayerPrefs.GetInt("isMute", 0) == 1;
                bool isVibrationAllowed = PlayerPrefs.GetInt("isVibrationAllowed", 1) == 1;
                string bonuses = PlayerPrefs.GetString("bonuses");
                string munitions = PlayerPrefs.GetString("munitions");
                int nbStars = PlayerPrefs.GetInt("nbStars", 0);
                string unlockedLevels = PlayerPrefs.GetString("unlockedLevels");
                string beatenBosses = PlayerPrefs.GetString("beatenBosses");
                string unlockedPiecesOfStuff = PlayerPrefs.GetString("unlockedPiecesOfStuff");
                string equipment = PlayerPrefs.GetString("equipment");
                string equipmentColors = PlayerPrefs.GetString("equipmentColors");

                ArmedFlyingRobotFrogSavedGame savedGame = new ArmedFlyingRobotFrogSavedGame() {
                    isVibrationAllowed = isVibrationAllowed,
                    isMute = isMute,
                    currentLevel = currentlevel,
                    bonuses = bonuses,
                    munitions = munitions,
                    nbStars = nbStars,
                    unlockedPiecesOfStuff = unlockedPiecesOfStuff,
                    equipment = equipment,
                    unlockedLevels = unlockedLevels,
                    beatenBosses = beatenBosses,
                    equipmentColors = equipmentColors
                };
                // Cached so the managers that read the last restored game get the moved progress;
                // the RestoreAvancement call that follows in Start still reads the file back.
                lastRestoredSavedGame = savedGame;
                string json = JsonUtility.ToJson(savedGame);
                string encodedSavedGame = EncodeTo64(json);
                // A failed encoding leaves the PlayerPrefs keys in place, so the move is tried
                // again on the next start.
                if(encodedSavedGame != null)
                {
                    //write file
                    try {
                        // An existing save file is overwritten by the legacy data.
                        File.WriteAllText(savedGameFullPath, encodedSavedGame);
                        lastWrittenEncodedSavedGame = encodedSavedGame;

                        //delete PlayerPrefs, once the file holds them
                        PlayerPrefs.DeleteKey("currentlevel");
                        PlayerPrefs.DeleteKey("isMute");
                        PlayerPrefs.DeleteKey("isVibrationAllowed");
                        PlayerPrefs.DeleteKey("bonuses");
                        PlayerPrefs.DeleteKey("munitions");
                        // hardcoreBestScore is removed although it is not carried into the saved
                        // game.
                        PlayerPrefs.DeleteKey("hardcoreBestScore");
                        PlayerPrefs.DeleteKey("nbStars");
                        PlayerPrefs.DeleteKey("unlockedLevels");
                        PlayerPrefs.DeleteKey("beatenBosses");
                        PlayerPrefs.DeleteKey("unlockedPiecesOfStuff");
                        PlayerPrefs.DeleteKey("equipment");
                        PlayerPrefs.DeleteKey("equipmentColors");
                    }
                    catch(Exception) {
                        // On a write failure the keys stay in PlayerPrefs, so the next start tries
                        // the move again.
                        Debug.LogError("FenviTor.ArmedFlyingRobotFrog Error moving saved game to file");
                    }
                }
            }
            isSaving = false;
        }
        #endregion

        #region encode & save


        /// <summary>
        /// Converts the text to UTF-8 bytes and then to Base64; for example "{}" becomes "e30=".
        /// Returns null instead of throwing, as for a null input.
        /// </summary>
        private string EncodeTo64(string str)
        {
            string encodedStr = null;
            try {
                var strBytes = System.Text.Encoding.UTF8.GetBytes(str);
                encodedStr = System.Convert.ToBase64String(strBytes);
            }
            catch(Exception) {}

            return encodedStr;
        }

        /// <summary>
        /// Inverse of EncodeTo64; text that is not valid Base64 yields null rather than an
        /// exception.
        /// </summary>
        private string DecodeFrom64(string encoded)
        {
            string str = null;
            try {
                var encodedBytes = System.Convert.FromBase64String(encoded);
                str = System.Text.Encoding.UTF8.GetString(encodedBytes);
            }
            catch(Exception) {}
            return str;
        }


        /// <summary>
        /// Lets callers request a save without starting the coroutine themselves; SaveAvancement is
        /// started by name.
        /// </summary>
        public void SaveAvancementWrapper()
        {
            StartCoroutine("SaveAvancement");
        }

        /// <summary>
        /// Waits for a free slot, snapshots current progress into the cache and writes the encoded
        /// JSON only when it differs from what was last written. The cache is updated even when the
        /// write is skipped or fails. A failed write keeps the old lastWrittenEncodedSavedGame, so
        /// the next save tries again.
        /// </summary>
        internal IEnumerator SaveAvancement()
        {
            yield return new WaitUntil(() => isInitialized && !isSaving && !isRestoring && !isClearingSavedGame);
            isSaving = true;
            lastRestoredSavedGame = AvancementToObject();
            // AvancementToJsonString builds its own snapshot, so the cached object and the written
            // JSON are two separate reads of the same manager state.
            string json = AvancementToJsonString();
            string encodedSavedGame = EncodeTo64(json);
            if(encodedSavedGame != null && !string.Equals(encodedSavedGame, lastWrittenEncodedSavedGame))
            {
                try {
                    File.WriteAllText(savedGameFullPath, encodedSavedGame);
                    lastWrittenEncodedSavedGame = encodedSavedGame;
                }
                catch(Exception) {
                    Debug.LogError("FenviTor.ArmedFlyingRobotFrog Error writing saved game to file");
                }
            }
            isSaving = false;
        }

        /// <summary>
        /// Loads the file into the game managers and returns true when progress is available. It
        /// returns false while a clear runs, and when the file is missing, empty, not Base64 or not
        /// valid JSON; every early exit clears isRestoring first. Only sound, vibration, level,
        /// bonuses and munitions are pushed into managers here, while the full object is kept in
        /// lastRestoredSavedGame.
        /// </summary>
        internal bool RestoreAvancement()
        {
            if(isClearingSavedGame)
            {
                return false;
            }

            // Once a game has been restored in this session, the file is not read again.
            if(avancementRestored)
            {
                return true;
            }
            isRestoring = true;

            string encodedSavedGame = null;
            try {
                // A missing or unreadable file throws and is reported as false, not as an error.
                encodedSavedGame = File.ReadAllText(savedGameFullPath);
            }
            catch(Exception) {
                isRestoring = false;
                return false;
            }

            if(string.IsNullOrWhiteSpace(encodedSavedGame))
            {
                isRestoring = false;
                return false;
            }

            string json = DecodeFrom64(encodedSavedGame);

            if(json == null) {
                isRestoring = false;
                return false;
            }

            ArmedFlyingRobotFrogSavedGame savedGame = null;
            try {
                savedGame = JsonUtility.FromJson<ArmedFlyingRobotFrogSavedGame>(json);
            }
            catch(Exception) {
                isRestoring = false;
                return false;
            }

            if(savedGame == null) {
                isRestoring = false;
                return false;
            }


            Singleton<Deroulement>.Instance.isMute = savedGame.isMute;
            Singleton<Deroulement>.Instance.isVibrationAllowed = savedGame.isVibrationAllowed;
            Singleton<Deroulement>.Instance.uiBtnToggleVibration.isOn = Singleton<Deroulement>.Instance.isVibrationAllowed;
            Singleton<Deroulement>.Instance.level = savedGame.currentLevel;

            // Bonuses are fixed-width: four counts of two digits each. Short strings are padded
            // with zeros; for example "0312" becomes "03120000", giving 3, 12, 0 and 0. Characters
            // past the eighth are ignored, and a pair that is not a number sets its count to 0.
            string bonuses = savedGame.bonuses;
            if(!string.IsNullOrEmpty(bonuses))
            {
                bonuses = bonuses.PadRight(8, '0');
                int.TryParse(string.Format("{0}{1}", bonuses[0], bonuses[1]), out Singleton<Deroulement>.Instance.nbBonus1);
                int.TryParse(string.Format("{0}{1}", bonuses[2], bonuses[3]), out Singleton<Deroulement>.Instance.nbBonus2);
                int.TryParse(string.Format("{0}{1}", bonuses[4], bonuses[5]), out Singleton<Deroulement>.Instance.nbBonus3);
                int.TryParse(string.Format("{0}{1}", bonuses[6], bonuses[7]), out Singleton<Deroulement>.Instance.nbBonus4);
            }
            // Munitions use five three-digit fields in the same way; for example "005010" becomes
            // "005010000000000", giving 5 and 10 followed by three zeros. The last field is
            // nbBombPackantes.
            string munitions = savedGame.munitions;
            if(!string.IsNullOrEmpty(munitions))
            {
                munitions = munitions.PadRight(15, '0');
                int.TryParse(string.Format("{0}{1}{2}", munitions[0], munitions[1], munitions[2]), out Singleton<MunitionsManager>.Instance.nbMunitions002);
                int.TryParse(string.Format("{0}{1}{2}", munitions[3], munitions[4], munitions[5]), out Singleton<MunitionsManager>.Instance.nbMunitions003);
                int.TryParse(string.Format("{0}{1}{2}", munitions[6], munitions[7], munitions[8]), out Singleton<MunitionsManager>.Instance.nbMunitions004);
                int.TryParse(string.Format("{0}{1}{2}", munitions[9], munitions[10], munitions[11]), out Singleton<MunitionsManager>.Instance.nbMunitions005);

                int.TryParse(string.Format("{0}{1}{2}", munitions[12], munitions[13], munitions[14]), out Singleton<MunitionsManager>.Instance.nbBombPackantes);
            }


            // Only a fully parsed game is cached and marks the session as restored.
            lastRestoredSavedGame = savedGame;
            avancementRestored = true;
            isRestoring = false;
            return true;
        }

        internal string AvancementToJsonString()
        {
			return JsonUtility.ToJson(AvancementToObject());
        }


        /// <summary>
        /// Builds a saved-game object from the current manager state. The fixed-width formats
        /// round-trip with RestoreAvancement only while each bonus stays within 0 to 99 and each
        /// munition count within 0 to 999; for example a bonus of 7 is written as "07" and a
        /// munition count of 5 as "005".
        /// </summary>
        internal ArmedFlyingRobotFrogSavedGame AvancementToObject()
        {
            ArmedFlyingRobotFrogSavedGame savedGame = new ArmedFlyingRobotFrogSavedGame();
            savedGame.isVibrationAllowed = Singleton<Deroulement>.Instance.isVibrationAllowed;
            savedGame.isMute = Singleton<Deroulement>.Instance.isMute;
            savedGame.currentLevel = Singleton<Deroulement>.Instance.level;
            savedGame.bonuses = string.Format("{0:00}{1:00}{2:00}{3:00}", Singleton<Deroulement>.Instance.nbBonus1, Singleton<Deroulement>.Instance.nbBonus2, Singleton<Deroulement>.Instance.nbBonus3, Singleton<Deroulement>.Instance.nbBonus4);
            savedGame.munitions = string.Format("{0:000}{1:000}{2:000}{3:000}{4:000}", Singleton<MunitionsManager>.Instance.nbMunitions002, Singleton<MunitionsManager>.Instance.nbMunitions003, Singleton<MunitionsManager>.Instance.nbMunitions004, Singleton<MunitionsManager>.Instance.nbMunitions005, Singleton<MunitionsManager>.Instance.nbBombPackantes);
            savedGame.nbStars = Singleton<StarsManager>.Instance.GetNbStars();
            savedGame.unlockedLevels = Singleton<LevelSelector>.Instance.GetUnlockedLevelsAsString();
            savedGame.beatenBosses = Singleton<LevelSelector>.Instance.GetBeatenBossesAsString();
            savedGame.unlockedPiecesOfStuff = Singleton<StuffManager>.Instance.GetJsonUnlockedPieces();
            savedGame.equipment = Singleton<StuffManager>.Instance.GetJsonEquipment();
            savedGame.equipmentColors = Singleton<StuffManager>.Instance.GetJsonColors();
            return savedGame;
        }

        /// <summary>
        /// Returns a fresh object holding the cached values, so a caller that changes its fields
        /// does not alter the cache. Returns null if nothing has been restored, moved or saved, or
        /// after a wipe.
        /// </summary>
        internal ArmedFlyingRobotFrogSavedGame GetLastRestoredSavedGame()
        {
            if(lastRestoredSavedGame == null)
            {
                return null;
            }

            return new ArmedFlyingRobotFrogSavedGame() {
                isVibrationAllowed = lastRestoredSavedGame.isVibrationAllowed,
                isMute = lastRestoredSavedGame.isMute,
                currentLevel = lastRestoredSavedGame.currentLevel,
                bonuses = lastRestoredSavedGame.bonuses.Clone() as string,
                munitions = lastRestoredSavedGame.munitions.Clone() as string,
                nbStars = lastRestoredSavedGame.nbStars,
                unlockedLevels = lastRestoredSavedGame.unlockedLevels.Clone() as string,
                beatenBosses = lastRestoredSavedGame.beatenBosses.Clone() as string,
                unlockedPiecesOfStuff = lastRestoredSavedGame.unlockedPiecesOfStuff.Clone() as string,
                equipment = lastRestoredSavedGame.equipment.Clone() as string,
                equipmentColors = lastRestoredSavedGame.equipmentColors.Clone() as string
            };
        }
        #endregion
    }
}
