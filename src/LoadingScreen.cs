using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/**
 * A class that handles the loading screen activator
 */
namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Loading screen whose slider counts finished loading events and whose handle alternates
    /// between two sprites once loading has started.
    /// </summary>
    public class LoadingScreen : Singleton<LoadingScreen>
    {
        public Slider loadingSlider;
        public Image handleImg;

        /** SPRITES **/
        private Sprite imgjump;
        private Sprite imgnojump;

        private bool isJumpingImg = false;

		internal bool isInitialized = false;
        protected LoadingScreen() { } // to avoid the constructor of singleton instance to be called

        /**
         * Start method.
         */
        private IEnumerator Start()
        {
			loadingSlider.minValue = 0;
			loadingSlider.maxValue = 0;
			// The maximum is the sum of every manager's announced event count, so each manager
			// must call ProgressOnLoad exactly that many times or the bar never reaches its end.
			loadingSlider.maxValue += Singleton<AssetsLoadingHelper>.Instance.GetInitialLoadingEventsNumber();
			loadingSlider.maxValue += Singleton<SpriteFactory>.Instance.GetInitialLoadingEventsNumber();			
			loadingSlider.maxValue += Singleton<LocalizationManager>.Instance.GetInitialLoadingEventsNumber();
			loadingSlider.maxValue += Singleton<SceneManager>.Instance.GetInitialLoadingEventsNumber();
			loadingSlider.maxValue += Singleton<StarsManager>.Instance.GetInitialLoadingEventsNumber();
			loadingSlider.maxValue += Singleton<StuffManager>.Instance.GetInitialLoadingEventsNumber();
			loadingSlider.maxValue += Singleton<LevelSelector>.Instance.GetInitialLoadingEventsNumber();
			loadingSlider.maxValue += Singleton<UIManager>.Instance.GetInitialLoadingEventsNumber();
			loadingSlider.maxValue += Singleton<Deroulement>.Instance.GetInitialLoadingEventsNumber();
			// The bomb detector's five loads: its jumping and flying frog sprites, and three bomb
			// sounds
			loadingSlider.maxValue += 5;

			// The sprite bundle can only be read once AssetsLoadingHelper has cached it; asking
			// earlier would return no bundle.
			yield return new WaitUntil(() => Singleton<AssetsLoadingHelper>.Instance.isInitialized);

            // finds all sprites in the bundle
            AssetBundle spriteAssetBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sprites);
            AssetBundleRequest jumpingfrog_rq = spriteAssetBundle.LoadAssetAsync<Sprite>("jumpingfrog");
            AssetBundleRequest flyingfrog_rq = spriteAssetBundle.LoadAssetAsync<Sprite>("flyingfrog");
            // Both requests run in parallel; the handle sprites are assigned only after both are
            // done.
            yield return new WaitUntil(() => jumpingfrog_rq.isDone && flyingfrog_rq.isDone);
            imgjump = jumpingfrog_rq.asset as Sprite;
            imgnojump = flyingfrog_rq.asset as Sprite;

            // Other components wait for this flag before reporting progress, so it must be set
            // last.
            isInitialized = true;
        }

        /**
         * Update method.
         */
        private void Update()
        {
            // si pas initialisé on arrête l'update.
            if (!isInitialized)
            {
                // Before the sprites are loaded both fields are null, so toggling would blank the
                // handle.
                return;
            }
            // on fait clignoter lentement la petite grenouille qui fait son cacatoes
            if (Time.frameCount % 40 == 0)
            {
                // With frameCount modulo 40, the sprite swaps once every 40 frames, e.g. about 1.5
                // times per second at 60 fps.
                isJumpingImg = !isJumpingImg;
                handleImg.sprite = isJumpingImg ? imgjump : imgnojump;
            }
        }

		/// <summary>
		/// Adds to the slider value; the slider clamps it to maxValue, so extra calls beyond the
		/// announced count have no visible effect.
		/// </summary>
		internal void ProgressOnLoad(int progressValue = 1)
		{
            loadingSlider.value += progressValue;
		}
    }
}
