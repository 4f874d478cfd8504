using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    public class StartTests
    {
        // Job 1: the loading bar runs, then the main menu shows the version, the stars and its buttons.
        [Fact]
        public void StartReachesMainMenu()
        {
            string screen = GameRunner.Play("frames 1; show; wait 5; show");
            string[] screens = screen.Split("--- frame");
            Assert.Contains("loadingSlider [slider", screens[1]);
            string menu = screens[2];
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
        }

        // Job 2: a French system gets the French texts.
        [Fact]
        public void FrenchCultureGivesFrenchTexts()
        {
            string menu = GameRunner.Play("wait 5; show", culture: "fr-FR");
            Assert.Contains("\"Nouvelle partie\"", menu);
            Assert.Contains("\"Quitter\"", menu);
            Assert.DoesNotContain("\"New game\"", menu);
        }
    }
}
