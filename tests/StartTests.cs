using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    public class StartTests
    {
        // Job 1: the loading bar runs, then the main menu shows the version, the stars and its buttons.
        [Fact]
        public void StartReachesMainMenu()
        {
            string screens = GameRunner.PlayInProcess("frames 1; show; wait 3; show; quit");
            string[] screen = screens.Split("--- frame");
            Assert.Contains("loadingSlider [slider", screen[1]);
            string menu = screen[2];
            Assert.DoesNotContain("loadingSlider", menu);
            Assert.Contains("uiTxtVersion \"v1.0.0\"", menu);
            Assert.Contains("uiTxtNbTotalEtoiles \"0\"", menu);
            foreach (string button in new[] { "uiBtnCurrentWorldTour", "uiBtnNouvellePartie", "uiBtnOptions", "uiBtnInfo", "uiBtnQuitter" })
            {
                Assert.Contains(button + " [button]", menu);
            }
            Assert.Contains("\"New game\"", menu);
            Assert.DoesNotContain("uiBtnReprendre", menu);
            Assert.Contains("selected: uiBtnCurrentWorldTour", menu);
            // Every loading step that was announced came, so the bar ended full.
            GameRunner.Start();
            Assert.Equal(LoadingScreen.Instance.loadingSlider.maxValue, LoadingScreen.Instance.loadingSlider.value);
            // The arsenal bar's lower limit is its lower edge in the world.
            var corners = new UnityEngine.Vector3[4];
            UIManager.Instance.uiArmesBarPanel.GetComponent<UnityEngine.RectTransform>().GetWorldCorners(corners);
            Assert.Equal(corners[0].y, UIManager.Instance.uiArmesBarWorldPointMinY, 3);
        }

        // Job 2: a French system gets the French texts.
        [Fact]
        public void FrenchCultureGivesFrenchTexts()
        {
            var game = GameRunner.Start(culture: "fr-FR");
            string menu = game.Play("show");
            Assert.Equal(LanguagesEnum.fr, LocalizationManager.Instance.currentLanguage);
            Assert.Contains("\"Nouvelle partie\"", menu);
            Assert.Contains("\"Quitter\"", menu);
            Assert.DoesNotContain("\"New game\"", menu);
        }
    }
}
