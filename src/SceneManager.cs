/*
 * Builds each level of the game: it produces the list of Mouche sprites for a level number (bosses
 * included), places them, scales their speed, and drops Bonus and ArmeLoad sprites. It also
 * switches the looping music track and the inf/sup background sprites whenever the level moves
 * into a new block of ten. Start waits until AssetsLoadingHelper, SpriteFactory,
 * LocalizationManager and LoadingScreen report ready, fetches the music and backgrounds asset
 * bundles, plays the first track, precomputes six waypoint paths from the screen safe area, and
 * only then sets isInitialized. InitializeScene is the per-level entry point; it builds the sprite
 * lists synchronously but launches SetBackground and SetMusic as coroutines that keep running
 * after it returns. Those two coroutines each guard themselves with a loading flag, so a second
 * request waits for the first instead of interleaving with it. All random choices come from one
 * shared static System.Random.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using FenviTor.Extensions;
using System.Collections;
using UnityEngine.EventSystems;

namespace FenviTor.ArmedFlyingRobotFrog
{
	/// <summary>
	/// Derives from Singleton&lt;SceneManager&gt;, the same base through which this class reaches
	/// every collaborator as Singleton&lt;T&gt;.Instance.
	/// </summary>
	public class SceneManager : Singleton<SceneManager>
	{
		/// <summary>
		/// True only while InitializeScene runs; that method never yields, so the flag is back to
		/// false before the call returns.
		/// </summary>
		bool isSceneLoading;
		/// <summary>
		/// Shared guard for SetMusic calls: a call waits while the flag is true, then sets it for
		/// its own run, so a second level change waits until the first track switch is done.
		/// </summary>
		bool isMusicLoading;
		/// <summary>
		/// Same guard as isMusicLoading, but for SetBackground, so two background changes never
		/// interleave their fades and loads.
		/// </summary>
		bool isBackgroundLoading;
		/// <summary>
		/// Set only at the very end of Start, after the bundles are fetched, the first track is
		/// playing and the six paths exist; GetOneFileMouches reads those paths, so it needs this
		/// flag to be true first.
		/// </summary>
		internal bool isInitialized;

		//songs
		[Header("SOUND MANAGED HERE")]
		public AudioSource musicAudioSource;
		/// <summary>
		/// Cleared when SetMusic starts its work and set again when that work ends.
		/// </summary>
		bool isMusicLoaded;
		/// <summary>
		/// Track selected most recently, set by InitializeMusic and by SetMusic from the level
		/// number.
		/// </summary>
		MusicEnum currentMusic;
		/// <summary>
		/// Asset names inside the music bundle, one per MusicEnum value; SetMusic also compares
		/// them with the playing clip's name to decide whether a switch is needed.
		/// </summary>
		const string MUSIC_001_FILE = "01";
		const string MUSIC_002_FILE = "02";
		const string MUSIC_003_FILE = "03";
		const string MUSIC_004_FILE = "04";
		const string MUSIC_005_FILE = "05";
		const string MUSIC_006_FILE = "06";
		const string MUSIC_007_FILE = "07";
		const string MUSIC_008_FILE = "08";
		/// <summary>
		/// Target volume: InitializeMusic starts at this level, the fade-ins end here, and the
		/// timed fades split it into equal steps.
		/// </summary>
		const float MUSIC_VOLUME = 0.75f;
		/// <summary>
		/// Last clip loaded by LoadMusic; the same clip is also assigned to musicAudioSource.clip.
		/// </summary>
		AudioClip music_clip;

		//backgrounds
		[Header("GRAPHICS MANAGED HERE")]
		public Camera camera;
		/// <summary>
		/// Both inf renderers receive the same inf sprite and both sup renderers receive the same
		/// sup sprite; all four fade together in SetBackground.
		/// </summary>
		public SpriteRenderer background_inf_SR;
		public SpriteRenderer background_inf_repeat_SR;
		public SpriteRenderer background_sup_SR;
		public SpriteRenderer background_sup_repeat_SR;
		/// <summary>
		/// Background block currently shown, 1 to 8, compared in SetBackground to decide whether a
		/// reload is needed.
		/// </summary>
		private int currentBackgroundNumber;
		/// <summary>
		/// Filled by LoadBackground and then copied onto the renderers by SetBackground.
		/// </summary>
		private Sprite background_inf;
		private Sprite background_sup;
		bool isBackgroundLoaded;
		/// <summary>
		/// Asset names inside the backgrounds bundle, one inf and one sup name per block of ten
		/// levels, chosen by LoadBackground from a LevelEnum.
		/// </summary>
		const string BACKGROUND_INF_LEVEL001 = "background_inf_001";
		const string BACKGROUND_INF_LEVEL002 = "background_inf_002";
		const string BACKGROUND_INF_LEVEL003 = "background_inf_003";
		const string BACKGROUND_INF_LEVEL004 = "background_inf_004";
		const string BACKGROUND_INF_LEVEL005 = "background_inf_005";
		const string BACKGROUND_INF_LEVEL006 = "background_inf_006";
		const string BACKGROUND_INF_LEVEL007 = "background_inf_007";
		const string BACKGROUND_INF_LEVEL008 = "background_inf_008";
		const string BACKGROUND_SUP_LEVEL001 = "background_sup_001";
		const string BACKGROUND_SUP_LEVEL002 = "background_sup_002";
		const string BACKGROUND_SUP_LEVEL003 = "background_sup_003";
		const string BACKGROUND_SUP_LEVEL004 = "background_sup_004";
		const string BACKGROUND_SUP_LEVEL005 = "background_sup_005";
		const string BACKGROUND_SUP_LEVEL006 = "background_sup_006";
		const string BACKGROUND_SUP_LEVEL007 = "background_sup_007";
		const string BACKGROUND_SUP_LEVEL008 = "background_sup_008";

		//AssetBundle
		AssetBundle musicBundle;
		/// <summary>
		/// Both bundles are taken from AssetsLoadingHelper in Start; LoadMusic and LoadBackground
		/// load from them, so neither can run before Start has reached that point.
		/// </summary>
		AssetBundle backgroundsBundle;

		//singleton
		private static readonly System.Random _randomizer = new System.Random();
		/// <summary>
		/// Static lock object held by InitializeScene for its whole body.
		/// </summary>
		private static readonly object syncLock = new object();
		/// <summary>
		/// Protected constructor, so other classes cannot create instances with new.
		/// </summary>
		protected SceneManager() { }

		//chemins des mouches circulaires
		Vector3[] fileIndiennePath01;
		/// <summary>
		/// Six waypoint arrays of 18 points each. Paths 01 and 03 zigzag left and right while they
		/// descend in ninths of the safe-area height down to -9/9, below the safe area; 02 and 04
		/// are their horizontal mirrors, where x fraction f becomes 16 - f. Paths 03 and 04 differ
		/// from 01 and 02 only by starting at the top centre. Paths 05 and 06 cross the screen in a
		/// wave between 2/9 and 8/9 of the height, then drop at the far edge to -4/9.
		/// </summary>
		Vector3[] fileIndiennePath02;
		Vector3[] fileIndiennePath03;
		Vector3[] fileIndiennePath04;
		Vector3[] fileIndiennePath05;
		Vector3[] fileIndiennePath06;

		/// <summary>
		/// Number of ProgressOnLoad calls this manager makes during startup; it matches the single
		/// call at the end of Start.
		/// </summary>
		internal int GetInitialLoadingEventsNumber()
		{
			return 1;
		}

		/// <summary>
		/// Startup coroutine run by Unity. The WaitUntil is polled once per frame, and all four
		/// singletons must report ready because the bundles, sprite factory and loading screen used
		/// below come from them.
		/// </summary>
		private IEnumerator Start()
		{
			#region tant que toutes les conditions ne sont pas valides

			yield return new WaitUntil(() =>
				Singleton<AssetsLoadingHelper>.Instance.isInitialized
				&& Singleton<SpriteFactory>.Instance.isInitialized
				&& Singleton<LocalizationManager>.Instance.GetIsReady()
				&& Singleton<LoadingScreen>.Instance.isInitialized);

			#endregion

			#region dispo des assetBundles

			// Fetched here, before InitializeMusic runs, because LoadMusic loads its clip from
			// musicBundle.
			musicBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.music);
			backgroundsBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.backgrounds);

			#endregion

			#region initialisation des variables avant de lancer quoi que ce soit

			// Matches the background block of levels 1 to 10, so the first SetBackground call for
			// those levels skips the fade and load and keeps the sprites already on the renderers.
			currentBackgroundNumber = 1;

			#endregion

			// Awaited, so the first track is loaded and playing before the paths are built and
			// isInitialized is set. Because it is started by name, the method must keep the name
			// InitializeMusic.
			yield return StartCoroutine("InitializeMusic");

			#region constitution des courbes de déplacements

			//ON PART HAUT GAUCHE, ON VA NORMALEMENT
			fileIndiennePath01 = new Vector3[]
			{				
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*9/9)), // C
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*7/9)),	// L
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*6/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*5/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*4/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*1/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*0/9)),	// L
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*-1/9)),	// Y
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-2/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-3/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*-4/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-5/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-6/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*-7/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-8/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-9/9)),	// A
			};

			//ON PART HAUT DROITE, ON VA MIROIR HORIZONTAL
			fileIndiennePath02 = new Vector3[]
			{
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*9/9)), // C
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*7/9)),	// L
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*6/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*5/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*4/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*1/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*0/9)),	// L
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*-1/9)),	// Y
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-2/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-3/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*-4/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-5/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-6/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*-7/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-8/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-9/9)), // A
			};

			//ON PART BAS CENTRE, ON VA PREP AMORCAGE MIROIR VERTICAL
			fileIndiennePath03 = new Vector3[]
			{
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*8/16, Screen.safeArea.yMax*9/9)), // C
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*7/9)),	// L
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*6/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*5/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*4/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*1/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*0/9)),	// L
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*-1/9)),	// Y
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-2/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-3/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*-4/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-5/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-6/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*-7/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-8/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-9/9)),	// A
			};

			//ON PART BAS CENTRE, ON VA AMORCAGE MIROIR VERTICAL
			fileIndiennePath04 = new Vector3[]
			{
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*8/16, Screen.safeArea.yMax*9/9)), // C
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*7/9)),	// L
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*6/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*5/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*4/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*1/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*0/9)),	// L
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*-1/9)),	// Y
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-2/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-3/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*-4/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-5/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-6/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*-7/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*-8/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*-9/9)),	// A
			};

			//ON PART NORIBLE
			fileIndiennePath05 = new Vector3[]
			{
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*9/9)), // C
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*3/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*4/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*5/16, Screen.safeArea.yMax*7/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*6/16, Screen.safeArea.yMax*8/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*7/16, Screen.safeArea.yMax*7/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*8/16, Screen.safeArea.yMax*3/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*9/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*10/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*11/16, Screen.safeArea.yMax*7/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*12/16, Screen.safeArea.yMax*8/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*13/16, Screen.safeArea.yMax*7/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*3/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*1/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*-1/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*-4/9)),	// A
			};

			//ON PART VERS BAS DROITE
			fileIndiennePath06 = new Vector3[]
			{
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*15/16, Screen.safeArea.yMax*9/9)), // C
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*14/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*13/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*12/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*11/16, Screen.safeArea.yMax*7/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*10/16, Screen.safeArea.yMax*8/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*9/16, Screen.safeArea.yMax*7/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*8/16, Screen.safeArea.yMax*3/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*7/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*6/16, Screen.safeArea.yMax*3/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*5/16, Screen.safeArea.yMax*7/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*4/16, Screen.safeArea.yMax*8/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*3/16, Screen.safeArea.yMax*7/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*2/16, Screen.safeArea.yMax*3/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*2/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*1/9)),
				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*-1/9)),

				Helpers.ScreenToWorldPosition2D(new Vector3(Screen.safeArea.xMax*1/16, Screen.safeArea.yMax*-4/9)),	// A
			};

			// The paths above are computed once, here, from Screen.safeArea at startup, so a later
			// change of the safe area does not move them. Each point takes a sixteenth of
			// safe-area xMax and a ninth of safe-area yMax before Helpers.ScreenToWorldPosition2D
			// converts it. On a 1600 by 900 safe area, the first waypoint of path 01 is the screen
			// point (100, 900) before conversion.
			Singleton<LoadingScreen>.Instance.ProgressOnLoad();
			isInitialized = true;

			#endregion
		}

		/// <summary>
		/// Does nothing when no AudioSource is assigned, leaving currentMusic at its default value.
		/// Otherwise it sets priority 0 (the highest in Unity), the fixed volume and looping, then
		/// loads the first track and starts it.
		/// </summary>
		private IEnumerator InitializeMusic()
		{
			if (musicAudioSource != null)
			{
				musicAudioSource.priority = 0;
				musicAudioSource.volume = MUSIC_VOLUME;
				musicAudioSource.loop = true;
				musicAudioSource.playOnAwake = true;

				// Awaited so that Play never starts on a clip that is still loading.
				yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_001);
				musicAudioSource.Play();

				currentMusic = MusicEnum.MUSIC_001;
			}
		}

		/// <summary>
		/// Maps a MusicEnum to its asset name, with any unlisted value falling back to the first
		/// track, then loads the clip asynchronously from musicBundle and assigns it to the audio
		/// source. If the loaded asset is not an AudioClip, the as-cast gives null and the source
		/// is left with a null clip.
		/// </summary>
		private IEnumerator LoadMusic(MusicEnum wantedClip)
		{
			string musicWanted;

			switch (wantedClip)
			{
				case MusicEnum.MUSIC_001:
					musicWanted = MUSIC_001_FILE;
					break;
				case MusicEnum.MUSIC_002:
					musicWanted = MUSIC_002_FILE;
					break;
				case MusicEnum.MUSIC_003:
					musicWanted = MUSIC_003_FILE;
					break;
				case MusicEnum.MUSIC_004:
					musicWanted = MUSIC_004_FILE;
					break;
				case MusicEnum.MUSIC_005:
					musicWanted = MUSIC_005_FILE;
					break;
				case MusicEnum.MUSIC_006:
					musicWanted = MUSIC_006_FILE;
					break;
				case MusicEnum.MUSIC_007:
					musicWanted = MUSIC_007_FILE;
					break;
				case MusicEnum.MUSIC_008:
					musicWanted = MUSIC_008_FILE;
					break;
				default:
					musicWanted = MUSIC_001_FILE;
					break;
			}

			// The request is polled every frame by the WaitUntil below; musicBundle must already
			// have been set by Start.
			var musicRQ = musicBundle.LoadAssetAsync<AudioClip>(musicWanted);
			yield return new WaitUntil(() => musicRQ.isDone);
			music_clip = musicRQ.asset as AudioClip;
			musicAudioSource.clip = music_clip;
		}

		/// <summary>
		/// Chooses the inf and sup asset names for a LevelEnum, defaulting to the first pair, then
		/// loads the two sprites into background_inf and background_sup. It only fills those
		/// fields; SetBackground copies them onto the renderers after awaiting this coroutine.
		/// </summary>
		private IEnumerator LoadBackground(LevelEnum level)
		{
			string background_inf_Wanted;
			string background_sup_Wanted;

			switch (level)
			{
				case LevelEnum.Level01:
					background_inf_Wanted = BACKGROUND_INF_LEVEL001;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL001;
					break;
				case LevelEnum.Level02:
					background_inf_Wanted = BACKGROUND_INF_LEVEL002;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL002;
					break;
				case LevelEnum.Level03:
					background_inf_Wanted = BACKGROUND_INF_LEVEL003;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL003;
					break;
				case LevelEnum.Level04:
					background_inf_Wanted = BACKGROUND_INF_LEVEL004;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL004;
					break;
				case LevelEnum.Level05:
					background_inf_Wanted = BACKGROUND_INF_LEVEL005;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL005;
					break;
				case LevelEnum.Level06:
					background_inf_Wanted = BACKGROUND_INF_LEVEL006;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL006;
					break;
				case LevelEnum.Level07:
					background_inf_Wanted = BACKGROUND_INF_LEVEL007;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL007;
					break;
				case LevelEnum.Level08:
					background_inf_Wanted = BACKGROUND_INF_LEVEL008;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL008;
					break;
				default:
					background_inf_Wanted = BACKGROUND_INF_LEVEL001;
					background_sup_Wanted = BACKGROUND_SUP_LEVEL001;
					break;
			}

			var background_inf_RQ = backgroundsBundle.LoadAssetAsync<Sprite>(background_inf_Wanted);
			yield return new WaitUntil(() => background_inf_RQ.isDone);
			background_inf = background_inf_RQ.asset as Sprite;

			// Started only after the inf sprite has finished loading, so the two requests never
			// run at the same time.
			var background_sup_RQ = backgroundsBundle.LoadAssetAsync<Sprite>(background_sup_Wanted);
			yield return new WaitUntil(() => background_sup_RQ.isDone);
			background_sup = background_sup_RQ.asset as Sprite;
		}

		/// <summary>
		/// Chooses the track for a level and switches only when the clip on the source has a
		/// different name, which relies on clip names equalling the bundle asset names used in
		/// LoadMusic. A switch fades out, stops, loads and plays the new clip, then starts the
		/// fade-in without waiting for it, so the loading flags clear while the volume is still
		/// rising.
		/// </summary>
		private IEnumerator SetMusic(int levelNumber)
		{
			// The flag check and the two assignments below run with no yield between them, so only
			// one SetMusic at a time gets past this point.
			yield return new WaitUntil(() => !isMusicLoading);
			isMusicLoaded = false;
			isMusicLoading = true;

			int musicWanted;

			// Integer division means levels 1-10 give 0, 11-20 give 1,
			// and level 75 gives 7. Anything past level 80 is clamped to 7, so the music stops
			// changing after the eighth track while backgrounds wrap around.
			musicWanted = Mathf.Clamp((levelNumber - 1) / 10, 0, 7);
			// The cast maps 0 to 7 onto MusicEnum by numeric value.
			currentMusic = (MusicEnum)musicWanted;

			switch (currentMusic)
			{
				case MusicEnum.MUSIC_001:
					// Reads musicAudioSource.clip, so both the source and its clip must be set;
					// InitializeMusic provides both at startup.
					if (!musicAudioSource.clip.name.Equals(MUSIC_001_FILE))
					{
						// Awaited so the volume is at zero before Stop cuts off the old clip.
						yield return StartCoroutine("FadeMusicToBlack");

						musicAudioSource.Stop();
						yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_001);
						musicAudioSource.Play();

						// Not awaited: SetMusic finishes and clears its flags while this fade is
						// still raising the volume.
						StartCoroutine(FadeMusicFromBlack());
					}
					break;
				case MusicEnum.MUSIC_002:
					if (!musicAudioSource.clip.name.Equals(MUSIC_002_FILE))
					{
						yield return StartCoroutine("FadeMusicToBlack");

						musicAudioSource.Stop();
						yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_002);
						musicAudioSource.Play();

						StartCoroutine("FadeMusicFromBlack");
					}
					break;
				case MusicEnum.MUSIC_003:
					if (!musicAudioSource.clip.name.Equals(MUSIC_003_FILE))
					{
						yield return StartCoroutine("FadeMusicToBlack");

						musicAudioSource.Stop();
						yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_003);
						musicAudioSource.Play();

						StartCoroutine("FadeMusicFromBlack");
					}
					break;
				case MusicEnum.MUSIC_004:
					if (!musicAudioSource.clip.name.Equals(MUSIC_004_FILE))
					{
						yield return StartCoroutine("FadeMusicToBlack");

						musicAudioSource.Stop();
						yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_004);
						musicAudioSource.Play();

						StartCoroutine("FadeMusicFromBlack");
					}
					break;
				case MusicEnum.MUSIC_005:
					if (!musicAudioSource.clip.name.Equals(MUSIC_005_FILE))
					{
						yield return StartCoroutine("FadeMusicToBlack");

						musicAudioSource.Stop();
						yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_005);
						musicAudioSource.Play();

						StartCoroutine("FadeMusicFromBlack");
					}
					break;
				case MusicEnum.MUSIC_006:
					if (!musicAudioSource.clip.name.Equals(MUSIC_006_FILE))
					{
						yield return StartCoroutine("FadeMusicToBlack");

						musicAudioSource.Stop();
						yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_006);
						musicAudioSource.Play();

						StartCoroutine("FadeMusicFromBlack");
					}
					break;
				case MusicEnum.MUSIC_007:
					if (!musicAudioSource.clip.name.Equals(MUSIC_007_FILE))
					{
						yield return StartCoroutine("FadeMusicToBlack");

						musicAudioSource.Stop();
						yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_007);
						musicAudioSource.Play();

						StartCoroutine("FadeMusicFromBlack");
					}
					break;
				case MusicEnum.MUSIC_008:
					if (!musicAudioSource.clip.name.Equals(MUSIC_008_FILE))
					{
						yield return StartCoroutine("FadeMusicToBlack");

						musicAudioSource.Stop();
						yield return StartCoroutine("LoadMusic", MusicEnum.MUSIC_008);
						musicAudioSource.Play();

						StartCoroutine("FadeMusicFromBlack");
					}
					break;
				default:
					break;
			}

			isMusicLoaded = true;
			isMusicLoading = false;
		}

		/// <summary>
		/// Lowers the volume by 0.1 each frame while less than one second of scaled time has passed
		/// and the volume is not negative. Starting from 0.75, eight steps cover the whole range,
		/// so at a high frame rate the audible fade lasts about eight frames rather than a full
		/// second.
		/// </summary>
		private IEnumerator FadeMusicToBlack()
		{
			WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();

			for (float popCounter = 0; popCounter < 1 && musicAudioSource.volume >= 0; popCounter += Time.deltaTime)
			{
				musicAudioSource.volume -= 0.1f;
				yield return waitEndOfFrame;
			}
			// Forces exact silence, whatever value the loop stopped on.
			musicAudioSource.volume = 0;
		}

		/// <summary>
		/// Mirror of the fade-out: adds 0.1 per frame to the current volume for up to one second.
		/// From 0, the eighth step reaches 0.8, which ends the loop, and the last line then brings
		/// the volume back to exactly 0.75.
		/// </summary>
		private IEnumerator FadeMusicFromBlack()
		{
			WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();

			for (float popCounter = 0; popCounter < 1 && musicAudioSource.volume <= MUSIC_VOLUME; popCounter += Time.deltaTime)
			{
				musicAudioSource.volume += 0.1f;
				yield return waitEndOfFrame;
			}
			musicAudioSource.volume = MUSIC_VOLUME;
		}

		/// <summary>
		/// Timed fade-out in whole seconds of real time: each step removes MUSIC_VOLUME / time,
		/// then waits until Deroulement.Instance.jeuEnPause is false and one more real second has
		/// passed. With time 3, each step removes 0.25 and the loop runs three times. With time 0,
		/// the loop never starts and the volume drops straight to 0.
		/// </summary>
		private IEnumerator FadeMusicToBlackOnTime(float time)
		{
			// Real-time waits keep the fade moving even when the time scale is zero; pauses are
			// handled only by the jeuEnPause wait.
			WaitForSecondsRealtime waitFor1Second = new WaitForSecondsRealtime(1);
			WaitUntil waitNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);

			float intervalle = MUSIC_VOLUME / time;

			for (float popCounter = 0; popCounter < time && musicAudioSource.volume >= 0; popCounter += 1)
			{
				musicAudioSource.volume -= intervalle;
				yield return waitNonJeuEnPause;
				yield return waitFor1Second;
			}
			musicAudioSource.volume = 0;
		}

		/// <summary>
		/// Same stepping as the timed fade-out, adding MUSIC_VOLUME / time each second to the
		/// current volume. The loop can stop early once the volume passes MUSIC_VOLUME, and the
		/// last line then sets the volume exactly.
		/// </summary>
		private IEnumerator FadeMusicFromBlackOnTime(float time)
		{
			WaitForSecondsRealtime waitFor1Second = new WaitForSecondsRealtime(1);
			WaitUntil waitNonJeuEnPause = new WaitUntil(() => !Singleton<Deroulement>.Instance.jeuEnPause);

			float intervalle = MUSIC_VOLUME / time;

			for (float popCounter = 0; popCounter < time && musicAudioSource.volume <= MUSIC_VOLUME; popCounter += 1)
			{
				musicAudioSource.volume += intervalle;
				yield return waitNonJeuEnPause;
				yield return waitFor1Second;
			}
			musicAudioSource.volume = MUSIC_VOLUME;
		}

		/// <summary>
		/// Per-level entry point: returns the Mouche list for a level, positioned and speed-scaled.
		/// Outside tutorial and training it also drops the Bonus and ArmeLoad sprites, already
		/// active. When isReloadingSameLevel is true, neither the background nor the music
		/// coroutine is started, so a retry keeps the current track and background. Otherwise the
		/// two changes run on after this method returns, so callers get the list before any fade
		/// has finished.
		/// </summary>
		internal List<Mouche> InitializeScene(int levelNumber, bool tutorialMode = false, bool trainingMode = false, bool isReloadingSameLevel = false)
		{
			// Holds syncLock for the whole build; each coroutine started inside runs only up to
			// its first yield before this method continues.
			lock (syncLock)
			{
				isSceneLoading = true;
				if (!isReloadingSameLevel)
				{
					// Started before the list is built, but it does its work over later frames.
					StartCoroutine("SetBackground", levelNumber);
				}

				List<Mouche> mouches = new List<Mouche>();

				// Level flags come from the decimal digits. Multiples of 10 are boss levels, and a
				// last digit of 4, 7 or 3 marks prep, bomb or round-way levels; tutorial and
				// training turn all four flags off. For example, 24 is a prep level, 27 a bomb
				// level and 30 a boss level.
				bool isBossLevel = levelNumber % 10 == 0 && !tutorialMode && !trainingMode;
				bool isPrepLevel = levelNumber.ToString().EndsWith("4") && !tutorialMode && !trainingMode;
				bool isBombLevel = levelNumber.ToString().EndsWith("7") && !tutorialMode && !trainingMode;
				bool isRoundWayLevel = levelNumber.ToString().EndsWith("3") && !tutorialMode && !trainingMode;

				if (isBossLevel)
				{
					// Boss levels use only InitializeBoss's list, which already holds regular
					// waves past level 80; the music change is requested in both branches.
					mouches.AddRange(InitializeBoss(levelNumber));
					if (!isReloadingSameLevel)
					{
						StartCoroutine("SetMusic", levelNumber);
					}
				}
				else
				{
					// Bomb levels get no regular mouches, so outside boss levels their list stays
					// empty and every later step works on zero items.
					if (!isBombLevel)
					{
						mouches.AddRange(InitializeMouches(levelNumber));
					}
					if (!isReloadingSameLevel)
					{
						StartCoroutine("SetMusic", levelNumber);
					}
				}

				//doit toujours se faire après initialisation de mouches
				mouches.Shuffle();

				// Positions only what is in the list at this point: groups inserted below keep the
				// starting waypoints GetOneFileMouches gave them. On prep levels the mouches are
				// spread over the whole safe area instead of the top edge.
				PlaceMouches(mouches, false, isPrepLevel);

				//doit toujours se faire avant la regle de vitesse
				if (!isPrepLevel && !isBombLevel && !isBossLevel && !isRoundWayLevel)
				{
					// On plain levels, a group of six is inserted at every index that is a
					// multiple of 20, as long as the list holds at least 30 mouches and at least
					// 12 more than the index. The count is re-read on each pass and grows by six
					// per insertion. With 40 mouches, one group goes in at 20, giving 46. With 60,
					// groups go in at 20, 40 and 60, giving 78, and the loop ends before index 80.
					for (int i = 0; i < mouches.Count; i++)
					{
						if (i > 0 && mouches.Count >= 30 && mouches.Count >= i + 10 + 2 && i % 20 == 0)
						{
							// Inserted before RegleVitesseMouches runs, so these groups get the
							// same speed coefficient as the rest; isPrepLevel is always false
							// inside this branch.
							mouches.InsertRange(i, GetOneFileMouches(isPrepLevel));
						}
					}
				}

				//doit toujours se faire avant l'initialisation des autres sprites pour ne pas influencer leur propre vitesse
				RegleVitesseMouches(mouches, tutorialMode, trainingMode);

				// Tutorial and training runs get no Bonus or ArmeLoad sprites.
				if (!tutorialMode && !trainingMode)
				{
					InitializeBonus(levelNumber, true);

					InitializeLoadArmes(levelNumber, true);
				}

				isSceneLoading = false;

				return mouches;
			}
		}

		/// <summary>
		/// Fades a renderer's alpha from 1 to 0 over half a second of scaled time, keeping its RGB
		/// values and forcing the start alpha to 1 whatever it was. Each frame applies the lerp for
		/// the elapsed fraction before waiting, so after 0.25 s the alpha is 0.5.
		/// </summary>
		private IEnumerator FadeBackgroundToBlack(SpriteRenderer background_sr)
		{
			WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
			float popCounter = 0;

			Color oldColor = background_sr.color;
			Color startColor = new Color(oldColor.r, oldColor.g, oldColor.b, 1);
			Color endColor = new Color(oldColor.r, oldColor.g, oldColor.b, 0);

			background_sr.color = startColor;

			while (popCounter < .5f)
			{
				background_sr.color = Color.Lerp(startColor, endColor, Mathf.Clamp01(popCounter / .5f));
				yield return waitEndOfFrame;
				popCounter += Time.deltaTime;
			}
			// Sets the exact end value, since the last lerp inside the loop stops short of a
			// fraction of 1.
			background_sr.color = endColor;
		}

		/// <summary>
		/// Same half-second alpha ramp in the other direction, from 0 to 1, forcing the start alpha
		/// to 0 first.
		/// </summary>
		private IEnumerator FadeBackgroundFromBlack(SpriteRenderer background_sr)
		{
			WaitForEndOfFrame waitEndOfFrame = new WaitForEndOfFrame();
			float popCounter = 0;

			Color oldColor = background_sr.color;
			Color startColor = new Color(oldColor.r, oldColor.g, oldColor.b, 0);
			Color endColor = new Color(oldColor.r, oldColor.g, oldColor.b, 1);

			background_sr.color = startColor;

			while (popCounter < .5f)
			{
				background_sr.color = Color.Lerp(startColor, endColor, Mathf.Clamp01(popCounter / .5f));
				yield return waitEndOfFrame;
				popCounter += Time.deltaTime;
			}
			background_sr.color = endColor;
		}

		/// <summary>
		/// Maps a level to one of eight background blocks. Only when the block changes does it fade
		/// all four renderers out, load the new pair, assign it and fade back in. Levels above 80
		/// wrap by subtracting 80 until they fit: 95 becomes 15 (block 2), 80 stays (block 8) and
		/// 81 becomes 1 (block 1). Level 0 also gives block 1, because (0 - 1) / 10 truncates to 0.
		/// </summary>
		private IEnumerator SetBackground(int levelNumber)
		{
			int backgroundnumber = 0;

			// Only one background change runs at a time; a second call waits here until the first
			// clears the flag.
			yield return new WaitUntil(() => !isBackgroundLoading);
			isBackgroundLoaded = false;
			isBackgroundLoading = true;

			while (levelNumber > 80)
			{
				levelNumber -= 80;
			}

			backgroundnumber = (levelNumber - 1) / 10 + 1;
			if (currentBackgroundNumber != backgroundnumber)
			{
				currentBackgroundNumber = backgroundnumber;
				// The four fades run in parallel and are not awaited.
				StartCoroutine("FadeBackgroundToBlack", background_inf_SR);
				StartCoroutine("FadeBackgroundToBlack", background_inf_repeat_SR);
				StartCoroutine("FadeBackgroundToBlack", background_sup_SR);
				StartCoroutine("FadeBackgroundToBlack", background_sup_repeat_SR);

				// Real-time wait matching the half-second length of the fades, so the sprites are
				// swapped once the renderers have faded out.
				yield return new WaitForSecondsRealtime(0.5f);

				// Block n is loaded as LevelEnum value n - 1, so block 1 uses the enum's value 0;
				// LoadBackground falls back to the first pair for any value it does not list.
				yield return StartCoroutine("LoadBackground", (LevelEnum)(backgroundnumber - 1));

				if (background_inf_SR != null)
				{
					background_inf_SR.sprite = background_inf;
				}
				if (background_inf_repeat_SR != null)
				{
					background_inf_repeat_SR.sprite = background_inf;
				}
				if (background_sup_SR != null)
				{
					background_sup_SR.sprite = background_sup;
				}
				if (background_sup_repeat_SR != null)
				{
					background_sup_repeat_SR.sprite = background_sup;
				}

				// Not awaited: isBackgroundLoading clears while the new sprites are still fading
				// in.
				StartCoroutine("FadeBackgroundFromBlack", background_inf_SR);
				StartCoroutine("FadeBackgroundFromBlack", background_inf_repeat_SR);
				StartCoroutine("FadeBackgroundFromBlack", background_sup_SR);
				StartCoroutine("FadeBackgroundFromBlack", background_sup_repeat_SR);
			}

			// Also reached when the block did not change, in which case the call only resets the
			// flags.
			isBackgroundLoaded = true;
			isBackgroundLoading = false;
		}

		/// <summary>
		/// Picks the boss from (levelNumber / 10) % 8, so levels 10 to 70 meet bosses 001 to 007,
		/// level 80 meets boss 008 through case 0, and the cycle restarts at 90. Past level 80,
		/// each boss also brings a regular wave from InitializeMouches with level 9, 19 and so on
		/// up to 79, raised there by 20 like other non-boss waves. Past level 160, the previous
		/// boss is added as well, except that boss 001 takes a second wave for level 79 instead.
		/// </summary>
		private List<Mouche> InitializeBoss(int levelNumber, bool placerLesSprites = false)
		{
			List<Mouche> boss_list = new List<Mouche>();

			// Worked cases: level 170 gives 17 % 8 = 1, so boss 001 plus waves for 9 and 79; level
			// 240 gives 24 % 8 = 0, so boss 008, a wave for 79 and boss 007.
			switch ((levelNumber / 10) % 8)
			{
				case 0:
					boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_008, 1));
					if (levelNumber > 80)
					{
						boss_list.AddRange(InitializeMouches(79));
					}
					if (levelNumber > 160)
					{
						boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_007, 1));
					}
					break;
				case 7:
					boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_007, 1));
					if (levelNumber > 80)
					{
						boss_list.AddRange(InitializeMouches(69));
					}
					if (levelNumber > 160)
					{
						boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_006, 1));
					}
					break;
				case 6:
					boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_006, 1));
					if (levelNumber > 80)
					{
						boss_list.AddRange(InitializeMouches(59));
					}
					if (levelNumber > 160)
					{
						boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_005, 1));
					}
					break;
				case 5:
					boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_005, 1));
					if (levelNumber > 80)
					{
						boss_list.AddRange(InitializeMouches(49));
					}
					if (levelNumber > 160)
					{
						boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_004, 1));
					}
					break;
				case 4:
					boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_004, 1));
					if (levelNumber > 80)
					{
						boss_list.AddRange(InitializeMouches(39));
					}
					if (levelNumber > 160)
					{
						boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_003, 1));
					}
					break;
				case 3:
					boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_003, 1));
					if (levelNumber > 80)
					{
						boss_list.AddRange(InitializeMouches(29));
					}
					if (levelNumber > 160)
					{
						boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_002, 1));
					}
					break;
				case 2:
					boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_002, 1));
					if (levelNumber > 80)
					{
						boss_list.AddRange(InitializeMouches(19));
					}
					if (levelNumber > 160)
					{
						boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_001, 1));
					}
					break;
				case 1:
					boss_list.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_Boss_001, 1));
					if (levelNumber > 80)
					{
						boss_list.AddRange(InitializeMouches(9));
					}
					if (levelNumber > 160)
					{
						boss_list.AddRange(InitializeMouches(79));
					}
					break;
				default:
					break;
			}
			// InitializeScene calls this with placerLesSprites false and places the combined list
			// itself.
			if (placerLesSprites)
			{
				PlaceMouches(boss_list);
			}
			return boss_list;
		}

		/// <summary>
		/// Builds a group of six mouches for the waypoint paths. Each gets a random type among the
		/// first six MouchesEnum values, all six share one randomly chosen path array, and each
		/// starts on that path's first waypoint. It needs Start to have built the paths, and each
		/// GetMouches call must return at least one mouche, since index 0 is read.
		/// </summary>
		internal List<Mouche> GetOneFileMouches(bool isDegagezLesMouchesStage = false)
		{
			List<Mouche> start_list = new List<Mouche>();

			// Next(0, 6) returns 0 to 5, so the cast only reaches the first six MouchesEnum
			// values.
			List<Mouche> mouche001 = Singleton<SpriteFactory>.Instance.GetMouches((MouchesEnum)_randomizer.Next(0, 6), 1, isDegagezLesMouchesStage, true);
			List<Mouche> mouche002 = Singleton<SpriteFactory>.Instance.GetMouches((MouchesEnum)_randomizer.Next(0, 6), 1, isDegagezLesMouchesStage, true);
			List<Mouche> mouche003 = Singleton<SpriteFactory>.Instance.GetMouches((MouchesEnum)_randomizer.Next(0, 6), 1, isDegagezLesMouchesStage, true);
			List<Mouche> mouche004 = Singleton<SpriteFactory>.Instance.GetMouches((MouchesEnum)_randomizer.Next(0, 6), 1, isDegagezLesMouchesStage, true);
			List<Mouche> mouche005 = Singleton<SpriteFactory>.Instance.GetMouches((MouchesEnum)_randomizer.Next(0, 6), 1, isDegagezLesMouchesStage, true);
			List<Mouche> mouche006 = Singleton<SpriteFactory>.Instance.GetMouches((MouchesEnum)_randomizer.Next(0, 6), 1, isDegagezLesMouchesStage, true);

			start_list.AddRange(mouche001);
			start_list.AddRange(mouche002);
			start_list.AddRange(mouche003);
			start_list.AddRange(mouche004);
			start_list.AddRange(mouche005);
			start_list.AddRange(mouche006);

			// Picks one of the six paths with equal chance; the same array object is then assigned
			// to all six mouches.
			switch (_randomizer.Next(0, 6))
			{
				case 0:
					mouche001[0].fileIndiennePath = fileIndiennePath01;
					mouche002[0].fileIndiennePath = fileIndiennePath01;
					mouche003[0].fileIndiennePath = fileIndiennePath01;
					mouche004[0].fileIndiennePath = fileIndiennePath01;
					mouche005[0].fileIndiennePath = fileIndiennePath01;
					mouche006[0].fileIndiennePath = fileIndiennePath01;
					break;
				case 1:
					mouche001[0].fileIndiennePath = fileIndiennePath02;
					mouche002[0].fileIndiennePath = fileIndiennePath02;
					mouche003[0].fileIndiennePath = fileIndiennePath02;
					mouche004[0].fileIndiennePath = fileIndiennePath02;
					mouche005[0].fileIndiennePath = fileIndiennePath02;
					mouche006[0].fileIndiennePath = fileIndiennePath02;
					break;
				case 2:
					mouche001[0].fileIndiennePath = fileIndiennePath03;
					mouche002[0].fileIndiennePath = fileIndiennePath03;
					mouche003[0].fileIndiennePath = fileIndiennePath03;
					mouche004[0].fileIndiennePath = fileIndiennePath03;
					mouche005[0].fileIndiennePath = fileIndiennePath03;
					mouche006[0].fileIndiennePath = fileIndiennePath03;
					break;
				case 3:
					mouche001[0].fileIndiennePath = fileIndiennePath04;
					mouche002[0].fileIndiennePath = fileIndiennePath04;
					mouche003[0].fileIndiennePath = fileIndiennePath04;
					mouche004[0].fileIndiennePath = fileIndiennePath04;
					mouche005[0].fileIndiennePath = fileIndiennePath04;
					mouche006[0].fileIndiennePath = fileIndiennePath04;
					break;
				case 4:
					mouche001[0].fileIndiennePath = fileIndiennePath05;
					mouche002[0].fileIndiennePath = fileIndiennePath05;
					mouche003[0].fileIndiennePath = fileIndiennePath05;
					mouche004[0].fileIndiennePath = fileIndiennePath05;
					mouche005[0].fileIndiennePath = fileIndiennePath05;
					mouche006[0].fileIndiennePath = fileIndiennePath05;
					break;
				case 5:
					mouche001[0].fileIndiennePath = fileIndiennePath06;
					mouche002[0].fileIndiennePath = fileIndiennePath06;
					mouche003[0].fileIndiennePath = fileIndiennePath06;
					mouche004[0].fileIndiennePath = fileIndiennePath06;
					mouche005[0].fileIndiennePath = fileIndiennePath06;
					mouche006[0].fileIndiennePath = fileIndiennePath06;
					break;
				default:
					mouche001[0].fileIndiennePath = fileIndiennePath01;
					mouche002[0].fileIndiennePath = fileIndiennePath01;
					mouche003[0].fileIndiennePath = fileIndiennePath01;
					mouche004[0].fileIndiennePath = fileIndiennePath01;
					mouche005[0].fileIndiennePath = fileIndiennePath01;
					mouche006[0].fileIndiennePath = fileIndiennePath01;
					break;
			}
			// All six start on the same first waypoint, one on top of another.
			mouche001[0].gameObject.transform.position = mouche001[0].fileIndiennePath[0];
			mouche002[0].gameObject.transform.position = mouche002[0].fileIndiennePath[0];
			mouche003[0].gameObject.transform.position = mouche003[0].fileIndiennePath[0];
			mouche004[0].gameObject.transform.position = mouche004[0].fileIndiennePath[0];
			mouche005[0].gameObject.transform.position = mouche005[0].fileIndiennePath[0];
			mouche006[0].gameObject.transform.position = mouche006[0].fileIndiennePath[0];

			return start_list;
		}

		/// <summary>
		/// Builds a regular wave in which the count of each of seven mouche types grows with an
		/// effective level; integer division makes types 002 to 007 join only as that level reaches
		/// 8, 16, 24, 32, 40 and 48. The prep and round-way flags come from Deroulement's current
		/// level and modes, not from the levelNumber argument, so nested calls from InitializeBoss
		/// still use the running level's flags.
		/// </summary>
		private List<Mouche> InitializeMouches(int levelNumber, bool bossLevel = false, bool placerLesSprites = false)
		{
			bool isPrepLevel = Singleton<Deroulement>.Instance.level.ToString().EndsWith("4") && !Singleton<Deroulement>.Instance.trainingMode && !Singleton<Deroulement>.Instance.tutorialMode;
			bool isRoundWayLevel = Singleton<Deroulement>.Instance.level.ToString().EndsWith("3") && !Singleton<Deroulement>.Instance.trainingMode && !Singleton<Deroulement>.Instance.tutorialMode;

			List<Mouche> manyMouches = new List<Mouche>();

			if (!bossLevel)
			{
				// Non-boss waves count as 20 levels harder, and training adds another 20. Level 5
				// outside training uses 25: 25 of type 001, 3 each of types 002, 003 and 004, and no
				// others.
				levelNumber = levelNumber + 20; //on gonfle un peu les mouches pour les niveaux autres que boss ...
			}

			// Training adds its 20 on top of the non-boss 20, so training level 1 builds from 41.
			if (Singleton<Deroulement>.Instance.trainingMode)
			{
				levelNumber = levelNumber + 20;
			}

			// Round-way levels discard everything above and use 200, giving 200 + 25 + 36 + 24 +
			// 18 + 15 + 4 = 322 mouches across the seven types.
			if (isRoundWayLevel)
			{
				levelNumber = 200;
			}

			// Equal to levelNumber, so the count of type 001 is the effective level itself.
			int more_level = levelNumber / 1;
			int guepeAttackSpeed = levelNumber / 8;
			// The types multiplied by 3 grow in steps of three: effective level 47 gives (47 / 16)
			// * 3 = 6 of type 003, while 48 gives 9.
			int libellule = (levelNumber / 16) * 3;

			//Mini O Path08, en emmerd"euse, tourn antour de l avion
			int miniOAttackSpeed = (levelNumber / 24) * 3;

			//muche fant"ome double qui avance avec une armure
			int moucheFantomeArmure = (levelNumber / 32) * 3;

			//mouche qui se bat comme fou en faisant des barre (assez ragent euses), tr"es vivement
			int moucheRageuseBarre = (levelNumber / 40) * 3;

			//mouches fant"ome cambouis
			int moucheFantomeCambouis = levelNumber / 48;

			// Types are appended in order from 001 to 007; InitializeScene calls Shuffle on the
			// combined list afterwards.
			manyMouches.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_001, more_level, isPrepLevel));
			manyMouches.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_002, guepeAttackSpeed, isPrepLevel));
			manyMouches.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_003, libellule, isPrepLevel));
			manyMouches.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_004, miniOAttackSpeed, isPrepLevel));
			manyMouches.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_005, moucheFantomeArmure, isPrepLevel));
			manyMouches.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_006, moucheRageuseBarre, isPrepLevel));
			manyMouches.AddRange(Singleton<SpriteFactory>.Instance.GetMouches(MouchesEnum.Mouche_007, moucheFantomeCambouis, isPrepLevel));

			if (placerLesSprites)
			{
				PlaceMouches(manyMouches);
			}

			return manyMouches;
		}

		/// <summary>
		/// Rolls 0 to 100 inclusive. A roll of 0 to 20 gives no bonus (21 of the 101 outcomes).
		/// Rolls of 21 to 40, 41 to 60, 61 to 80 and 81 to 100 pick Bonus_001 to Bonus_004, each
		/// only while Deroulement's count for it is below 11. A capped pick leaves a null in the
		/// list, which PlaceBonuses skips.
		/// </summary>
		private void InitializeBonus(int levelNumber, bool placerLesSprites = false)
		{
			List<Bonus> bonus_list = new List<Bonus>();
			Bonus bonus = null;
			int alea = _randomizer.Next(0, 101);
			if (alea > 20)
			{
				if (alea < 41)
				{
					if (Singleton<Deroulement>.Instance.nbBonus1 < 11)
					{
						bonus = Singleton<SpriteFactory>.Instance.GetBonus(BonusEnum.Bonus_001);
					}
				}
				else if (alea < 61)
				{
					if (Singleton<Deroulement>.Instance.nbBonus2 < 11)
					{
						bonus = Singleton<SpriteFactory>.Instance.GetBonus(BonusEnum.Bonus_002);
					}
				}
				else if (alea < 81)
				{
					if (Singleton<Deroulement>.Instance.nbBonus3 < 11)
					{
						bonus = Singleton<SpriteFactory>.Instance.GetBonus(BonusEnum.Bonus_003);
					}
				}
				else
				{
					if (Singleton<Deroulement>.Instance.nbBonus4 < 11)
					{
						bonus = Singleton<SpriteFactory>.Instance.GetBonus(BonusEnum.Bonus_004);
					}
				}
				bonus_list.Add(bonus);
			}

			if (placerLesSprites)
			{
				PlaceBonuses(bonus_list, true);
			}
		}

		/// <summary>
		/// Levels whose number ends in 1 (1, 11, 21 and so on) get one load of every ArmeEnum type
		/// whose MunitionsManager count is at most 100, 50, 10, 2 and 2 respectively. Other levels
		/// roll 0 to 100: a roll of 0 gives nothing, and five bands of twenty (1 to 20, 21 to 40,
		/// and so on) each pick one type, capped at below 400, 250, 50, 10 and 10.
		/// </summary>
		private void InitializeLoadArmes(int levelNumber, bool placerLesSprites = false)
		{
			List<ArmeLoad> armeLoad_list = new List<ArmeLoad>();

			if (levelNumber % 10 == 1)
			{
				if (Singleton<MunitionsManager>.Instance.nbMunitions002 < 101)
				{
					armeLoad_list.Add(Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_002));
				}
				if (Singleton<MunitionsManager>.Instance.nbMunitions003 < 51)
				{
					armeLoad_list.Add(Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_003));
				}
				if (Singleton<MunitionsManager>.Instance.nbMunitions004 < 11)
				{
					armeLoad_list.Add(Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_004));
				}
				if (Singleton<MunitionsManager>.Instance.nbMunitions005 < 3)
				{
					armeLoad_list.Add(Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_005));
				}
				if (Singleton<MunitionsManager>.Instance.nbBombPackantes < 3)
				{
					armeLoad_list.Add(Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_BombPackante));
				}
			}
			else
			{
				ArmeLoad load = null;
				int alea = _randomizer.Next(0, 101);
				if (alea > 0)
				{
					if (alea < 21)
					{
						if (Singleton<MunitionsManager>.Instance.nbMunitions002 < 400)
						{
							load = Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_002);
						}
					}
					else if (alea < 41)
					{
						if (Singleton<MunitionsManager>.Instance.nbMunitions003 < 250)
						{
							load = Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_003);
						}
					}
					else if (alea < 61)
					{
						if (Singleton<MunitionsManager>.Instance.nbMunitions004 < 50)
						{
							load = Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_004);
						}
					}
					else if (alea < 81)
					{
						if (Singleton<MunitionsManager>.Instance.nbMunitions005 < 10)
						{
							load = Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_005);
						}
					}
					else
					{
						if (Singleton<MunitionsManager>.Instance.nbBombPackantes < 10)
						{
							load = Singleton<SpriteFactory>.Instance.GetLoad(ArmeEnum.Arme_BombPackante);
						}
					}
					// A capped type leaves load null; PlaceLoads skips null entries, so nothing
					// appears for it.
					armeLoad_list.Add(load);
				}
			}
			if (placerLesSprites)
			{
				PlaceLoads(armeLoad_list, true);
			}
		}

		/// <summary>
		/// Walks the list from last to first, giving each non-null mouche a start position and a
		/// moucheRndNumber, then setting its active state. moucheRndCounter starts at 10 and rises
		/// by 60 modulo 6000, so the last mouche gets 10, the one before it 70, and the 101st
		/// visited gets 10 again, because 10 + 60 × 100 = 6010 wraps to 10.
		/// </summary>
		internal void PlaceMouches(List<Mouche> sprites, bool setActive = false, bool isDegagezLesMouchesStage = false)
		{
			int i = sprites.Count;
			int moucheRndCounter = 10;

			for (; i > 0; i--)
			{
				Mouche spr = sprites[i - 1];
				if (spr != null && spr.gameObject != null && spr.gameObject.transform != null)
				{
					if (isDegagezLesMouchesStage)
					{
						// Prep stages scatter mouches over the whole safe area. X and y are drawn
						// separately, with the upper bound exclusive, converted through the
						// camera, and clamped to the mouche's own minX..maxX and minY..maxY.
						var wantedX = camera.ScreenToWorldPoint(new Vector3(_randomizer.Next((int)Screen.safeArea.xMin, (int)Screen.safeArea.xMax), 0)).x;
						var wantedY = camera.ScreenToWorldPoint(new Vector3(0, _randomizer.Next((int)Screen.safeArea.yMin, (int)Screen.safeArea.yMax))).y;

						var newX = Mathf.Clamp(wantedX, spr.minX, spr.maxX);
						var newY = Mathf.Clamp(wantedY, spr.minY, spr.maxY);

						spr.gameObject.transform.position = new Vector3(newX, newY, 0);
					}
					else
					{
						// Otherwise, every mouche starts on the top edge of the safe area at a
						// random x, clamped horizontally only.
						var xyStart = camera.ScreenToWorldPoint(new Vector3(_randomizer.Next((int)Screen.safeArea.xMin, (int)Screen.safeArea.xMax), Screen.safeArea.yMax));
						var x = Mathf.Clamp(xyStart.x, spr.minX, spr.maxX);
						spr.gameObject.transform.position = new Vector3(x, xyStart.y, 0);
					}

					// Entries skipped by the null check do not advance the counter.
					spr.moucheRndNumber = moucheRndCounter;
					moucheRndCounter = (moucheRndCounter + 60) % 6000;

					spr.gameObject.SetActive(setActive);
				}
			}
		}

		/// <summary>
		/// Puts each non-null bonus at a random x on the top edge of the full screen, not the safe
		/// area, and sets its active state.
		/// </summary>
		internal void PlaceBonuses(List<Bonus> sprites, bool setActive = false, bool isDegagezLesMouchesStage = false)
		{
			for (int i = sprites.Count; i > 0; i--)
			{

				Bonus spr = sprites[i - 1];
				var xy = camera.ScreenToWorldPoint(new Vector3(_randomizer.Next(0, Screen.width), Screen.height));
				if (spr != null && spr.gameObject != null && spr.gameObject.transform != null)
				{
					spr.gameObject.transform.position = new Vector3(xy.x, xy.y, 0);
					spr.gameObject.SetActive(setActive);
				}
			}
		}

		/// <summary>
		/// Same placement as PlaceBonuses, applied to ArmeLoad sprites.
		/// </summary>
		internal void PlaceLoads(List<ArmeLoad> sprites, bool setActive = false, bool isDegagezLesMouchesStage = false)
		{
			for (int i = sprites.Count; i > 0; i--)
			{
				ArmeLoad spr = sprites[i - 1];

				var xy = camera.ScreenToWorldPoint(new Vector3(_randomizer.Next(0, Screen.width), Screen.height));
				if (spr != null && spr.gameObject != null && spr.gameObject.transform != null)
				{
					spr.gameObject.transform.position = new Vector3(xy.x, xy.y, 0);
					spr.gameObject.SetActive(setActive);
				}
			}
		}

		/// <summary>
		/// Multiplies each mouche's Vitesse in place by one coefficient: 0.5 in tutorial, 1.5 in
		/// hardcore, the current training coefficient in training, and 1 otherwise. Tutorial takes
		/// precedence over hardcore, and hardcore over training. Because it multiplies, running it
		/// twice on the same list compounds the factor; a Vitesse of 4 in training at step 2
		/// becomes 3.
		/// </summary>
		internal void RegleVitesseMouches(List<Mouche> sprites, bool tutorialMode = false, bool trainingMode = false, bool hardcoreMode = false)
		{
			float speedCoef = 1;

			if (tutorialMode)
			{
				speedCoef = 0.5f;
			}
			else if (hardcoreMode)
			{
				speedCoef = 1.5f;
			}
			else if (trainingMode)
			{
				speedCoef = currentCoef;
			}

			// Entries are not null-checked here, so the list must hold only real mouches.
			for (int i = 0; i < sprites.Count; i++)
			{
				sprites[i].Vitesse *= speedCoef;
			}
		}

		/// <summary>
		/// Training speed coefficient read by RegleVitesseMouches; its starting value of 0.5
		/// matches step 1, the starting value of currentStepCoef.
		/// </summary>
		float currentCoef = 0.5f;
		internal int currentStepCoef = 1;
		/// <summary>
		/// Clamps the step to 1..5 and sets the coefficient to 0.5 + 0.25 × (step − 1); a step of 7
		/// clamps to 5, giving 1.5. The new value only affects mouches scaled afterwards, since
		/// RegleVitesseMouches runs once per InitializeScene.
		/// </summary>
		internal void MAJTrainingSpeedCoef(int stepCoef = 1)
		{
			currentStepCoef = Mathf.Clamp(stepCoef, 1, 5);
			switch (currentStepCoef)
			{
				default:
					break;
				case 1:
					currentCoef = 0.5f;
					break;
				case 2:
					currentCoef = 0.75f;
					break;
				case 3:
					currentCoef = 1;
					break;
				case 4:
					currentCoef = 1.25f;
					break;
				case 5:
					currentCoef = 1.5f;
					break;
			}
		}
	}
}
