using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    public class LevelTests
    {
        // Job 7: a won level: GET READY, flies, score, the win message, stars and their notes; Next goes on to level 2 and saves it.
        [Fact]
        public void WonLevelEarnsStarsAndGoesOn()
        {
            string data = GameRunner.NewDataFolder();
            var game = GameRunner.StartLevelOne(data);
            string screen = game.Play("frames 5; show");
            Assert.Contains("uiTxtMessage \"GET READY\"", screen);
            Assert.Contains("uiTextNiveau \"Level 1\"", screen);
            Assert.Contains("bulleBDTxt \"You shall not pass!\"", screen);
            screen = game.Play("wait 4; show");
            Assert.Contains("Mouche_00", screen);

            game.PlayLevel();
            // The flies' shots sometimes get the better of the bot: a lost try is retried, as a player would.
            for (int tries = 1; !Deroulement.Instance.gagne && tries < 4; tries++)
            {
                game.Play("click uiBtnNextOrReload; wait 4");
                game.PlayLevel();
            }
            screen = game.Play("show");
            Assert.True(Deroulement.Instance.gagne);
            Assert.True(Deroulement.Instance.score >= 50f);
            Assert.Contains("uiTxtMessage \"You win!\"", screen);
            Assert.Contains("uiScoreEtoile1", screen);
            Assert.True(StarsManager.Instance.GetNbStars() >= 2);
            Assert.Contains("uiTxtNbTotalEtoiles \"" + StarsManager.Instance.GetNbStars() + "\"", screen);

            screen = game.Play("click uiBtnNextOrReload; wait 1; show");
            Assert.Contains("uiTextNiveau \"Level 2\"", screen);
            Assert.Contains("\"currentLevel\":2", GameRunner.SavedJson(data));
        }

        // Job 7: a lost level shows the red message and Retry; Retry plays the same level again.
        [Fact]
        public void LostLevelRetries()
        {
            var game = GameRunner.StartLevelOne();
            game.PlayLevel(aim: false);
            string screen = game.Play("show");
            Assert.False(Deroulement.Instance.gagne);
            Assert.Contains("uiTxtMessage \"You lose!\"", screen);
            Assert.Equal(Color.red, Deroulement.Instance.uiMessagePanel.GetComponent<UnityEngine.UI.Image>().color);
            Assert.Contains("uiTxtBtnNextOrReload \"Retry\"", screen);
            Assert.Equal(0, StarsManager.Instance.GetNbStars());

            screen = game.Play("click uiBtnNextOrReload; wait 4; show");
            Assert.Equal(1, Deroulement.Instance.level);
            Assert.False(Deroulement.Instance.niveauTermine);
            Assert.DoesNotContain("You lose!", screen);
            Assert.Contains("Mouche_00", screen);
        }

        // The win rule: half of the flies' resistance eaten wins, just under it loses; the stars follow the score.
        [Theory]
        [InlineData(0, true, 2)]
        [InlineData(-1, false, 0)]
        public void HalfTheResistanceWins(int offset, bool won, int stars)
        {
            var game = GameRunner.StartLevelOne();
            game.Play("frames 2");
            List<Mouche> flies = Deroulement.Instance.Opponents;
            int total = flies.Where(m => !m.toxic).Sum(m => (int)m.ResistanceInitiale);
            int wanted = (int)Math.Ceiling(total / 2.0) + offset;
            // The flies whose resistance adds up to the wanted part are eaten, the others lost.
            var reachable = new Dictionary<int, List<Mouche>> { { 0, new List<Mouche>() } };
            foreach (Mouche fly in flies.Where(m => !m.toxic))
            {
                foreach (var sum in reachable.ToList())
                {
                    int next = sum.Key + (int)fly.ResistanceInitiale;
                    if (!reachable.ContainsKey(next))
                    {
                        reachable[next] = sum.Value.Concat(new[] { fly }).ToList();
                    }
                }
            }
            Assert.True(reachable.ContainsKey(wanted));
            foreach (Mouche fly in flies)
            {
                fly.isEaten = reachable[wanted].Contains(fly);
                fly.isLost = !fly.isEaten;
            }
            game.PlayLevel(aim: false);
            Assert.True(Deroulement.Instance.niveauTermine);
            Assert.Equal(won, Deroulement.Instance.gagne);
            Assert.Equal(stars, StarsManager.Instance.GetNbStars());
        }

        // The level kinds follow the last digit of the level.
        [Theory]
        [InlineData(13, "moulon")]
        [InlineData(14, "clear")]
        [InlineData(17, "bombs")]
        [InlineData(20, "boss")]
        [InlineData(21, "normal")]
        public void LevelKindFollowsLastDigit(int level, string kind)
        {
            var game = GameRunner.Start(GameRunner.SavedAt(level));
            game.Play("click uiBtnReprendre; frames 2");
            Deroulement d = Deroulement.Instance;
            Assert.Equal(level, d.level);
            Assert.Equal(kind == "moulon", d.isMoulonLevel);
            Assert.Equal(kind == "clear", d.isDegagezLesMouchesStage);
            Assert.Equal(kind == "bombs", d.isBombLevel);
            Assert.Equal(kind == "boss", d.bossLevel);
        }
    
        // Job 12: the boss takes hits and falls with its last line; the level is won, the boss beaten and saved, and the boss stars show.
        [Fact]
        public void BossFallsAndIsBeaten()
        {
            string data = GameRunner.SavedAt(10);
            var game = GameRunner.Start(data);
            game.Play("click uiBtnReprendre; wait 4");
            Mouche boss = UnityEngine.Object.FindObjectsOfType<Mouche>().Single(m => m.isBoss);
            Assert.Equal(1600f, boss.ResistanceInitiale);
            // A shorter fight: the boss has little resistance left.
            boss.ResistanceActuelle = 40f;
            game.PlayLevel();
            Assert.True(boss.isEaten);
            Assert.Equal("Hasta la vista, fly!", BulleBDManager.Instance.bulleBDTxt.text);
            Assert.True(Deroulement.Instance.gagne);
            Assert.StartsWith("1", LevelSelector.Instance.GetBeatenBossesAsString());
            Assert.Contains("\"beatenBosses\":\"1", GameRunner.SavedJson(data));
            Assert.True(UIManager.Instance.bossStarsX3.activeSelf);
            // All the resistance eaten: 5 stars, 1 more for the first ten levels, three times over for a boss.
            Assert.Equal(18, StarsManager.Instance.GetNbStars());
            // No Next after a boss: the world tour takes over.
            Assert.Contains("uiBtnEndStageSelectLevel [button]", game.Play("show"));
            Assert.DoesNotContain("uiBtnNextOrReload", game.Play("show"));
        }

        // Job 13: flies that shoot hit the frog; the life bar goes down and at no life left the level is lost.
        [Fact]
        public void EnemyBulletsEmptyTheLifeBar()
        {
            var game = GameRunner.Start(GameRunner.SavedAt(10));
            game.Play("click uiBtnReprendre; wait 4");
            // The frog stays under the boss and does not shoot back.
            game.PlayLevel(aim: false);
            Assert.True(RobotFrog.Instance.vieCounter <= 0f);
            Assert.Equal(0f, RobotFrog.Instance.BarreDeVie.fillAmount);
            Assert.False(Deroulement.Instance.gagne);
            string screen = game.Play("show");
            Assert.Contains("uiTxtMessage \"You lose!\"", screen);
            Assert.Contains("BarreDeVie [fill 0]", screen);
        }
    
        // Job 19: every ten levels the backgrounds and the music change with their fades; the backgrounds scroll and repeat.
        [Fact]
        public void AreasChangeBackgroundsAndMusic()
        {
            var game = GameRunner.StartLevelOne();
            game.Play("wait 2");
            Assert.Equal("background_inf_001", SceneManager.Instance.background_inf_SR.sprite.name);
            Assert.Equal("background_sup_001", SceneManager.Instance.background_sup_repeat_SR.sprite.name);
            Assert.Equal("01", SceneManager.Instance.musicAudioSource.clip.name);
            Assert.True(SceneManager.Instance.musicAudioSource.isPlaying);

            // The two tiles of a layer stand one above the other and move down, and the lower one jumps back on top.
            Transform tile = SceneManager.Instance.background_inf_SR.transform;
            Transform repeat = SceneManager.Instance.background_inf_repeat_SR.transform;
            float height = repeat.position.y - tile.position.y;
            Assert.True(height > 0f);
            float y = tile.position.y;
            game.Play("wait 1");
            Assert.True(tile.position.y < y);
            game.Play("wait " + (height / 0.5f + 1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.True(tile.position.y > repeat.position.y);

            game = GameRunner.Start(GameRunner.SavedAt(11));
            game.Play("click uiBtnReprendre; frames 20");
            // Fading out.
            Assert.True(SceneManager.Instance.background_inf_SR.color.a < 1f);
            game.Play("wait 4");
            Assert.Equal("background_inf_002", SceneManager.Instance.background_inf_SR.sprite.name);
            Assert.Equal("background_sup_002", SceneManager.Instance.background_sup_SR.sprite.name);
            Assert.Equal("02", SceneManager.Instance.musicAudioSource.clip.name);
            Assert.Equal(1f, SceneManager.Instance.background_inf_SR.color.a);
            Assert.Equal(0.75f, SceneManager.Instance.musicAudioSource.volume);
        }
    }
}
