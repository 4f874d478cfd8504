using System.Linq;
using UnityEngine;
using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    public class BonusAndFuryTests
    {
        // Job 9: the four bonuses, by action and button, with their counts and timers; a pickup adds one.
        [Fact]
        public void BonusesActForTheirTime()
        {
            // With 20 of each, no bonus pickup falls in the level.
            var game = GameRunner.Start(GameRunner.SavedAt(2, bonuses: "20202020"));
            game.Play("click uiBtnReprendre; wait 3");
            Deroulement d = Deroulement.Instance;
            // A bonus with a count of 0 does nothing.
            d.nbBonus1 = 0;
            game.Play("press Bonus1");
            Assert.Equal(1f, Time.timeScale);

            d.nbBonus1 = d.nbBonus2 = d.nbBonus3 = d.nbBonus4 = 2;
            game.Play("press Bonus1");
            Assert.Equal(0.5f, Time.timeScale);
            Assert.Equal(1, d.nbBonus1);
            game.Play("click uiBtnBonus2; press Bonus3; click uiBtnBonus4; wait 1");
            Assert.True(d.bonus2Activebouclierantibombe);
            Assert.True(d.glassShieldSR.gameObject.activeInHierarchy);
            Assert.True(d.bonus3Activerouedentee);
            GameObject gearWheel = RobotFrog.Instance.roueDentee;
            Assert.True(gearWheel.activeInHierarchy);
            Assert.True(d.bonus4ActiveMiniFrogs);
            Assert.True(d.miniFrog1.gameObject.activeInHierarchy && d.miniFrog2.gameObject.activeInHierarchy);
            // The frog holds its fire; the mini frogs shoot from where they stand.
            game.Play("wait 1");
            float[] miniFrogs = { d.miniFrog1.transform.position.x, d.miniFrog2.transform.position.x };
            Assert.Contains(Object.FindObjectsOfType<Munition>(), m => m.name.StartsWith("bullet") && miniFrogs.Any(x => System.Math.Abs(m.transform.position.x - x) < 0.5f));
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { d.nbBonus1, d.nbBonus2, d.nbBonus3, d.nbBonus4 });

            // The gear wheel hurts the fly it touches.
            Mouche fly = game.FlyingFly();
            float resistance = fly.ResistanceActuelle;
            // Slow motion: a physics step every few frames, and the wheel hurts on every third frame.
            game.HoldFly(fly, gearWheel.transform.position, 30);
            Assert.True(fly.ResistanceActuelle < resistance);

            // A bonus pickup adds one.
            Bonus pickup = SpriteFactory.Instance.GetBonus(BonusEnum.Bonus_001);
            pickup.gameObject.SetActive(true);
            RobotFrog.Instance.transform.position = pickup.transform.position;
            // Slow motion is on: a physics step comes every few frames.
            game.Play("frames 6");
            Assert.Equal(2, d.nbBonus1);

            // Each lasts its thirty seconds; a pause in the last second keeps the game frozen until it resumes.
            for (int i = 0; i < 60 * 40 && d.timerBtnBonus1.fillAmount > 0.02f; i++)
            {
                game.Frame();
            }
            game.Play("press Pause; wait 2");
            Assert.Equal(0f, Time.timeScale);
            game.Play("click uiBtnReprendre; wait 2");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(d.bonus2Activebouclierantibombe);
            Assert.False(d.bonus3Activerouedentee);
            Assert.False(d.bonus4ActiveMiniFrogs);
        }

        // Bonus counts stay between 0 and 99.
        [Fact]
        public void BonusCountsAreClamped()
        {
            GameRunner.Start();
            Deroulement.Instance.AddBonus(BonusEnum.Bonus_003, 500);
            Assert.Equal(99, Deroulement.Instance.nbBonus3);
            Deroulement.Instance.AddBonus(BonusEnum.Bonus_003, -500);
            Assert.Equal(0, Deroulement.Instance.nbBonus3);
        }

        // Job 10: on a bomb level a warning comes, then bombs fall; jumping over them wins the level.
        [Fact]
        public void BombLevelWonByJumping()
        {
            var game = GameRunner.Start(GameRunner.SavedAt(17));
            game.Play("click uiBtnReprendre");
            bool warned = false;
            for (int i = 0; i < 600 && !warned; i++)
            {
                game.Frame();
                warned = Deroulement.Instance.warningDeBombe.activeSelf;
            }
            Assert.True(warned);
            game.PlayLevel(aim: false);
            Assert.True(Deroulement.Instance.isBombLevel);
            Assert.True(Deroulement.Instance.gagne);
        }

        // Job 10: the jump makes the frog grow and shrink back, and protects it from a bomb; a bomb that hits explodes, shakes the camera and loses the level.
        [Fact]
        public void JumpProtectsAndBombHitLoses()
        {
            var game = GameRunner.Start(GameRunner.SavedAt(17));
            game.Play("click uiBtnReprendre; wait 1");
            DetecteurBombe detector = RobotFrog.Instance.detecteurBombe;
            game.Play("press Jump; frames 10");
            Assert.True(detector.isJumping);
            Assert.True(RobotFrog.Instance.transform.localScale.x > 1f);
            game.Play("wait 1.5");
            Assert.False(detector.isJumping);
            Assert.Equal(1f, RobotFrog.Instance.transform.localScale.x);
            // Two taps on the frog within half a second jump too.
            string frog = RobotFrog.Instance.currentXScreenPosition.ToString(System.Globalization.CultureInfo.InvariantCulture) + " "
                + RobotFrog.Instance.currentYScreenPosition.ToString(System.Globalization.CultureInfo.InvariantCulture);
            game.Play("tap " + frog);
            Assert.False(detector.isJumping);
            game.Play("tap " + frog);
            Assert.True(detector.isJumping);
            game.Play("wait 1.5");

            Vector3 camera = Camera.main.transform.position;
            bool exploded = false, shook = false;
            for (int i = 0; i < 60 * 12; i++)
            {
                game.Frame();
                exploded |= detector.expl.explosion1.activeSelf;
                shook |= Camera.main.transform.position != camera;
            }
            Assert.True(Deroulement.Instance.hasBeenBombed);
            Assert.True(exploded);
            Assert.True(shook);
            game.Play("wait 2");
            Assert.False(Deroulement.Instance.gagne);
        }

        // Job 10: the glass shield takes one bomb and is used up.
        [Fact]
        public void ShieldTakesOneBomb()
        {
            var game = GameRunner.Start(GameRunner.SavedAt(17));
            Deroulement.Instance.nbBonus2 = 1;
            game.Play("click uiBtnReprendre; wait 1; press Bonus2");
            Assert.True(Deroulement.Instance.bonus2Activebouclierantibombe);
            for (int i = 0; i < 60 * 30 && Deroulement.Instance.bonus2Activebouclierantibombe; i++)
            {
                game.Frame();
            }
            Assert.False(Deroulement.Instance.bonus2Activebouclierantibombe);
            Assert.False(Deroulement.Instance.hasBeenBombed);
        }

        // Job 11: shots fill the fury bar; when it is full the fury run makes the frog grow, then shrink back with the bar empty.
        [Fact]
        public void FuryRun()
        {
            var game = GameRunner.StartLevelOne();
            game.Play("wait 3");
            RobotFrog frog = RobotFrog.Instance;
            Assert.False(frog.uiBtnBarreFureur.interactable);
            frog.fureurArme2Counter = frog.fureurArme3Counter = frog.fureurArme4Counter = 33f;
            frog.fureurbonusCounter = 0.5f;
            game.Play("hold Fire 3; wait 3");
            Assert.Equal(1f, frog.BarreDeFureur.fillAmount);
            Assert.True(frog.uiBtnBarreFureur.interactable);

            game.Play("press Fury; wait 1");
            Assert.True(frog.isBerserk);
            Assert.Equal(Constantes.kingsize.x, frog.transform.localScale.x, 2);
            Assert.Equal(0f, frog.BarreDeFureur.fillAmount);
            for (int i = 0; i < 60 * 60 && frog.isBerserk; i++)
            {
                game.Frame();
            }
            game.Play("wait 2");
            Assert.False(frog.isBerserk);
            Assert.Equal(1f, frog.transform.localScale.x, 2);
        }

        // Job 11: "Aim" and the stick move the crosshair; "Dodge" throws the frog aside; "Aim" + "Fire" slashes to the crosshair and back.
        [Fact]
        public void AimDodgeAndSlash()
        {
            var game = GameRunner.StartLevelOne();
            game.Play("wait 3");
            RobotFrog frog = RobotFrog.Instance;
            game.Play("hold Aim 0.5; axis Move_Vertical 1 0.5; wait 0.5");
            Assert.True(frog.crosshairs.transform.position.y > frog.transform.position.y + 1f);

            game.Play("axis Move_Horizontal -1 0.1; wait 0.1");
            float x = frog.currentXScreenPosition;
            game.Play("press Dodge; axis Move_Horizontal 1 0.05; wait 0.05");
            Assert.True(frog.currentXScreenPosition - x > 150f);

            Vector3 start = frog.transform.position;
            Mouche fly = game.FlyingFly();
            game.Play("hold Aim 2; axis Move_Vertical 1 0.5; wait 0.6");
            Vector3 target = frog.crosshairs.transform.position;
            float resistance = fly.ResistanceActuelle;
            game.Play("press Fire");
            bool slashing = false;
            float farthest = 0f;
            for (int i = 0; i < 120; i++)
            {
                // The fly waits on the way.
                fly.transform.position = (start + target) / 2f;
                game.Frame();
                slashing |= frog.isSlashing;
                farthest = System.Math.Max(farthest, Vector3.Distance(frog.transform.position, start));
            }
            Assert.True(slashing);
            Assert.True(farthest > 1f);
            Assert.Equal(start, frog.transform.position);
            Assert.True(fly.ResistanceActuelle < resistance);

            // A dodge to the crosshair takes the frog's known position and its flame along.
            game.Play("hold Aim 0.3; axis Move_Vertical 1 0.2; wait 0.2; press Dodge");
            Assert.True(frog.transform.position.y > start.y + 1f);
            Assert.Equal(frog.transform.position.y, frog.currentYWorldPosition);
            Assert.Equal(frog.transform.position, frog.flame.transform.position);

            // Leaving training in the middle of a slash ends the slash.
            game = GameRunner.Start();
            game.Play("click uiBtnNouvellePartie; click uiBtnTraining; wait 3; hold Aim 1; axis Move_Vertical 1 0.6; wait 0.6; press Fire; press Pause");
            Assert.False(Deroulement.Instance.trainingMode);
            Assert.False(RobotFrog.Instance.isSlashing);
        }
    }
}
