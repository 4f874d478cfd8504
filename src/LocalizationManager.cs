/*
 * Loads one language's key/value strings from the languages asset bundle into a dictionary and
 * serves lookups by key. Start waits until both the asset loader and the loading screen report
 * ready. It picks French when the system language is French and English otherwise, runs
 * LoadLocalizedText to completion, then hands the matching control-mapper labels to the
 * ControlMapper. LoadLocalizedText advances the loading screen's slider three times, and lookups
 * return an empty string until it has finished.
 */
using UnityEngine;
using Rewired.UI.ControlMapper;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Shape expected by JsonUtility: a JSON object whose "items" field is an array of objects with
    /// "key" and "value" strings.
    /// </summary>
    [System.Serializable]
    public class LocalizationData
    {
        public LocalizationItem[] items;
    }

    [System.Serializable]
    public class LocalizationItem
    {
        public string key;
        public string value;
    }

    public class LocalizationManager : Singleton<LocalizationManager>
    {
        private static readonly object syncObj = new object();
        /// <summary>
        /// Returned by GetLocalizedValue for a key absent from the loaded file, so such text shows
        /// on screen instead of staying blank.
        /// </summary>
        private const string missingTextString = "Localized text not found";

        private System.Collections.Generic.Dictionary<string, string> localizedText;
        /// <summary>
        /// Set only once LoadLocalizedText has filled the dictionary; it gates both
        /// GetLocalizedValue and GetIsReady.
        /// </summary>
        private bool isReady = false;
        private AssetBundle languagesBundle;

        internal LanguagesEnum currentLanguage;
        private ControlsLanguageData controlmapperLabels;
        public ControlMapper controlMapper;

        protected LocalizationManager() { } // to avoid the constructor of singleton instance to be called

		/// <summary>
		/// Three, matching the three ProgressOnLoad calls in LoadLocalizedText, so the slider's
		/// maximum accounts for each of them.
		/// </summary>
		internal int GetInitialLoadingEventsNumber()
		{
            return 3;
		}

		private System.Collections.IEnumerator Start()
        {
            // We wait until the AssetsLoadingHelper has cached all assets, and that the LoadingScreen is ready
            yield return new WaitUntil(() => Singleton<AssetsLoadingHelper>.Instance.isInitialized && Singleton<LoadingScreen>.Instance.isInitialized);
            this.languagesBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.languages);

			if (Application.systemLanguage == SystemLanguage.French)
			{
				// Yielding on the nested coroutine makes Start resume only after the text has been
				// loaded.
				yield return this.StartCoroutine(nameof(LoadLocalizedText), LanguagesEnum.fr);
				this.currentLanguage = LanguagesEnum.fr;
				this.controlmapperLabels = this.languagesBundle.LoadAsset<ControlsLanguageData>("FrenchLabels");
			}
			else
			{
				yield return this.StartCoroutine(nameof(LoadLocalizedText), LanguagesEnum.en);
				this.currentLanguage = LanguagesEnum.en;
				this.controlmapperLabels = this.languagesBundle.LoadAsset<ControlsLanguageData>("EnglishLabels");
			}
			this.controlMapper.language = this.controlmapperLabels;
		}

        /**
         * Load allow multiples languages text items
         */
        internal System.Collections.IEnumerator LoadLocalizedText(LanguagesEnum language)
        {
            lock(syncObj)
            {
                if (localizedText == null)
                {
                    localizedText = new System.Collections.Generic.Dictionary<string, string>();
                }
                localizedText.Clear();

                // The text asset is named after the enum value, for example LanguagesEnum.fr loads
                // the asset "fr".
                AssetBundleRequest fileRQ = this.languagesBundle.LoadAssetAsync<TextAsset>(language.ToString());
                // wait the textfile to be loaded asynchrously from hard disk to memory.
                yield return new WaitUntil(() => fileRQ.isDone);
                var textFileContent = (fileRQ.asset as TextAsset).text;
				// update slider
				Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

				LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(textFileContent);
				// update slider
				Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

				// Dictionary.Add throws on a key that appears twice in the file, which stops this
				// coroutine before isReady is set.
				for (int i = 0; i < loadedData.items.Length; i++)
                {
                    localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
                }
                // update slider
				Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

				isReady = true;
            }
        }

        /**
         * Getter of the localized texts data.
         */
        internal string GetLocalizedValue(string key)
        {
            lock(syncObj)
            {
                if (this.isReady)
                {
                    string result;
                    // TryGetValue writes null into result when the key is absent, so the default
                    // is set after it.
                    if (!localizedText.TryGetValue(key, out result))
                    {
                        result = missingTextString;
                    }

                    return result;
                }
                else
                {
                    // Before loading finishes callers get an empty string, which LocalizedText
                    // treats as nothing to show.
                    return string.Empty;
                }
            }
        }

        /**
         * Is ready method.
         */
        internal bool GetIsReady()
        {
            lock(syncObj)
                return this.isReady;
        }
    }
}
