/*
 * Checks that progress round-trips through SavedGame.dat in a test data folder, and that
 * PlayerPrefs, backed here by PlayerPrefs.json in the same folder, can be wiped and migrated.
 * State is set straight on the singletons Deroulement, MunitionsManager, StarsManager and
 * LevelSelector and written through the Save helper. It is then read back either as JSON through
 * GameRunner.SavedJson or by starting the game again on the same folder. The wipe tests go through
 * the options menu and its confirm panel, checking that Cancel and Escape keep the data and OK
 * clears it.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    public class SaveTests
    {
        /// <summary>
        /// SaveAvancement is started by name as a coroutine, and the two played frames give it time
        /// to run before the callers read the file.
        /// </summary>
        private static void Save(Example.Game game)
        {
            SavedGameManager.Instance.StartCoroutine("SaveAvancement");
            game.Play("frames 2");
        }

        // Job 6: wiping the saved game asks first; Cancel keeps everything, OK brings the progress back to the start.
        [Fact]
        public void WipeSavedGameAfterConfirm()
        {
            string data = GameRunner.NewDataFolder();
            var game = GameRunner.Start(data);
            Deroulement.Instance.level = 3;
            Deroulement.Instance.nbBonus1 = 4;
            MunitionsManager.Instance.nbMunitions002 = 30;
            // Unlocking the second area pays its 100 stars.
            StarsManager.Instance.AddStars(220, 1);
            LevelSelector.Instance.Unlock(LevelEnum.Level02);
            Save(game);
            Assert.True(File.Exists(Path.Combine(data, "SavedGame.dat")));

            // The panel text and the globe icon mark a saved-game wipe; the settings wipe shows a
            // cog instead.
            string screen = game.Play("click uiBtnOptions; click uiBtnCleanData; click uiBtnWipeSavedGame; frames 3; show");
            Assert.Contains("uiTxtConfirmWipeDataPanel \"Erase the saved game?\"", screen);
            Assert.Contains("whatToWipeImg [image globeIcon]", screen);

            game.Play("click uiBtnCancelConfirmWipeData");
            Assert.False(SavedGameManager.Instance.uiConfirmWipeDataPanel.activeSelf);
            // Cancel keeps the file and the 120 stars, which is 220 minus the 100 paid for area 2.
            Assert.True(File.Exists(Path.Combine(data, "SavedGame.dat")));
            Assert.Equal(120, StarsManager.Instance.GetNbStars());

            // Escape on the open confirm panel acts like Cancel.
            game.Play("click uiBtnWipeSavedGame; frames 3; key Escape");
            Assert.False(SavedGameManager.Instance.uiConfirmWipeDataPanel.activeSelf);
            Assert.Equal(120, StarsManager.Instance.GetNbStars());

            // After OK the file is deleted and progress starts over: level 1, no stars, bonuses or
            // rounds, and area 1 as the only unlocked area.
            game.Play("click uiBtnWipeSavedGame; frames 3; click uiBtnOKConfirmWipeData; frames 2");
            Assert.False(File.Exists(Path.Combine(data, "SavedGame.dat")));
            Assert.Equal(1, Deroulement.Instance.level);
            Assert.Equal(0, StarsManager.Instance.GetNbStars());
            Assert.Equal(0, Deroulement.Instance.nbBonus1);
            Assert.Equal(0, MunitionsManager.Instance.nbMunitions002);
            Assert.True(LevelSelector.Instance.IsUnlocked(LevelEnum.Level01));
            Assert.False(LevelSelector.Instance.IsUnlocked(LevelEnum.Level02));
        }

        // Job 6: wiping the settings empties PlayerPrefs.
        [Fact]
        public void WipeSettingsEmptiesPlayerPrefs()
        {
            string data = GameRunner.NewDataFolder();
            // PlayerPrefs are seeded from the folder's PlayerPrefs.json before start, so the wipe
            // has a key to remove.
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"hardcoreBestScore\":\"12\"}");
            var game = GameRunner.Start(data);
            string screen = game.Play("click uiBtnOptions; click uiBtnCleanData; click uiBtnWipeSettings; frames 3; show");
            Assert.Contains("uiTxtConfirmWipeDataPanel \"Reset all settings?\"", screen);
            Assert.Contains("whatToWipeImg [image cogIcon]", screen);
            game.Play("click uiBtnOKConfirmWipeData");
            // GetString gives the empty string for a missing key, and the backing file is left as
            // an empty JSON object.
            Assert.Equal(string.Empty, PlayerPrefs.GetString("hardcoreBestScore"));
            Assert.Equal("{}", File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
        }

        // Job 18: the progress written when the code saves comes back on a restart with the same folder.
        [Fact]
        public void ProgressSurvivesRestart()
        {
            string data = GameRunner.NewDataFolder();
            var game = GameRunner.Start(data);
            // Toggling sound and vibration once each sets isMute to true and isVibrationAllowed to
            // false, which is checked after the restart.
            game.Play("click uiBtnOptions; click uiBtnSound; click uiBtnToggleVibration; click uiBtnCloseOptionsPanel");
            Deroulement.Instance.level = 12;
            Deroulement.Instance.nbBonus1 = 3;
            Deroulement.Instance.nbBonus2 = 12;
            Deroulement.Instance.nbBonus4 = 7;
            MunitionsManager.Instance.nbMunitions002 = 5;
            MunitionsManager.Instance.nbMunitions003 = 10;
            MunitionsManager.Instance.nbMunitions005 = 0;
            MunitionsManager.Instance.nbBombPackantes = 2;
            // 260 stars less the 100 spent unlocking area 2 gives the 160 expected after the
            // restart.
            StarsManager.Instance.AddStars(260, 1);
            LevelSelector.Instance.Unlock(LevelEnum.Level02);
            LevelSelector.Instance.SetBossIsBeaten(LevelEnum.Level01);
            Save(game);

            string json = GameRunner.SavedJson(data);
            // Bonuses are saved as two digits each in order 1 to 4: 03, 12, 00, 07; bonus 3 was
            // never set, so it is saved as 00.
            Assert.Contains("\"bonuses\":\"03120007\"", json);
            // Rounds are three digits each for weapons 002, 003, 004, 005 and the sticky bombs:
            // 005, 010, 000, 000, 002.
            Assert.Contains("\"munitions\":\"005010000000002\"", json);

            // Starting again on the same folder rebuilds the checked values from the saved file.
            game = GameRunner.Start(data);
            Assert.Equal(12, Deroulement.Instance.level);
            Assert.True(Deroulement.Instance.isMute);
            Assert.False(Deroulement.Instance.isVibrationAllowed);
            Assert.Equal(new[] { 3, 12, 0, 7 }, new[] { Deroulement.Instance.nbBonus1, Deroulement.Instance.nbBonus2, Deroulement.Instance.nbBonus3, Deroulement.Instance.nbBonus4 });
            Assert.Equal(new[] { 5, 10, 0, 0, 2 }, new[] { MunitionsManager.Instance.nbMunitions002, MunitionsManager.Instance.nbMunitions003, MunitionsManager.Instance.nbMunitions004, MunitionsManager.Instance.nbMunitions005, MunitionsManager.Instance.nbBombPackantes });
            Assert.Equal(160, StarsManager.Instance.GetNbStars());
            Assert.True(LevelSelector.Instance.IsUnlocked(LevelEnum.Level02));
            // Only the first character is checked, the area 1 boss marked beaten above.
            Assert.StartsWith("1", LevelSelector.Instance.GetBeatenBossesAsString());

            string screen = game.Play("show");
            // With a saved level the menu offers Resume, which starts the game at level 12.
            Assert.Contains("uiBtnReprendre [button]", screen);
            screen = game.Play("click uiBtnReprendre; wait 2; show");
            Assert.Contains("uiTextNiveau \"Level 12\"", screen);
        }

        // Job 18: an old progress kept in PlayerPrefs is moved into the file and its keys deleted.
        [Fact]
        public void OldSettingsMoveToTheFile()
        {
            string data = GameRunner.NewDataFolder();
            // Old-style keys: currentlevel in lower case and stored as a string, with bonus and
            // munitions strings shorter than the file format.
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"),
                "{\"currentlevel\":\"5\",\"isMute\":1,\"nbStars\":42,\"bonuses\":\"0102\",\"munitions\":\"007\",\"unlockedLevels\":\"11000000\",\"beatenBosses\":\"10000000\"}");
            GameRunner.Start(data);
            Assert.Equal(5, Deroulement.Instance.level);
            Assert.Equal(7, MunitionsManager.Instance.nbMunitions002);
            Assert.Equal(42, StarsManager.Instance.GetNbStars());
            Assert.True(LevelSelector.Instance.IsUnlocked(LevelEnum.Level02));
            // After migration the old keys are gone, so the string default is empty and the int
            // default is 0.
            Assert.Equal(string.Empty, PlayerPrefs.GetString("currentlevel"));
            Assert.Equal(0, PlayerPrefs.GetInt("nbStars"));
            string json = GameRunner.SavedJson(data);
            // In the file the level becomes currentLevel, stored as a number.
            Assert.Contains("\"currentLevel\":5", json);
            // The bonus string is copied as found, still four characters long; the padding happens
            // on load.
            Assert.Contains("\"bonuses\":\"0102\"", json);

            // The next start reads the file: the short strings are padded.
            GameRunner.Start(data);
            Assert.Equal(5, Deroulement.Instance.level);
            Assert.True(Deroulement.Instance.isMute);
            // 0102 reads as 1 for bonus 1 and 2 for bonus 2, with bonuses 3 and 4 padded to 0; 007
            // likewise gives weapon 002 seven rounds.
            Assert.Equal(new[] { 1, 2, 0, 0 }, new[] { Deroulement.Instance.nbBonus1, Deroulement.Instance.nbBonus2, Deroulement.Instance.nbBonus3, Deroulement.Instance.nbBonus4 });
            Assert.Equal(7, MunitionsManager.Instance.nbMunitions002);

            // When the file can't be written, the old keys stay for the next start.
            data = GameRunner.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"currentlevel\":\"5\",\"nbStars\":42}");
            // A directory named SavedGame.dat makes writing the file fail, and the migration must
            // then keep the old keys.
            Directory.CreateDirectory(Path.Combine(data, "SavedGame.dat"));
            GameRunner.Start(data);
            Assert.Equal("5", PlayerPrefs.GetString("currentlevel"));
            Assert.Equal(42, PlayerPrefs.GetInt("nbStars"));
        }

        // A save file that is not Base64 leaves the progress as it was.
        [Fact]
        public void SaveFileThatIsNotBase64IsIgnored()
        {
            string data = GameRunner.NewDataFolder();
            // Content that Base64 cannot decode.
            File.WriteAllText(Path.Combine(data, "SavedGame.dat"), "{not base64!}");
            GameRunner.Start(data);
            // Level stays 0 rather than the 1 a wipe gives, no stars are loaded and no saved game
            // is recorded, yet start-up still completes.
            Assert.Equal(0, Deroulement.Instance.level);
            Assert.Equal(0, StarsManager.Instance.GetNbStars());
            Assert.Null(SavedGameManager.Instance.GetLastRestoredSavedGame());
            Assert.True(Deroulement.Instance.isInitialized);
        }
    }
}
