/*
 * Lets a UI panel switch between two heights, heightMin and heightMax, through a child button
 * whose icon shows the direction of the next switch. Start waits for the asset helper, loads both
 * caret sprites and wires the button; until it finishes, isInitialized keeps Update away from the
 * text. With dynamicHeightMax, Update refits heightMax to the child text every frame and reapplies
 * it while the panel is expanded. SetToMinSize and SetToMaxSize can run before Start, so they and
 * SetCorrectImage fetch missing components themselves.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    [RequireComponent(typeof(RectTransform))]
    public class TwoSizedPanel : MonoBehaviour
    {
        private RectTransform rt;

        public int heightMin;
        public int heightMax;

        public bool isMax;
        private Button uiToMinOrMaxButton;
        private Sprite toMinSprite;
        private Sprite toMaxSprite;
        private Image toMinOrToMaxImage;

        private Text text;

        public bool dynamicHeightMax;

        private bool isInitialized;

        /// <summary>
        /// Set on quit or destroy so Update does nothing further from then on.
        /// </summary>
        private bool m_ShuttingDown;

        void OnApplicationQuit()
        {
            m_ShuttingDown = true;
        }

        void OnDestroy()
        {
            m_ShuttingDown = true;
        }

        IEnumerator Start()
        {
            // The sprites come from the ui bundle, so Start resumes only on a frame where the
            // helper reports it is ready.
            yield return new WaitUntil(() => Singleton<AssetsLoadingHelper>.Instance.isInitialized);

            AssetBundle ui = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.ui);
            toMinSprite = ui.LoadAsset<Sprite>("caret-top");
            toMaxSprite = ui.LoadAsset<Sprite>("caret-bottom");


            rt = GetComponent<RectTransform>();
            uiToMinOrMaxButton = GetComponentInChildren<Button>();
            // The button's first child holds the icon image.
            toMinOrToMaxImage = uiToMinOrMaxButton.transform.GetChild(0).GetComponent<Image>();
            // A resize before this point has already added the listener in SetCorrectImage.
            uiToMinOrMaxButton.onClick.RemoveListener(uiToMinOrMaxButton_onClick);
            uiToMinOrMaxButton.onClick.AddListener(uiToMinOrMaxButton_onClick);
            text = GetComponentInChildren<Text>();
            isInitialized = true;
        }

        /// <summary>
        /// Toggles between the two heights, which also flips the icon.
        /// </summary>
        private void uiToMinOrMaxButton_onClick()
        {
            if (isMax) { SetToMinSize(); }
            else { SetToMaxSize(); }
        }

        private void Update()
        {
            if (m_ShuttingDown)
            {
                return;
            }

            // A text taller than heightMax triggers a refit. Example: preferredHeight 95.6 gives
            // (int)95.6 + 20 = 115, kept if heightMin is below it; 250 gives 270, clamped to 200.
            if (isInitialized && dynamicHeightMax && (text.preferredHeight > heightMax))
            {
                heightMax = (int)text.preferredHeight + 20;
                heightMax = Mathf.Clamp(heightMax, heightMin, 200);
                // Only an expanded panel is resized now; a collapsed one picks up the new
                // heightMax on its next SetToMaxSize.
                if (isMax) { SetToMaxSize(); }
            }

            // The same refit also shrinks heightMax when the text gets shorter, so heightMax
            // follows the text both ways within the clamp range.
            if (isInitialized && dynamicHeightMax && (text.preferredHeight < heightMax))
            {
                heightMax = (int)text.preferredHeight + 20;
                heightMax = Mathf.Clamp(heightMax, heightMin, 200);
                if (isMax) { SetToMaxSize(); }
            }
        }

        internal void SetToMinSize()
        {
            // Activating first means calling this on a hidden panel also shows it.
            if (!this.gameObject.activeSelf) { this.gameObject.SetActive(true); }
            // Fetched here because this may run before Start has assigned rt.
            if (rt == null) { rt = GetComponent<RectTransform>(); }
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, heightMin);
            isMax = false;
            SetCorrectImage();
        }

        internal void SetToMaxSize()
        {
            if (!this.gameObject.activeSelf) { this.gameObject.SetActive(true); }
            if (rt == null) { rt = GetComponent<RectTransform>(); }
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, heightMax);
            isMax = true;
            SetCorrectImage();
        }

        private void SetCorrectImage()
        {
            if (!this.gameObject.activeSelf) { this.gameObject.SetActive(true); }
            if (uiToMinOrMaxButton == null) { uiToMinOrMaxButton = GetComponentInChildren<Button>(); }
            // A null image means Start has not wired the button yet, so the click listener is
            // attached here along with the image lookup.
            if (toMinOrToMaxImage == null)
            {
                toMinOrToMaxImage = uiToMinOrMaxButton.transform.GetChild(0).GetComponent<Image>();
                uiToMinOrMaxButton.onClick.AddListener(uiToMinOrMaxButton_onClick);
            }
            // An expanded panel shows caret-top to offer collapsing, a collapsed one caret-bottom;
            // both sprites stay null until Start loads them.
            toMinOrToMaxImage.sprite = isMax ? toMinSprite : toMaxSprite;
        }
    }
}
