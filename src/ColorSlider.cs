/*
 * Builds a one-pixel-high colour strip of white, a full hue sweep and then black, and uses it as
 * the slider's background sprite. Moving the slider maps its value to the matching colour, which
 * tints both the handle and the equipment image. Awake builds the strip, hooks the listener and
 * applies the current value once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class ColorSlider : MonoBehaviour
    {
        public Slider slider;
        public Image sliderHandle;
        public Image sliderBg;
        public Image uiImgStuffToEquipVisual;
        private Texture2D colorTex;

        internal Color[] sliderColors;

        private void Awake() {
            // With 360 hues plus five white and five black pixels, the strip is 370 pixels wide:
            // indices 0–4 are white, 5–364 are hues and 365–369 are black.
            colorTex = ColorStrip(360);
            Rect rec = new Rect(0, 0, colorTex.width, colorTex.height);

            slider.onValueChanged.AddListener(delegate { OnValueChanged(slider.value); });

            sliderBg.sprite = Sprite.Create(colorTex, rec, rec.center);

            // Applied once here so the handle and equipment image match the starting value before
            // any change.
            OnValueChanged(slider.value);
        }

        private void OnValueChanged(float value) {
            Color value2Color = GetColorFromSliderValue(value);

            sliderHandle.color = value2Color;
            uiImgStuffToEquipVisual.color = value2Color;
        }

        private Texture2D ColorStrip(int density) {
            Texture2D tex = new Texture2D(density + 10, 1);

            sliderColors = new Color[density + 10];

            // So that the 0 is shown white (and 365 shown black)
            sliderColors[0] = Color.white;
            sliderColors[1] = Color.white;
            sliderColors[2] = Color.white;
            sliderColors[3] = Color.white;
            sliderColors[4] = Color.white;
            for (int i = 0; i < density; ++i) {
                // Pixel i+5 gets hue i/density, so with density 360 pixel 95 has hue 90/360 =
                // 0.25.
                sliderColors[i + 5] = Color.HSVToRGB(1f * i / density, 1f, 1f);
            }

            // So that the 0 is shown white (and 365 shown black)
            sliderColors[density + 5] = Color.black;
            sliderColors[density + 6] = Color.black;
            sliderColors[density + 7] = Color.black;
            sliderColors[density + 8] = Color.black;
            sliderColors[density + 9] = Color.black;


            // The array length equals the texture's width times its height of one, as SetPixels
            // needs.
            tex.SetPixels(sliderColors);
            tex.Apply();

            return tex;
        }

        internal Color GetColorFromSliderValue(float value) {
            Color value2Color = Color.white;
            if (value >= 0 && value <= 4) { // white
                value2Color = Color.white;
            } else if (value >= 365) { // black
                value2Color = Color.black;
            } else {
                // Uses the same offset of 5 and span of 360 as ColorStrip, so the colour matches
                // the strip pixel only while density is 360; value 95 gives hue 0.25, as pixel 95
                // does.
                value2Color = Color.HSVToRGB((value - 5) / 360, 1f, 1f);
            }

            return value2Color;
        }
    }
}
