using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class BulleBDManager : Singleton<BulleBDManager>
    {
        public Camera camera;
        public GameObject bulleBD;
        public TextMeshProUGUI bulleBDTxt;

        RectTransform rt;
        internal bool isDisplayed;
        private int nbLinesSaid;

        public GameObject nuageGlidy;

        private static readonly object syncLock = new object();

        /// <summary>
        /// The following code make the Singleton usable with the MonoBehaviour Functions (as Start, Awake, etc.)
        /// </summary>
        protected BulleBDManager() {
            //needed if our class needs monobehaviour methodes
        }

        IEnumerator Start()
        {
            lock (syncLock) // Initialisation protected from multi thread
            {

                // We wait for LocalizationManager to be instantiated
                yield return new WaitUntil(() => Singleton<LocalizationManager>.Instance.GetIsReady());

                rt = bulleBD.GetComponent<RectTransform>();

                // The offset is scaled by camera.aspect so the bubble stays beside the cloud
                // across screen ratios.
                Vector3 convertedPos = Helpers.WorldToScreenPosition2D(nuageGlidy.transform.position + new Vector3(-2.5f, 0.5f, 0f) * camera.aspect);
                // Clamping against the safe area minus the bubble size keeps the whole bubble on
                // screen; if the bubble is larger than the safe area the upper bound drops below
                // the lower one.
                rt.position = new Vector3(Mathf.Clamp(convertedPos.x, Screen.safeArea.xMin, Screen.safeArea.xMax - rt.rect.width), Mathf.Clamp(convertedPos.y, Screen.safeArea.yMin, Screen.safeArea.yMax - rt.rect.height), 0);

                bulleBD.SetActive(false);
                isDisplayed = false;
            } // lock (syncLock) { // Initialisation protected from multi thread
        }

        private void LateUpdate()
        {
            lock (syncLock) // protected from multi thread
            {
                // Skips work while the singleton is shutting down.
                if (Singleton<BulleBDManager>.m_ShuttingDown) {
                    return;
                }
                
                // rt is only set once Start has passed the wait above.
                if (rt != null)
                {
                    Vector3 convertedPos = Helpers.WorldToScreenPosition2D(nuageGlidy.transform.position + new Vector3(-2.5f, 0.5f, 0f) * camera.aspect);
                    rt.position = new Vector3(Mathf.Clamp(convertedPos.x, Screen.safeArea.xMin, Screen.safeArea.xMax - rt.rect.width), Mathf.Clamp(convertedPos.y, Screen.safeArea.yMin, Screen.safeArea.yMax - rt.rect.height), 0);
                }
            } // lock (syncLock) { // protected from multi thread
        }

        /// <summary>
        /// Shows the localized line for two real-time seconds, so pausing the game with timeScale
        /// does not extend it; only the latest line hides the bubble, so a newer line keeps its
        /// two seconds.
        /// </summary>
        public IEnumerator SaySomething(string localizedTextKey)
        {
            WaitForSecondsRealtime WFS = new WaitForSecondsRealtime(2f);
            int lineNumber = ++nbLinesSaid;

            bulleBDTxt.text = Singleton<LocalizationManager>.Instance.GetLocalizedValue(localizedTextKey);
            bulleBD.SetActive(true);
            isDisplayed = true;

            yield return WFS;

            if (lineNumber == nbLinesSaid)
            {
                bulleBD.SetActive(false);
                isDisplayed = false;
            }

        }
    }
}
