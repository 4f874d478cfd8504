/*
 * Drives the game with scripted input strings sent through GameRunner and Example.Game, then
 * checks the singleton managers and the text dump that "show" returns. Each test starts a game,
 * sometimes from a data folder built by GameRunner.SavedAt with a given level, star count, beaten
 * bosses or ammunition. The training and tutorial tests follow a mode from its menu button to its
 * exit. The world-tour and arsenal tests spend stars, then read the saved JSON through
 * GameRunner.SavedJson to confirm the new totals reached the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    public class ModesTourAndShopTests
    {
        // Job 14: training runs endless waves with free bonuses and every weapon at 999; Pause leaves it and frees the flies.
        [Fact]
        public void TrainingIsEndless()
        {
            var game = GameRunner.Start();
            // "show" returns the screen as text lines such as name "text" or name [kind], and the
            // Contains checks below match those lines literally.
            string screen = game.Play("click uiBtnNouvellePartie; click uiBtnTraining; wait 4; show");
            Assert.True(Deroulement.Instance.trainingMode);
            Assert.Contains("uiTextNiveau \"Training\"", screen);
            Assert.Contains("uiTextBtnBonus1 \"99\"", screen);
            Assert.Contains("uiTxtBtnArme004 \"999\"", screen);
            // Bonus 1 halves Time.timeScale, so a reading of 0.5 proves it fired, while the count
            // still reading 99 afterwards shows training does not spend it.
            game.Play("press Bonus1");
            Assert.Equal(0.5f, Time.timeScale);
            Assert.Contains("uiTextBtnBonus1 \"99\"", game.Play("show"));
            // FlyingFly gives null when no fly is in the air, so a non-null result shows the waves
            // have begun after the four-second wait.
            Assert.True(game.FlyingFly() != null);

            // Pause ends training rather than pausing it: the flag drops, the menu comes back, no
            // Mouche_ object is listed, and time runs at normal speed again, undoing the bonus
            // slowdown.
            screen = game.Play("press Pause; show");
            Assert.False(Deroulement.Instance.trainingMode);
            Assert.Contains("uiMenuPanel", screen);
            Assert.DoesNotContain("Mouche_", screen);
            Assert.Equal(1f, Time.timeScale);
        }

        // Job 15: the tutorial's selection panel, the basics and bonuses lessons, reload and stop.
        [Fact]
        public void TutorialLessons()
        {
            var game = GameRunner.Start();
            game.Play("click uiBtnNouvellePartie; click uiBtnTutorial");
            Assert.True(Deroulement.Instance.uiTutorialSelectionPanel.activeSelf);
            // Escape closes the game modes first, then the selection.
            game.Play("key Escape");
            Assert.False(Deroulement.Instance.uiGameModesPanel.activeSelf);
            game.Play("key Escape");
            Assert.False(Deroulement.Instance.uiTutorialSelectionPanel.activeSelf);
            // Reopening both panels and closing with the button shows it is a second way out,
            // apart from Escape.
            game.Play("click uiBtnNouvellePartie; click uiBtnTutorial; click uiBtnCloseTutorialSelectionPanel");
            Assert.False(Deroulement.Instance.uiTutorialSelectionPanel.activeSelf);

            string screen = game.Play("click uiBtnTutorial; click uiBtnBonusesTutorial; wait 2; show");
            Assert.True(Deroulement.Instance.tutorialMode);
            Assert.Equal(TutorialEnum.BONUSES, Deroulement.Instance.currentTuto);
            Assert.Contains("uiBtnReloadTraining [button]", screen);
            Assert.Contains("uiBtnStopTraining [button]", screen);
            Assert.Contains("uiBarModeIconImage [image tutorial-icon]", screen);
            // Bonuses are free in the tutorial.
            game.Play("press Bonus1");
            Assert.Equal(0.5f, Time.timeScale);
            // Time slowed to 0.5 while the held count stayed at 0, so the bonus worked without
            // being owned.
            Assert.Equal(0, Deroulement.Instance.nbBonus1);

            // Reloading keeps tutorial mode on but brings the time scale back to 1, clearing the
            // slowdown from the bonus just used.
            game.Play("click uiBtnReloadTraining; wait 1");
            Assert.True(Deroulement.Instance.tutorialMode);
            Assert.Equal(1f, Time.timeScale);
            screen = game.Play("click uiBtnStopTraining; show");
            Assert.False(Deroulement.Instance.tutorialMode);
            Assert.Contains("uiMenuPanel", screen);
        }

        // Job 16: a locked area says what is missing; with the stars and the previous boss beaten it unlocks, is saved, and starts its first level.
        [Fact]
        public void WorldTourUnlocksAreas()
        {
            // A save at level 5 with 50 stars: area 2 is locked for two reasons, too few stars and
            // the area 1 boss not beaten, and the Cancel text lists both.
            var game = GameRunner.Start(GameRunner.SavedAt(5, stars: 50));
            game.Play("click uiBtnCurrentWorldTour");
            Assert.Equal("uiBtnSelectLevel01", GameRunner.Selected());
            // While either condition is unmet no Unlock button is offered, only Cancel with the
            // reasons.
            string screen = game.Play("click uiBtnLevel02Cost; show");
            Assert.DoesNotContain("uiBtnSelectLevel02Unlock", screen);
            // "50 more stars" with 50 held means area 2 costs 100 here.
            Assert.Contains("uiTxtBtnSelectLevel02Cancel \"Beat the boss of area 1 first\\nEarn 50 more stars\"", screen);
            // The first Escape closes only the OK and Cancel panel; the second closes the level
            // selection.
            game.Play("key Escape");
            Assert.False(LevelSelector.Instance.uiSelectLevel02OKCancelButtonsPanel.activeSelf);
            game.Play("key Escape");
            Assert.False(Deroulement.Instance.uiSelectLevelPanel.activeSelf);

            // The boss string has one character per area, so the leading 1 marks the area 1 boss
            // beaten, and 150 stars cover the 100-star cost.
            string data = GameRunner.SavedAt(10, stars: 150, beatenBosses: "10000000");
            game = GameRunner.Start(data);
            screen = game.Play("click uiBtnCurrentWorldTour; click uiBtnLevel02Cost; show");
            Assert.Contains("uiBtnSelectLevel02Unlock [button]", screen);
            game.Play("click uiBtnSelectLevel02Unlock; frames 2");
            Assert.True(LevelSelector.Instance.IsUnlocked(LevelEnum.Level02));
            // 150 minus the 100-star cost leaves 50.
            Assert.Equal(50, StarsManager.Instance.GetNbStars());
            // unlockedLevels uses the same one-character-per-area layout, and the second 1 is area
            // 2.
            Assert.Contains("\"unlockedLevels\":\"11000000\"", GameRunner.SavedJson(data));
            screen = game.Play("click uiBtnSelectLevel02; wait 1; show");
            // Area 2 opens at level 11, right after the save at level 10.
            Assert.Equal(11, Deroulement.Instance.level);
            Assert.Contains("uiTextNiveau \"Level 11\"", screen);
        }

        // Job 17: the arsenal's tabs, the quantity by packs within what the stars pay for, the cart and its OK and Cancel.
        [Fact]
        public void ArsenalSellsAmmunition()
        {
            // 100 stars and no weapon 2 rounds held, so the 999-round cap and the star budget are
            // the only limits on the quantity.
            string data = GameRunner.SavedAt(3, stars: 100);
            var game = GameRunner.Start(data);
            ArsenalToggleButtonsGroup tabs = StarsManager.Instance.togglebuttonsgroup;
            game.Play("click uiBtnArsenalPanel");
            Assert.True(tabs.uiArsenalAmmoPanel.activeInHierarchy);
            // The category actions move between the tabs in both directions.
            game.Play("press UINextCategory");
            Assert.True(tabs.uiArsenalBonusesPanel.activeInHierarchy);
            Assert.False(tabs.uiArsenalAmmoPanel.activeInHierarchy);
            game.Play("press UIPreviousCategory");
            Assert.True(tabs.uiArsenalAmmoPanel.activeInHierarchy);

            // The quantity starts at one pack of 200, so one More click gives 400, and a price of
            // 32 comes to 8 stars per 100 rounds.
            string screen = game.Play("click uiBtnMoreObject002; show");
            Assert.Contains("uiTxtNbObject002ToBuy \"400\"", screen);
            Assert.Contains("uiTxtPriceObject002ToBuy \"32\"", screen);
            // Never past what is held: 999 rounds at most, in packs of 200.
            screen = game.Play("click uiBtnMoreObject002; click uiBtnMoreObject002; click uiBtnMoreObject002; click uiBtnMoreObject002; show");
            // Four more clicks would reach 1200, but the largest multiple of 200 within 999 is
            // 800; the 64 stars it costs fit in 100, so the round cap is what stops it.
            Assert.Contains("uiTxtNbObject002ToBuy \"800\"", screen);
            screen = game.Play("click uiBtnLessObject002; show");
            Assert.Contains("uiTxtNbObject002ToBuy \"600\"", screen);
            // 600 rounds at 8 stars per 100 cost 48.
            Assert.Contains("uiTxtPriceObject002ToBuy \"48\"", screen);

            screen = game.Play("click uiBtnBuyObject002; show");
            // 100 - 48 = 52, the figure shown in the confirmation.
            Assert.Contains("Buy 600 items for 48 stars? You will have 52 stars left.", screen);
            game.Play("click uiBtnCancelBuyObject002");
            Assert.False(StarsManager.Instance.uiShoppingCartPanel.activeSelf);
            // Cancel closes the cart having spent nothing and added nothing.
            Assert.Equal(100, StarsManager.Instance.GetNbStars());
            Assert.Equal(0, MunitionsManager.Instance.nbMunitions002);

            // OK applies both sides, adding 600 rounds and taking 48 stars, and the new star count
            // reaches the save file.
            game.Play("click uiBtnBuyObject002; click uiBtnOKBuyObject002; frames 2");
            Assert.Equal(600, MunitionsManager.Instance.nbMunitions002);
            Assert.Equal(52, StarsManager.Instance.GetNbStars());
            Assert.Contains("\"nbStars\":52", GameRunner.SavedJson(data));
        }

        // Bonuses go one by one, up to 99 held and what the stars pay for; Buy is off when the stars are too few.
        [Fact]
        public void ArsenalQuantityCaps()
        {
            // With 30 stars the Buy button for bonus 2 starts disabled; bonus 1 costs 8 each, as
            // the 24 for 3 below shows.
            var game = GameRunner.Start(GameRunner.SavedAt(3, stars: 30));
            game.Play("click uiBtnArsenalPanel; click uiBtnArsenalBonuses");
            Assert.False(StarsManager.Instance.uiBtnBuyBonus002.interactable);
            // Setting 97 held leaves room for only 2 under the 99 cap, so the third More click
            // changes nothing.
            Deroulement.Instance.nbBonus1 = 97;
            string screen = game.Play("click uiBtnMoreBonus001; click uiBtnMoreBonus001; click uiBtnMoreBonus001; show");
            Assert.Contains("uiTxtNbBonus001ToBuy \"2\"", screen);
            Deroulement.Instance.nbBonus1 = 0;
            // With none held, the star budget is the limit: 3 × 8 = 24 fits in 30 and a fourth at
            // 32 does not, so the quantity stops at 3.
            screen = game.Play("click uiBtnLessBonus001; click uiBtnMoreBonus001; click uiBtnMoreBonus001; click uiBtnMoreBonus001; click uiBtnMoreBonus001; show");
            Assert.Contains("uiTxtNbBonus001ToBuy \"3\"", screen);
            Assert.Contains("uiTxtPriceBonus001ToBuy \"24\"", screen);
        }
    }
}
