/*
 * Loads every asset bundle named in AssetsBundlesEnum from the StreamingAssets folder at startup
 * and hands them out by enum value. Start creates a bundle dictionary and a per-bundle loaded flag
 * set to false, then runs the loads one at a time in enum order. Each load stores its bundle, sets
 * its flag and advances the loading screen. isInitialized becomes true only after every flag is
 * true, and callers read bundles through GetLoadedAssetBundle. LoadAllBundlesFromURL is a second
 * path that fetches the same files through UnityWebRequest, using the app version as cache
 * version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Uses a protected constructor, so the instance comes from
    /// Singleton&lt;AssetsLoadingHelper&gt;.Instance rather than from new.
    /// </summary>
    public class AssetsLoadingHelper : Singleton<AssetsLoadingHelper>
    {
        private static readonly object syncObj = new object();
        protected AssetsLoadingHelper()
        {
        }

        /// <summary>
        /// Filled as each bundle finishes; null until Start runs.
        /// </summary>
        private Dictionary<AssetsBundlesEnum, AssetBundle> assetsBundles;
        /// <summary>
        /// One flag per enum value, false until that bundle loads; the wait before isInitialized
        /// checks these.
        /// </summary>
        private Dictionary<AssetsBundlesEnum, bool> loadedBundles;
        /// <summary>
        /// Other code can poll this to know when every bundle is available.
        /// </summary>
        internal bool isInitialized = false;

        internal int GetInitialLoadingEventsNumber()
        {
            // Total progress units, matching the ProgressOnLoad steps: backgrounds 4 + music 4 +
            // ui 2 + five other bundles at 1 each = 15, if the enum has exactly those eight values.
            return 15;
        }

        /// <summary>
        /// Unity runs a Start that returns IEnumerator as a coroutine; the flags are created before
        /// loading begins because each load writes its own entry.
        /// </summary>
        private IEnumerator Start()
        {
            lock (syncObj)
            {
                assetsBundles = new Dictionary<AssetsBundlesEnum, AssetBundle>();
                loadedBundles = new Dictionary<AssetsBundlesEnum, bool>();

                foreach (AssetsBundlesEnum e in Enum.GetValues(typeof(AssetsBundlesEnum)))
                {
                    loadedBundles.Add(e, false);
                }

                // Yielding the nested IEnumerator makes Start wait until all bundles have been
                // processed.
                yield return LoadAllBundlesFromFile();
            }
        }

        private IEnumerator LoadAllBundlesFromFile()
        {
            lock (syncObj)
            {
                foreach (AssetsBundlesEnum e in Enum.GetValues(typeof(AssetsBundlesEnum)))
                {
                    // Each LoadFromFile is awaited in turn, so bundles load one after another,
                    // never in parallel.
                    yield return LoadFromFile(e);
                }

                // Every file load sets its flag, so on this path the wait ends right after the
                // last load.
                yield return new WaitUntil(() => loadedBundles.Values.All(x => x));
                isInitialized = true;
            }
        }

        private IEnumerator LoadAllBundlesFromURL()
        {
            lock (syncObj)
            {
                foreach (AssetsBundlesEnum e in Enum.GetValues(typeof(AssetsBundlesEnum)))
                {
                    yield return LoadFromURL(e);
                }

                // A failed download leaves its flag false, so this wait does not end and
                // isInitialized stays false.
                yield return new WaitUntil(() => loadedBundles.Values.All(x => x));
                isInitialized = true;
            }
        }

        /// <summary>
        /// Returns null for a bundle not yet added; assetsBundles only exists once Start has run,
        /// so this must not be called earlier.
        /// </summary>
        internal AssetBundle GetLoadedAssetBundle(AssetsBundlesEnum bundleName)
        {
            lock (syncObj)
            {
                AssetBundle result;
                assetsBundles.TryGetValue(bundleName, out result);
                return result;
            }
        }

        private IEnumerator LoadFromFile(AssetsBundlesEnum bundleName)
        {
            lock (syncObj)
            {
                AssetBundleCreateRequest bundleRQ = null;

                switch (bundleName)
                {
                    case AssetsBundlesEnum.backgrounds:
                        // The file name is the enum name plus "bundle", e.g. backgrounds reads
                        // backgroundsbundle from StreamingAssets; controller_prompts has no
                        // suffix.
                        bundleRQ = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.backgrounds.ToString() + "bundle"));
                        break;
                    case AssetsBundlesEnum.music:
                        bundleRQ = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.music.ToString() + "bundle"));
                        break;
                    case AssetsBundlesEnum.sounds:
                        bundleRQ = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.sounds.ToString() + "bundle"));
                        break;
                    case AssetsBundlesEnum.sprites:
                        bundleRQ = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.sprites.ToString() + "bundle"));
                        break;
                    case AssetsBundlesEnum.languages:
                        bundleRQ = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.languages.ToString() + "bundle"));
                        break;
                    case AssetsBundlesEnum.ui:
                        bundleRQ = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.ui.ToString() + "bundle"));
                        break;
                    case AssetsBundlesEnum.stuff:
                        bundleRQ = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.stuff.ToString() + "bundle"));
                        break;
                    case AssetsBundlesEnum.controller_prompts:
                        bundleRQ = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.controller_prompts.ToString()));
                        break;
                }

                // Polls every frame until the asynchronous load completes.
                yield return new WaitUntil(() => bundleRQ.isDone);

                // Add throws if the same bundle is added twice, so each value may be loaded only
                // once per instance.
                assetsBundles.Add(bundleName, bundleRQ.assetBundle);
                loadedBundles[bundleName] = true;

                //progress bar
                if (bundleName == AssetsBundlesEnum.backgrounds || bundleName == AssetsBundlesEnum.music)
                {
                    Singleton<LoadingScreen>.Instance.ProgressOnLoad(4);
                }
                else if (bundleName == AssetsBundlesEnum.ui)
                {
                    Singleton<LoadingScreen>.Instance.ProgressOnLoad(2);
                }
                else
                {
                    Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
                }
            }
        }

        private IEnumerator LoadFromURL(AssetsBundlesEnum bundleName)
        {
            lock (syncObj)
            {
                string bundleURL = string.Empty;
                switch (bundleName)
                {
                    case AssetsBundlesEnum.backgrounds:
                        bundleURL = Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.backgrounds.ToString() + "bundle");
                        break;
                    case AssetsBundlesEnum.music:
                        bundleURL = Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.music.ToString() + "bundle");
                        break;
                    case AssetsBundlesEnum.sounds:
                        bundleURL = Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.sounds.ToString() + "bundle");
                        break;
                    case AssetsBundlesEnum.sprites:
                        bundleURL = Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.sprites.ToString() + "bundle");
                        break;
                    case AssetsBundlesEnum.languages:
                        bundleURL = Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.languages.ToString() + "bundle");
                        break;
                    case AssetsBundlesEnum.ui:
                        bundleURL = Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.ui.ToString() + "bundle");
                        break;
                    case AssetsBundlesEnum.stuff:
                        bundleURL = Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.stuff.ToString() + "bundle");
                        break;
                    case AssetsBundlesEnum.controller_prompts:
                        bundleURL = Path.Combine(Application.streamingAssetsPath, AssetsBundlesEnum.controller_prompts.ToString());
                        break;
                }

                // The cache version is the app version with its dots removed, so "1.2.3" becomes
                // 123; a version containing other non-digit characters makes uint.Parse throw. A
                // CRC of 0 skips the checksum check.
                var request = UnityWebRequestAssetBundle.GetAssetBundle(bundleURL, uint.Parse(Application.version.Replace(".", "")), 0);
                yield return request.SendWebRequest();
                // On error the bundle is not stored and its flag stays false, but progress is
                // still reported below.
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogError(request.error);
                }
                else
                {
                    assetsBundles.Add(bundleName, DownloadHandlerAssetBundle.GetContent(request));
                    loadedBundles[bundleName] = true;
                }

                //progress bar
                if (bundleName == AssetsBundlesEnum.backgrounds || bundleName == AssetsBundlesEnum.music)
                {
                    Singleton<LoadingScreen>.Instance.ProgressOnLoad(4);
                }
                else if (bundleName == AssetsBundlesEnum.ui)
                {
                    Singleton<LoadingScreen>.Instance.ProgressOnLoad(2);
                }
                else
                {
                    Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
                }
            }
        }
    }
}
