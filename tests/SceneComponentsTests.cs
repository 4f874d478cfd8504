/*
 * Runs scene components inside a live game: the tutorial message panel with two heights, the
 * arsenal lab's colour slider, the bomb warning's blinking sign, the boss stars' burst and the
 * twinkling score stars. Each check plays input or frames, then reads Unity component state such
 * as RectTransform sizes, sprite names and image colours, reached through the managers or
 * Object.FindObjectOfType.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    // Job 21: the components that sit in the scene.
    public class SceneComponentsTests
    {
        [Fact]
        public void PanelSliderBlinkingAndStars()
        {
            var game = GameRunner.Start();

            // The two-sized panel of the tutorial's messages.
            game.Play("click uiBtnNouvellePartie; click uiBtnTutorial; click uiBtnCommonBasicsTutorial; wait 1");
            TwoSizedPanel panel = Object.FindObjectOfType<TwoSizedPanel>();
            var rt = panel.GetComponent<RectTransform>();
            Image caret = panel.GetComponentsInChildren<Image>().First(i => i.name == "uiImgTrainingMessageSizeCaret");
            // Four lines of text make the full height depend on the text; after two frames
            // heightMax is the text's preferred height plus 20 and lies between heightMin and 200.
            panel.GetComponentInChildren<Text>().text = "one\ntwo\nthree\nfour";
            game.Play("frames 2");
            int tall = panel.heightMax;
            Assert.InRange(tall, panel.heightMin, 200);
            Assert.Equal((int)panel.GetComponentInChildren<Text>().preferredHeight + 20, tall);
            // Each click flips isMax, and the height and caret sprite must follow it, so the
            // checks hold whichever size the panel started at.
            game.Play("click uiBtnTrainingMessageSize");
            Assert.Equal(panel.isMax ? tall : panel.heightMin, rt.sizeDelta.y);
            Assert.Equal(panel.isMax ? "caret-top" : "caret-bottom", caret.sprite.name);
            bool wasMax = panel.isMax;
            game.Play("click uiBtnTrainingMessageSize");
            Assert.NotEqual(wasMax, panel.isMax);
            Assert.Equal(panel.isMax ? tall : panel.heightMin, rt.sizeDelta.y);
            Assert.Equal(panel.isMax ? "caret-top" : "caret-bottom", caret.sprite.name);

            // The colour slider of the arsenal's lab gives the handle and the preview the colour under it.
            game.Play("click uiBtnStopTraining; click uiBtnArsenalPanel; click uiBtnArsenalLabo");
            // At slider value 125 the colour is pure green, and it is given to both the handle and
            // the preview image.
            string screen = game.Play("slide slider 125; show");
            Assert.Contains("sliderHandle [color #00FF00FF]", screen);
            Assert.Contains("uiImgStuffToEquipVisual [color #00FF00FF]", screen);

            game.Play("click uiBtnCloseArsenalPanel");
            // The bomb warning's sign blinks every seven frames.
            Deroulement.Instance.warningDeBombe.SetActive(true);
            GameObject sign = Deroulement.Instance.warningDeBombe.transform.GetChild(0).gameObject;
            bool shown = sign.activeSelf;
            int changes = 0;
            // Three changes in 21 frames means one toggle every seven frames.
            for (int i = 0; i < 21; i++)
            {
                game.Frame();
                changes += sign.activeSelf != shown ? 1 : 0;
                shown = sign.activeSelf;
            }
            Assert.Equal(3, changes);

            // The boss stars' burst grows and flashes red.
            GameObject burst = UIManager.Instance.bossStarsX3;
            burst.SetActive(true);
            game.Play("frames 40");
            // After 40 frames the burst's right anchor has grown to 1, to three decimal places.
            Assert.Equal(1f, burst.GetComponent<RectTransform>().anchorMax.x, 3);
            // It turns from a true rotation.
            Quaternion turn = burst.GetComponent<RectTransform>().localRotation;
            // A rotation quaternion has unit length, so its dot product with itself is 1.
            Assert.Equal(1f, Quaternion.Dot(turn, turn), 3);
            Assert.Contains(Color.red, Enumerable.Range(0, 10).Select(i => { game.Frame(); return burst.GetComponent<Image>().color; }).ToList());
        }

        // The score stars twinkle on a maximum score and stop at the next level.
        [Fact]
        public void StarsTwinkleOnMaximumScore()
        {
            var game = GameRunner.Start();
            game.Play("click uiBtnCurrentWorldTour; click uiBtnSelectLevel01; frames 2");
            // Marking every fly eaten before the level is played gives the maximum score that sets
            // the stars twinkling.
            foreach (Mouche fly in Deroulement.Instance.Opponents)
            {
                fly.isEaten = true;
            }
            game.PlayLevel(aim: false);
            Image star = Deroulement.Instance.uiScoreEtoile1.GetComponent<Image>();
            Assert.True(star.GetComponent<TwinklingStar>().twinkle);
            // The twinkle must show magenta in at least one of the next 30 frames.
            Assert.Contains(Color.magenta, Enumerable.Range(0, 30).Select(i => { game.Frame(); return star.color; }).ToList());
            game.Play("click uiBtnNextOrReload; wait 1");
            // Moving to the next level stops the twinkle and leaves the star white.
            Assert.False(star.GetComponent<TwinklingStar>().twinkle);
            Assert.Equal(Color.white, star.color);
        }

        // The colour slider's rule: white at the start, a hue in the middle, black at the end.
        [Theory]
        [InlineData(4f, 1f, 1f, 1f)]
        [InlineData(185f, 0f, 1f, 1f)]
        [InlineData(365f, 0f, 0f, 0f)]
        public void ColourFromSliderValue(float value, float r, float g, float b)
        {
            GameRunner.Start();
            // FindObjectsOfTypeAll also returns inactive objects, so the slider is found while the
            // arsenal is closed, and Single throws unless exactly one exists; 4, 185 and 365 map
            // to white, cyan (0, 1, 1) and black.
            Color color = Resources.FindObjectsOfTypeAll<ColorSlider>().Single().GetColorFromSliderValue(value);
            Assert.Equal(new Color(r, g, b), color);
        }
    }
}
