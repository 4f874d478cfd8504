/*
 * Drives the menus through GameRunner command strings ("click", "key", "press", "suspend", "wait",
 * "show") and checks the game state they leave. Each test starts a fresh game. Pausing stops both
 * Time.timeScale and Time.time. The options panel toggles sound and vibration, and an open
 * ControlMapper blocks clicks on other buttons. Escape closes a panel and puts the selection back
 * on the button that opened it. The quit test runs the game in a separate process because quitting
 * ends that process.
 */
using System.IO;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    public class MenuTests
    {
        // Job 3: Escape, the "Pause" action and the pause button freeze the level; Resume goes on.
        [Fact]
        public void PauseAndResume()
        {
            var game = GameRunner.Start();
            // Sent to the background at the main menu: nothing changes.
            string menu = game.Play("show");
            // Both outputs are cut at the first newline of the first one, so only the screen below
            // that line is compared; suspending at the main menu must leave it unchanged and must
            // not set the pause flag.
            Assert.Equal(menu.Substring(menu.IndexOf('\n')), game.Play("suspend; show").Substring(menu.IndexOf('\n')));
            Assert.False(Deroulement.Instance.jeuEnPause);
            game.Play("click uiBtnCurrentWorldTour; click uiBtnSelectLevel01; wait 4");
            // A running level has a time scale of 1, the baseline for the pause checks below.
            Assert.Equal(1f, Time.timeScale);

            game.Play("key Escape");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Deroulement.Instance.jeuEnPause);
            Assert.Equal("uiBtnReprendre", GameRunner.Selected());
            // Time.time is read before and after a wait: equal values show that the pause stops
            // game time.
            float pausedAt = Time.time;
            game.Play("wait 1");
            Assert.Equal(pausedAt, Time.time);

            string screen = game.Play("click uiBtnReprendre; show");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("uiBtnPause [button]", screen);
            Assert.DoesNotContain("uiMenuPanel", screen);

            // Three routes reach the same state: the Pause action freezes the game, Escape resumes
            // it, and the pause button freezes it again.
            game.Play("press Pause");
            Assert.Equal(0f, Time.timeScale);
            game.Play("key Escape");
            Assert.Equal(1f, Time.timeScale);
            game.Play("click uiBtnPause");
            Assert.Equal(0f, Time.timeScale);

            // Sent to the background during play, the level pauses with its menu.
            screen = game.Play("click uiBtnReprendre; suspend; show");
            // The level was resumed just before, so the zero time scale here comes from the
            // suspend alone.
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("uiBtnReprendre [button]", screen);
        }

        // Job 4: the options panel, sound, vibration, the controls panels and the ControlMapper.
        [Fact]
        public void OptionsSoundVibrationAndControls()
        {
            var game = GameRunner.Start();
            game.Play("click uiBtnOptions");
            Assert.Equal("uiBtnSound", GameRunner.Selected());

            // The sound button toggles: the first click mutes (volume 0, soundoff icon) and the
            // second restores volume 1.
            string screen = game.Play("click uiBtnSound; show");
            Assert.Contains("soundIcon [image soundoff]", screen);
            Assert.Equal(0f, AudioListener.volume);
            screen = game.Play("click uiBtnSound; show");
            Assert.Contains("soundIcon [image soundon]", screen);
            Assert.Equal(1f, AudioListener.volume);

            Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
            // Vibration is stopped before each read so that motor 0 holds only what
            // VibrateMedium(1f) set: 0.5 while vibration is allowed, 0 once the toggle has turned
            // it off.
            player.StopVibration();
            RobotFrog.Instance.VibrateMedium(1f);
            Assert.Equal(0.5f, player.GetVibration(0));
            player.StopVibration();
            game.Play("click uiBtnToggleVibration");
            Assert.False(Deroulement.Instance.isVibrationAllowed);
            RobotFrog.Instance.VibrateMedium(1f);
            Assert.Equal(0f, player.GetVibration(0));

            ControlMapper mapper = Object.FindObjectOfType<ControlMapper>();
            // One frame passes before isOpen is read.
            game.Play("click uiBtnRewiredRemapper; frames 1");
            Assert.True(mapper.isOpen);
            // While the mapper is open, a click on the sound button is refused; once UICancel
            // closes it, the same click goes through.
            Assert.Contains("cannot click uiBtnSound", game.Play("click uiBtnSound"));
            game.Play("press UICancel; frames 1");
            Assert.False(mapper.isOpen);
            Assert.DoesNotContain("cannot click", game.Play("click uiBtnSound"));

            // Escape closes the options panel and puts the selection back on the options button.
            game.Play("key Escape");
            Assert.False(Deroulement.Instance.uiOptionsPanel.activeSelf);
            Assert.Equal("uiBtnOptions", GameRunner.Selected());
        }

        // Job 4: in training, the controls button of the bar shows and hides the gamepad panel, whose layout buttons switch pages.
        [Fact]
        public void ControlsPanelSwitchesLayouts()
        {
            var game = GameRunner.Start();
            // Training opens with the gamepad layout page, and the two layout buttons swap the
            // sub-panels.
            game.Play("click uiBtnNouvellePartie; click uiBtnTraining; wait 2");
            string screen = game.Play("show");
            Assert.Contains("uiGamePadPanelGamepadSubPanel", screen);
            screen = game.Play("click uiBtnToKeyboardMouseLayout; show");
            Assert.Contains("uiGamePadPanelKeyboardMouseSubPanel", screen);
            Assert.DoesNotContain("uiGamePadPanelGamepadSubPanel", screen);
            screen = game.Play("click uiBtnToGamepadLayout; show");
            Assert.Contains("uiGamePadPanelGamepadSubPanel", screen);
            // The bar button hides the whole controls panel, and a second click shows it again.
            screen = game.Play("click uiBtnControlMapMentionInUIBar; show");
            Assert.DoesNotContain("uiGamePadPanel", screen);
            screen = game.Play("click uiBtnControlMapMentionInUIBar; show");
            Assert.Contains("uiGamePadPanel", screen);
        }

        // Job 5: the info panel, the manual and site links.
        [Fact]
        public void InfoPanelAndLinks()
        {
            var game = GameRunner.Start();
            game.Play("click uiBtnInfo");
            Assert.Equal("uiInfoPanelScrollbar", GameRunner.Selected());
            // The link is checked through the "open url:" line the command prints.
            Assert.Contains("open url: https://www.fenvitor.com/games/terminafrog-hell-o-world/manual", game.Play("click uiBtnReadManual"));
            game.Play("key Escape");
            Assert.False(Deroulement.Instance.uiInfoPanel.activeSelf);
            Assert.Equal("uiBtnInfo", GameRunner.Selected());
            game.Play("click uiBtnInfo; click uiBtnCloseInfoPanel");
            Assert.False(Deroulement.Instance.uiInfoPanel.activeSelf);
            Assert.Contains("open url: https://www.fenvitor.com/", game.Play("click uiBtnFenviTor"));
        }

        // Job 5: the quit button ends the game.
        [Fact]
        public void QuitEndsTheGame()
        {
            // Because quitting ends the process, the output must end with "quit" and hold no frame
            // marker, which shows that the "show" after the click never ran.
            string output = GameRunner.PlayInProcess("wait 3; click uiBtnQuitter; show");
            Assert.EndsWith("quit\n", output);
            Assert.DoesNotContain("--- frame", output);
        }
    }
}
