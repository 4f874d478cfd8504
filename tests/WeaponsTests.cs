/*
 * Checks weapon switching, ammunition use and the two kinds of bomb inside a running level.
 * StartLevel resumes a level-2 save with fixed ammunition. Each test then sets counts on
 * MunitionsManager directly, plays input, and reads the current weapon, the counts, the button
 * texts and the flies' resistance or physics state. Runner helpers such as FlyingFly and HoldFly
 * pick the flies to aim at or hold in place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    public class WeaponsTests
    {
        // Level 2 with this much ammunition: no ammunition pickup falls, so the counts change only by the weapons.
        private static Example.Game StartLevel()
        {
            // The munitions string has three digits per slot: 400 for weapon 002, 250 for 003, 050
            // for 004, 010 for 005 and 010 sticky bombs.
            var game = GameRunner.Start(GameRunner.SavedAt(2, munitions: "400250050010010"));
            game.Play("click uiBtnReprendre; wait 3");
            return game;
        }

        // Job 8: the weapons change by action and button, use their ammunition and fall back to weapon 1 when it is gone.
        [Fact]
        public void WeaponsUseTheirAmmunition()
        {
            var game = StartLevel();
            MunitionsManager weapons = MunitionsManager.Instance;
            Assert.Equal(ArmeEnum.Arme_001, weapons.CurrentWeapon.TypeArme);
            // Weapon 1 keeps no count, and its button shows infinity.
            Assert.Equal("∞", weapons.uiTxtBtnArme001.text);

            // Three rounds, so holding Fire for two seconds runs weapon 2 dry.
            weapons.nbMunitions002 = 3;
            game.Play("press Weapon2");
            Assert.Equal(ArmeEnum.Arme_002, weapons.CurrentWeapon.TypeArme);
            Assert.Equal(Constantes.ARME002_CADENCE, weapons.CurrentWeapon.Cadence);
            // The chosen weapon's icon shrinks to 0.8 while the others keep a scale of 1.
            Assert.Equal(0.8f, weapons.uiIconBtnArme002.transform.localScale.x);
            Assert.Equal(1f, weapons.uiIconBtnArme001.transform.localScale.x);

            game.Play("hold Fire 2; wait 2");
            // Once the rounds run out the game falls back to weapon 1, and the button shows the
            // count as three zeros.
            Assert.Equal(0, weapons.nbMunitions002);
            Assert.Equal(ArmeEnum.Arme_001, weapons.CurrentWeapon.TypeArme);
            Assert.Equal("000", weapons.uiTxtBtnArme002.text);

            weapons.nbMunitions003 = 10;
            weapons.nbMunitions004 = 10;
            // From weapon 1, Next skips weapon 2, which has no rounds, and lands on 3.
            game.Play("press Next_Weapon");
            Assert.Equal(ArmeEnum.Arme_003, weapons.CurrentWeapon.TypeArme);
            // Previous and then a button click: the click decides, giving weapon 4 and its own
            // rate.
            game.Play("press Previous_Weapon; click uiBtnArme004");
            Assert.Equal(ArmeEnum.Arme_004, weapons.CurrentWeapon.TypeArme);
            Assert.Equal(Constantes.ARME004_CADENCE, weapons.CurrentWeapon.Cadence);

            // A weapon with no ammunition is not taken.
            game.Play("press Weapon1");
            game.Play("click uiBtnArme002");
            Assert.Equal(ArmeEnum.Arme_001, weapons.CurrentWeapon.TypeArme);

            // An ammunition pickup that the frog touches adds its load.
            ArmeLoad pickup = SpriteFactory.Instance.GetLoad(ArmeEnum.Arme_003);
            pickup.gameObject.SetActive(true);
            int before = weapons.nbMunitions002 + weapons.nbMunitions003 + weapons.nbMunitions004 + weapons.nbMunitions005 + weapons.nbBombPackantes;
            RobotFrog.Instance.transform.position = pickup.transform.position;
            game.Play("frames 2");
            // A destroyed Unity object compares equal to null, so this shows the pickup was used
            // up on contact.
            Assert.True(pickup == null);
            Assert.True(weapons.nbMunitions002 + weapons.nbMunitions003 + weapons.nbMunitions004 + weapons.nbMunitions005 + weapons.nbBombPackantes > before);
        }

        // Job 8: the explosive bomb flies above the frog and hurts the flies in its reach; the sticky one holds them for ten seconds.
        [Fact]
        public void ExplosiveAndStickyBombs()
        {
            var game = StartLevel();
            MunitionsManager weapons = MunitionsManager.Instance;
            weapons.nbMunitions005 = weapons.nbBombPackantes = 2;
            // Holding Aim while pressing a weapon button picks a bomb kind instead: Weapon1 gives
            // the explosive one and Weapon2 the sticky one.
            game.Play("hold Aim 0.2; press Weapon1; wait 0.2");
            Assert.Equal(BombesEnum.EXPLOSIVE, weapons.chosenBombType);

            // The target is a third of the safe area's height above the frog's screen position,
            // converted to world coordinates.
            Vector3 target = Helpers.ScreenToWorldPosition2D(new Vector3(RobotFrog.Instance.currentXScreenPosition, RobotFrog.Instance.currentYScreenPosition + Screen.safeArea.height / 3, 0));
            Mouche near = game.FlyingFly();
            float resistance = near.ResistanceActuelle;
            int bombs = weapons.nbMunitions005;
            game.Play("press Bomb");
            // The fly is held three world units to the side of that point for 40 frames, inside
            // the 7.5-unit reach, so it takes at least the bomb damage.
            game.HoldFly(near, target + new Vector3(3f, 0f, 0f), 40);
            Assert.Equal(bombs - 1, weapons.nbMunitions005);
            Assert.True(near.ResistanceActuelle <= resistance - Constantes.DEGATS_DE_BOMBE);

            game.Play("wait 2; hold Aim 0.2; press Weapon2; wait 0.2");
            Assert.Equal(BombesEnum.PACKANTE, weapons.chosenBombType);
            int packs = weapons.nbBombPackantes;
            game.Play("press Bomb; wait 1");
            Assert.Equal(packs - 1, weapons.nbBombPackantes);
            Vector3 sticky = GameObject.FindWithTag("BombePackante").transform.position;
            // The fly nearest the sticky bomb is taken as the one it holds: it is no longer
            // kinematic and it barely moves.
            Mouche held = GameRunner.FliesOnScreen().OrderBy(m => Vector3.Distance(m.transform.position, sticky)).First();
            Assert.False(held.GetComponent<Rigidbody2D>().isKinematic);
            Assert.InRange(held.GetComponent<Rigidbody2D>().velocity.magnitude, 0f, 1f);
            // After ten seconds the bomb is gone and every live flying fly is kinematic again.
            game.Play("wait 10");
            Assert.Null(GameObject.FindWithTag("BombePackante"));
            Assert.All(Deroulement.Instance.Opponents.Where(m => m.gameObject.activeSelf && m.isActivated && !m.isEaten && !m.isLost && !m.isFalling),
                m => Assert.True(m.GetComponent<Rigidbody2D>().isKinematic));
        }

        // The bomb's reach: 7.5 world units.
        [Theory]
        [InlineData(7.4f, true)]
        [InlineData(7.6f, false)]
        public void BombReach(float distance, bool hurt)
        {
            var game = StartLevel();
            Mouche fly = game.FlyingFly();
            float resistance = fly.ResistanceActuelle;
            // The blast point is set the given distance to the right, and StartCoroutine runs the
            // routine up to its first yield right away, so the assertion can see the damage on the
            // next line.
            fly.StartCoroutine("ToucheeParUneBombe", fly.transform.position + new Vector3(distance, 0f, 0f));
            Assert.Equal(hurt ? resistance - Constantes.DEGATS_DE_BOMBE : resistance, fly.ResistanceActuelle);
        }

        // Ammunition counts stay between 0 and 999.
        [Fact]
        public void AmmunitionIsClamped()
        {
            GameRunner.Start();
            // 5000 rounds are clamped to 999, and removing 5000 stops at 0 instead of going
            // negative.
            MunitionsManager.Instance.AddMunitions(ArmeEnum.Arme_002, 5000);
            Assert.Equal(999, MunitionsManager.Instance.nbMunitions002);
            MunitionsManager.Instance.RemoveMunitions(ArmeEnum.Arme_002, 5000);
            Assert.Equal(0, MunitionsManager.Instance.nbMunitions002);
        }
    }
}
