/*
 * Fills a text component on its object with the localized string for key, once the
 * LocalizationManager is ready.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class LocalizedText : MonoBehaviour
    {
        public string key;
        private bool initialized = false;
        private static readonly object syncObj = new object();

        /// <summary>
        /// Waits on GetIsReady rather than checking once, because the manager loads its file across
        /// several frames.
        /// </summary>
        private IEnumerator Start()
        {
            lock(syncObj)
            {
                yield return new WaitUntil(() => Singleton<LocalizationManager>.Instance.GetIsReady());
                Initialize();
            }
        }

        /**
         * Initialize method.
         */
        private void Initialize()
        {
            if(Singleton<LocalizationManager>.Instance == null || !Singleton<LocalizationManager>.Instance.GetIsReady())
            {
                return;
            }
            
            var textUI = GetComponent<Text>();
            var textMesh = GetComponent<TextMeshPro>();
            var textMeshUGUI = GetComponent<TextMeshProUGUI>();
            if(textUI == null && textMesh == null && textMeshUGUI == null)
            {
                return;
            }

            var value = Singleton<LocalizationManager>.Instance.GetLocalizedValue(this.key);
            // Skips empty results, which the manager returns before it is ready; the missing-key
            // message is not empty and is displayed.
            if(string.IsNullOrWhiteSpace(value))
            {
                return;
            }
            
            // Only the first component found is set, in the order Text, TextMeshPro,
            // TextMeshProUGUI.
            if (textUI != null)
            {
                textUI.text = value;
            }
            else if (textMesh != null)
            {
                textMesh.text = value;
            }
            else if (textMeshUGUI != null)
            {
                textMeshUGUI.text = value;
            }
            this.initialized = true;
        }
    }
}
