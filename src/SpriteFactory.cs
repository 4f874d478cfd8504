/*
 * Loads textures and audio clips from two asset bundles once at startup and turns each texture
 * into an inactive template GameObject with a sprite, physics, audio and a behaviour component;
 * later it hands out fresh clones of those templates. Start waits for the loading screen and asset
 * helper singletons, then runs Initialize, which fills the texture and template dictionaries one
 * asset at a time and reports a loading-screen step after each clip, mouche, bonus and weapon.
 * GenerateSprite, GenerateBonus and GenerateLoad build the templates, and GetMouches, GetBonus and
 * GetLoad clone them by enum key. The getters read dictionaries that are complete only once
 * isInitialized is true, so callers must wait for that flag.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion


// --------------------------------
namespace FenviTor.ArmedFlyingRobotFrog
// --------------------------------
{
    /// <summary>
    /// SpriteFactory est la classe :
    /// - qui charge au démarrage les textures et sons des mouches, bonus et armes
    /// - qui en génère les modèles et en fournit des copies aux stages
    /// 
    /// Violations de singletons :
    /// - AssetsLoadingHelper Instance
    /// - LoadingScreen Instance
    /// </summary>
    public class SpriteFactory : Singleton<SpriteFactory>
    {
        #region Audio files names

        /// <summary>
        /// Asset names looked up in the sounds bundle by Initialize. If a name has no matching
        /// asset, the request's asset is null and the matching clip stays null, so templates get no
        /// clip on that AudioSource.
        /// </summary>
        const string MOUCHE_IDLE_AUDIO_FILE = "sf_mouche_01";
        const string BOSS_AUDIO_FILE = "sf_guepe";
        const string MOUCHE_TOUCHED_AUDIO_FILE = "prout";

        #endregion


        /// <summary>
        /// Passed, together with bonusBarPanel and nuageGlidy, to each mouche clone's
        /// SetScreenBounds in GetMouches; bonus and weapon clones receive nulls instead.
        /// </summary>
        public GameObject uiBarPanel;
        public GameObject bonusBarPanel;
        public GameObject nuageGlidy;

        /// <summary>
        /// Three sprite objects built in Initialize from the textures below; each is created
        /// active, configured with a renderer and a RotatingObject, then deactivated.
        /// </summary>
        GameObject malefice256;
        GameObject malefice512;
        GameObject malefice1024;

        Texture2D malefice256Texture;
        Texture2D malefice512Texture;
        Texture2D malefice1024Texture;

        /// <summary>
        /// Fetched from AssetsLoadingHelper at the start of Initialize; every texture comes from
        /// spritesBundle and every clip from soundsBundle.
        /// </summary>
        AssetBundle spritesBundle;
        AssetBundle soundsBundle;

        /// <summary>
        /// Read by GenerateSprite while it builds each template, so they must be loaded before any
        /// mouche template exists; Initialize loads them first for that reason.
        /// </summary>
        AudioClip moucheIdleAudioclip;
        AudioClip moucheTouchedAudioclip;
        AudioClip bossAudioclip;

        /// <summary>
        /// Keyed by mouche type: the loaded texture and the inactive template built from it.
        /// GetMouches clones from dicoSpritesObjects, so a type with no entry makes it throw
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<MouchesEnum, Texture2D> dicoSpritesTextures = new Dictionary<MouchesEnum, Texture2D>();
        Dictionary<MouchesEnum, GameObject> dicoSpritesObjects = new Dictionary<MouchesEnum, GameObject>();

        /// <summary>
        /// Effect objects cloned as children of every mouche copy in GetMouches; mortDeBoss only
        /// for bosses and fumeeToxique only for toxic non-bosses.
        /// </summary>
        public GameObject fumeeMoucheAbattue;
        public GameObject fumeeToxique;
        public GameObject bulletDeMouche;
        public GameObject impactDeBalle;
        public GameObject impactDeFlammes;
        public GameObject impactDeLaser;
        public GameObject impactDeSlash;
        public GameObject mortDeBoss;

        /// <summary>
        /// Bonus textures and templates, filled by Initialize; GetBonus clones from
        /// dicoBonusObjects.
        /// </summary>
        Dictionary<BonusEnum, Texture2D> dicoBonusTextures = new Dictionary<BonusEnum, Texture2D>();
        Dictionary<BonusEnum, GameObject> dicoBonusObjects = new Dictionary<BonusEnum, GameObject>();

        /// <summary>
        /// Weapon pickup textures and templates; only the six ArmeEnum values added in Initialize
        /// have entries, so GetLoad with any other value throws KeyNotFoundException.
        /// </summary>
        Dictionary<ArmeEnum, Texture2D> dicoLoadsTextures = new Dictionary<ArmeEnum, Texture2D>();
        Dictionary<ArmeEnum, GameObject> dicoLoadsObjects = new Dictionary<ArmeEnum, GameObject>();

        /// <summary>
        /// Set to true only as the last step of Initialize; it stays false if any earlier step
        /// throws, for example on a missing texture.
        /// </summary>
        internal bool isInitialized = false;

        /// <summary>
        /// forbidden
        /// </summary>
        protected SpriteFactory()
        {
        }

        /// <summary>
        /// Counts one progress step per MouchesEnum value, one per BonusEnum value, 3 for the
        /// three audio clips loaded at the start of Initialize and 6 for the six weapon templates
        /// loaded at its end. Adding or removing a ProgressOnLoad call in Initialize changes how
        /// many steps are actually reported, while this total stays the same.
        /// </summary>
        internal int GetInitialLoadingEventsNumber()
        {
            // Enum.GetValues returns one element per declared member, so enums with 16 and 4
            // members give 16 + 4 + 3 + 6 = 29, the same as the 29 ProgressOnLoad calls Initialize
            // makes for 16 mouches, 4 bonuses, 3 clips and 6 weapons.
            return Enum.GetValues(typeof(MouchesEnum)).Length +
                Enum.GetValues(typeof(BonusEnum)).Length + 3 + 6;
        }

        /// <summary>
        /// Unity runs Start as a coroutine because it returns IEnumerator. The WaitUntil predicate
        /// is checked every frame until both singletons report isInitialized, because Initialize
        /// reads bundles from one and reports progress to the other.
        /// </summary>
        IEnumerator Start()
        {
            // On attend d'être pret ...
            yield return new WaitUntil(() => Singleton<LoadingScreen>.Instance.isInitialized && Singleton<AssetsLoadingHelper>.Instance.isInitialized);
            // Started by method name and awaited, so Start ends only after Initialize has run to
            // its last line.
            yield return StartCoroutine("Initialize");
        }

        /// <summary>
        /// Loads strictly one asset at a time: it starts a request, yields every frame until
        /// isDone, then casts and stores the asset. Order matters once: the three clips must be
        /// loaded before the first GenerateSprite call, because that method copies them into the
        /// templates' AudioSources. A missing asset gives null from the as-cast; for a texture, the
        /// following texture.width access throws, which ends the coroutine with isInitialized still
        /// false. Dictionary.Add throws on a repeated key, so this must run only once per instance.
        /// </summary>
        IEnumerator Initialize()
        {
            spritesBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sprites);
            soundsBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sounds);

            // The three textures below report no ProgressOnLoad step, so they add nothing to the
            // total from GetInitialLoadingEventsNumber.
            AssetBundleRequest malefice256TextureRQ = spritesBundle.LoadAssetAsync<Texture2D>("malefice256");
            yield return new WaitUntil(() => malefice256TextureRQ.isDone);
            malefice256Texture = malefice256TextureRQ.asset as Texture2D;

            AssetBundleRequest malefice512TextureRQ = spritesBundle.LoadAssetAsync<Texture2D>("malefice512");
            yield return new WaitUntil(() => malefice512TextureRQ.isDone);
            malefice512Texture = malefice512TextureRQ.asset as Texture2D;

            AssetBundleRequest malefice1024TextureRQ = spritesBundle.LoadAssetAsync<Texture2D>("malefice1024");
            yield return new WaitUntil(() => malefice1024TextureRQ.isDone);
            malefice1024Texture = malefice1024TextureRQ.asset as Texture2D;


            // GameObject references to the malefices ...
            malefice256 = new GameObject("malefice256");
            // New GameObjects start active in the current scene; these are hidden only after their
            // renderer and rotation are set up below.
            malefice512 = new GameObject("malefice512");
            malefice1024 = new GameObject("malefice1024");

            SpriteRenderer malefice256SpriteRenderer = malefice256.AddComponent<SpriteRenderer>();
            // The sprite covers the whole texture with its pivot at the centre (0.5, 0.5), so the
            // object rotates about the middle of the image.
            Sprite malefice256Sprite = Sprite.Create(malefice256Texture, new Rect(0, 0, malefice256Texture.width, malefice256Texture.height), new Vector2(.5f, .5f));
            if (malefice256SpriteRenderer != null && malefice256Sprite != null)
            {
                malefice256SpriteRenderer.sprite = malefice256Sprite;
                // With VisibleInsideMask the sprite shows only where a SpriteMask covers it. A
                // sortingOrder of 1 draws it over renderers in the same sorting layer that keep
                // the default 0, such as the mouche templates, which never set it.
                malefice256SpriteRenderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                malefice256SpriteRenderer.sortingOrder = 1; // un peu devant ...
            }
            SpriteRenderer malefice512SpriteRenderer = malefice512.AddComponent<SpriteRenderer>();
            Sprite malefice512Sprite = Sprite.Create(malefice512Texture, new Rect(0, 0, malefice512Texture.width, malefice512Texture.height), new Vector2(.5f, .5f));
            if (malefice512SpriteRenderer != null && malefice512Sprite != null)
            {
                malefice512SpriteRenderer.sprite = malefice512Sprite;
                malefice512SpriteRenderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                malefice512SpriteRenderer.sortingOrder = 1; // un peu devant ...
            }
            SpriteRenderer malefice1024SpriteRenderer = malefice1024.AddComponent<SpriteRenderer>();
            Sprite malefice1024Sprite = Sprite.Create(malefice1024Texture, new Rect(0, 0, malefice1024Texture.width, malefice1024Texture.height), new Vector2(.5f, .5f));
            if (malefice1024SpriteRenderer != null && malefice1024Sprite != null)
            {
                malefice1024SpriteRenderer.sprite = malefice1024Sprite;
                malefice1024SpriteRenderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                malefice1024SpriteRenderer.sortingOrder = 1; // un peu devant ...
            }

            // The same value goes to every axis of all three RotatingObject components, so
            // changing it here changes all three objects.
            int maleficeSpeed = 15;
            RotatingObject rotationScriptForMalefice256 = malefice256.AddComponent<RotatingObject>();
            rotationScriptForMalefice256.x = maleficeSpeed;
            rotationScriptForMalefice256.y = maleficeSpeed;
            rotationScriptForMalefice256.z = maleficeSpeed;
            RotatingObject rotationScriptForMalefice512 = malefice512.AddComponent<RotatingObject>();
            rotationScriptForMalefice512.x = maleficeSpeed;
            rotationScriptForMalefice512.y = maleficeSpeed;
            rotationScriptForMalefice512.z = maleficeSpeed;
            RotatingObject rotationScriptForMalefice1024 = malefice1024.AddComponent<RotatingObject>();
            rotationScriptForMalefice1024.x = maleficeSpeed;
            rotationScriptForMalefice1024.y = maleficeSpeed;
            rotationScriptForMalefice1024.z = maleficeSpeed;

            // ON LES DEACTIVE ...
            malefice256.SetActive(false);
            malefice512.SetActive(false);
            malefice1024.SetActive(false);


            #region Audioclips loading

            // Each clip load reports one loading step, three in all, which matches the 3 in
            // GetInitialLoadingEventsNumber.
            AssetBundleRequest moucheIdleAudioClipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MOUCHE_IDLE_AUDIO_FILE);
            yield return new WaitUntil(() => moucheIdleAudioClipRQ.isDone);
            moucheIdleAudioclip = moucheIdleAudioClipRQ.asset as AudioClip;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest moucheTouchedAudioClipRQ = soundsBundle.LoadAssetAsync<AudioClip>(MOUCHE_TOUCHED_AUDIO_FILE);
            yield return new WaitUntil(() => moucheTouchedAudioClipRQ.isDone);
            moucheTouchedAudioclip = moucheTouchedAudioClipRQ.asset as AudioClip;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest bossAudioClipRQ = soundsBundle.LoadAssetAsync<AudioClip>(BOSS_AUDIO_FILE);
            yield return new WaitUntil(() => bossAudioClipRQ.isDone);
            bossAudioclip = bossAudioClipRQ.asset as AudioClip;
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            #endregion


            #region Mouches loading

            // The asset name is the enum member name lower-cased with the invariant culture, so
            // member Mouche_001 looks up "mouche_001"; renaming a member changes which asset it
            // needs.
            AssetBundleRequest mouche_001RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_001.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_001RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_001, mouche_001RQ.asset as Texture2D);
            // The template is built from the texture just stored under the same key, so both
            // dictionaries always hold matching entries.
            dicoSpritesObjects.Add(MouchesEnum.Mouche_001, GenerateSprite(MouchesEnum.Mouche_001, dicoSpritesTextures[MouchesEnum.Mouche_001]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_002RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_002.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_002RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_002, mouche_002RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_002, GenerateSprite(MouchesEnum.Mouche_002, dicoSpritesTextures[MouchesEnum.Mouche_002]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();
           
            AssetBundleRequest mouche_003RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_003.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_003RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_003, mouche_003RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_003, GenerateSprite(MouchesEnum.Mouche_003, dicoSpritesTextures[MouchesEnum.Mouche_003]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_004RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_004.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_004RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_004, mouche_004RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_004, GenerateSprite(MouchesEnum.Mouche_004, dicoSpritesTextures[MouchesEnum.Mouche_004]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_005RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_005.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_005RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_005, mouche_005RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_005, GenerateSprite(MouchesEnum.Mouche_005, dicoSpritesTextures[MouchesEnum.Mouche_005]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_006RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_006.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_006RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_006, mouche_006RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_006, GenerateSprite(MouchesEnum.Mouche_006, dicoSpritesTextures[MouchesEnum.Mouche_006]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_007RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_007.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_007RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_007, mouche_007RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_007, GenerateSprite(MouchesEnum.Mouche_007, dicoSpritesTextures[MouchesEnum.Mouche_007]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_008RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_008.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_008RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_008, mouche_008RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_008, GenerateSprite(MouchesEnum.Mouche_008, dicoSpritesTextures[MouchesEnum.Mouche_008]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();


            // GenerateSprite treats these members as bosses because their names contain "_Boss_",
            // so these eight templates get the boss speed, resistance, volume and clip.
            AssetBundleRequest mouche_Boss_001RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_Boss_001.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_Boss_001RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_Boss_001, mouche_Boss_001RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_Boss_001, GenerateSprite(MouchesEnum.Mouche_Boss_001, dicoSpritesTextures[MouchesEnum.Mouche_Boss_001]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_Boss_002RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_Boss_002.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_Boss_002RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_Boss_002, mouche_Boss_002RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_Boss_002, GenerateSprite(MouchesEnum.Mouche_Boss_002, dicoSpritesTextures[MouchesEnum.Mouche_Boss_002]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_Boss_003RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_Boss_003.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_Boss_003RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_Boss_003, mouche_Boss_003RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_Boss_003, GenerateSprite(MouchesEnum.Mouche_Boss_003, dicoSpritesTextures[MouchesEnum.Mouche_Boss_003]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_Boss_004RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_Boss_004.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_Boss_004RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_Boss_004, mouche_Boss_004RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_Boss_004, GenerateSprite(MouchesEnum.Mouche_Boss_004, dicoSpritesTextures[MouchesEnum.Mouche_Boss_004]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_Boss_005RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_Boss_005.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_Boss_005RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_Boss_005, mouche_Boss_005RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_Boss_005, GenerateSprite(MouchesEnum.Mouche_Boss_005, dicoSpritesTextures[MouchesEnum.Mouche_Boss_005]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_Boss_006RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_Boss_006.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_Boss_006RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_Boss_006, mouche_Boss_006RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_Boss_006, GenerateSprite(MouchesEnum.Mouche_Boss_006, dicoSpritesTextures[MouchesEnum.Mouche_Boss_006]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_Boss_007RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_Boss_007.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_Boss_007RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_Boss_007, mouche_Boss_007RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_Boss_007, GenerateSprite(MouchesEnum.Mouche_Boss_007, dicoSpritesTextures[MouchesEnum.Mouche_Boss_007]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest mouche_Boss_008RQ = spritesBundle.LoadAssetAsync<Texture2D>(MouchesEnum.Mouche_Boss_008.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => mouche_Boss_008RQ.isDone);
            dicoSpritesTextures.Add(MouchesEnum.Mouche_Boss_008, mouche_Boss_008RQ.asset as Texture2D);
            dicoSpritesObjects.Add(MouchesEnum.Mouche_Boss_008, GenerateSprite(MouchesEnum.Mouche_Boss_008, dicoSpritesTextures[MouchesEnum.Mouche_Boss_008]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            #endregion


            #region Bonus loading

            // Bonus assets follow the same lower-cased enum-name rule, and their templates come
            // from GenerateBonus; each reports one loading step.
            AssetBundleRequest bonus_001RQ = spritesBundle.LoadAssetAsync<Texture2D>(BonusEnum.Bonus_001.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => bonus_001RQ.isDone);
            dicoBonusTextures.Add(BonusEnum.Bonus_001, bonus_001RQ.asset as Texture2D);
            dicoBonusObjects.Add(BonusEnum.Bonus_001, GenerateBonus(BonusEnum.Bonus_001, dicoBonusTextures[BonusEnum.Bonus_001]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest bonus_002RQ = spritesBundle.LoadAssetAsync<Texture2D>(BonusEnum.Bonus_002.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => bonus_002RQ.isDone);
            dicoBonusTextures.Add(BonusEnum.Bonus_002, bonus_002RQ.asset as Texture2D);
            dicoBonusObjects.Add(BonusEnum.Bonus_002, GenerateBonus(BonusEnum.Bonus_002, dicoBonusTextures[BonusEnum.Bonus_002]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest bonus_003RQ = spritesBundle.LoadAssetAsync<Texture2D>(BonusEnum.Bonus_003.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => bonus_003RQ.isDone);
            dicoBonusTextures.Add(BonusEnum.Bonus_003, bonus_003RQ.asset as Texture2D);
            dicoBonusObjects.Add(BonusEnum.Bonus_003, GenerateBonus(BonusEnum.Bonus_003, dicoBonusTextures[BonusEnum.Bonus_003]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest bonus_004RQ = spritesBundle.LoadAssetAsync<Texture2D>(BonusEnum.Bonus_004.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => bonus_004RQ.isDone);
            dicoBonusTextures.Add(BonusEnum.Bonus_004, bonus_004RQ.asset as Texture2D);
            dicoBonusObjects.Add(BonusEnum.Bonus_004, GenerateBonus(BonusEnum.Bonus_004, dicoBonusTextures[BonusEnum.Bonus_004]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();


            #endregion

            
            #region loaders loading ...

            // Six weapon templates, one loading step each; these six keys are the only ones
            // GetLoad can serve.
            AssetBundleRequest arme_002RQ = spritesBundle.LoadAssetAsync<Texture2D>(ArmeEnum.Arme_002.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => arme_002RQ.isDone);
            dicoLoadsTextures.Add(ArmeEnum.Arme_002, arme_002RQ.asset as Texture2D);
            dicoLoadsObjects.Add(ArmeEnum.Arme_002, GenerateLoad(ArmeEnum.Arme_002, dicoLoadsTextures[ArmeEnum.Arme_002]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest arme_003RQ = spritesBundle.LoadAssetAsync<Texture2D>(ArmeEnum.Arme_003.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => arme_003RQ.isDone);
            dicoLoadsTextures.Add(ArmeEnum.Arme_003, arme_003RQ.asset as Texture2D);
            dicoLoadsObjects.Add(ArmeEnum.Arme_003, GenerateLoad(ArmeEnum.Arme_003, dicoLoadsTextures[ArmeEnum.Arme_003]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest arme_004RQ = spritesBundle.LoadAssetAsync<Texture2D>(ArmeEnum.Arme_004.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => arme_004RQ.isDone);
            dicoLoadsTextures.Add(ArmeEnum.Arme_004, arme_004RQ.asset as Texture2D);
            dicoLoadsObjects.Add(ArmeEnum.Arme_004, GenerateLoad(ArmeEnum.Arme_004, dicoLoadsTextures[ArmeEnum.Arme_004]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest arme_005RQ = spritesBundle.LoadAssetAsync<Texture2D>(ArmeEnum.Arme_005.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => arme_005RQ.isDone);
            dicoLoadsTextures.Add(ArmeEnum.Arme_005, arme_005RQ.asset as Texture2D);
            dicoLoadsObjects.Add(ArmeEnum.Arme_005, GenerateLoad(ArmeEnum.Arme_005, dicoLoadsTextures[ArmeEnum.Arme_005]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest arme_006RQ = spritesBundle.LoadAssetAsync<Texture2D>(ArmeEnum.Arme_006.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => arme_006RQ.isDone);
            dicoLoadsTextures.Add(ArmeEnum.Arme_006, arme_006RQ.asset as Texture2D);
            dicoLoadsObjects.Add(ArmeEnum.Arme_006, GenerateLoad(ArmeEnum.Arme_006, dicoLoadsTextures[ArmeEnum.Arme_006]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            AssetBundleRequest arme_BombPackanteRQ = spritesBundle.LoadAssetAsync<Texture2D>(ArmeEnum.Arme_BombPackante.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => arme_BombPackanteRQ.isDone);
            dicoLoadsTextures.Add(ArmeEnum.Arme_BombPackante, arme_BombPackanteRQ.asset as Texture2D);
            dicoLoadsObjects.Add(ArmeEnum.Arme_BombPackante, GenerateLoad(ArmeEnum.Arme_BombPackante, dicoLoadsTextures[ArmeEnum.Arme_BombPackante]));
            Singleton<LoadingScreen>.Instance.ProgressOnLoad();

            #endregion


            // Raised only after every Add has succeeded, so code that reads the dictionaries
            // should check it first.
            isInitialized = true;
        }

        /// <summary>
        /// Builds one inactive mouche template: a centred sprite, a kinematic Rigidbody2D without
        /// gravity, a solid capsule collider, a Mouche component whose stats come from the enum's
        /// integer value, and two AudioSources. The template is kept across scene loads and is only
        /// cloned by GetMouches. texture must not be null, because its width and height are read
        /// before any check.
        /// </summary>
        GameObject GenerateSprite(MouchesEnum moucheType, Texture2D texture, bool active = false)
        {
            GameObject result = new GameObject(moucheType.ToString());
            if (result != null)
            {
                // SpriteRenderer ...
                SpriteRenderer spriteRenderer = result.AddComponent<SpriteRenderer>();
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
                if (spriteRenderer != null && sprite != null)
                {
                    spriteRenderer.sprite = sprite;
                    spriteRenderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                }

                // Rigidbody2D ...
                Rigidbody2D rigidbody2d = result.AddComponent<Rigidbody2D>();
                if (rigidbody2d != null)
                {
                    // A kinematic body is not moved by forces or collisions, only by script; a
                    // gravityScale of 0 removes gravity's pull as well.
                    rigidbody2d.isKinematic = true;
                    rigidbody2d.gravityScale = 0;
                }

                // Collider2D ...
                Collider2D col2d = result.AddComponent<CapsuleCollider2D>();
                if (col2d != null)
                {
                    // A non-trigger collider makes solid contacts with other colliders instead of
                    // trigger-only overlap events.
                    col2d.isTrigger = false;
                }

                // Mouche script component ...
                bool isBoss = moucheType.ToString().Contains("_Boss_");
                // Boss status comes from the member name, not its value: any MouchesEnum member
                // whose name contains "_Boss_" is a boss.
                Mouche mouche = result.AddComponent<Mouche>();
                if (mouche != null)
                {
                    mouche.TypeMouche = moucheType;
                    // With v as the enum's integer value, a non-boss gets speed 8 - v and
                    // resistance v + 4, so v = 3 gives 5 and 7. A boss gets speed 5v and
                    // resistance 200v clamped to 1000..2200, so v = 9 gives 45 and 1800, v = 3
                    // would give 600 raised to 1000, and v = 12 gives 2400 cut to 2200. Reordering
                    // the enum therefore changes every mouche's stats.
                    mouche.Vitesse = isBoss ? ((int)moucheType) * 5 : 8 - (int)moucheType;
                    mouche.ResistanceInitiale = isBoss ? Mathf.Clamp((int)moucheType * 200, 1000, 2200) : ((int)moucheType + 4);
                    mouche.ResistanceActuelle = mouche.ResistanceInitiale;
                    // True for Mouche_004, Mouche_007 and every boss; GetMouches adds fumeeToxique
                    // only to the non-boss ones among these.
                    mouche.toxic = (mouche.TypeMouche == MouchesEnum.Mouche_004) || (mouche.TypeMouche == MouchesEnum.Mouche_007) || isBoss;
                    mouche.isBoss = isBoss;
                }

                #region Audio sources and AudioClips

                AudioSource idleAudioSource = result.AddComponent<AudioSource>();
                if (idleAudioSource != null)
                {
                    // AudioSource priority runs from 0, the most important, to 256; at 200 the
                    // looping idle sound is dropped before the touched sound at 50 when voices run
                    // short.
                    idleAudioSource.priority = 200;
                    idleAudioSource.playOnAwake = true;
                    idleAudioSource.volume = isBoss ? 1f : 0.5f;
                    // Pitch starts at 1, so it becomes 1 + v/10; for example, v = 5 plays the clip
                    // 1.5 times faster and higher.
                    idleAudioSource.pitch *= (1f + ((float)(moucheType) / 10f));

                    // au final, une guepe ne produit pas le même son :
                    AudioClip audioClip = isBoss ? bossAudioclip : moucheIdleAudioclip;
                    // l'audioclip
                    if (audioClip != null)
                    {
                        idleAudioSource.clip = audioClip; // désactivé par défaut ...
                        idleAudioSource.loop = true;
                        // The template is still active here because SetActive(active) comes only
                        // at the end; with playOnAwake set, each clone starts the loop when it
                        // becomes active.
                        idleAudioSource.Play(); // elle bourdonne meme si désactivée ...
                    }
                }

                AudioSource touchedAudioSource = result.AddComponent<AudioSource>();
                if (touchedAudioSource != null)
                {
                    touchedAudioSource.priority = 50;
                    touchedAudioSource.playOnAwake = false;
                    // Not played here and not on awake, so this clip sounds only when some code
                    // calls Play on this second AudioSource.
                    touchedAudioSource.volume = .5f;
                    touchedAudioSource.pitch *= (1f + ((float)(moucheType) / 10f));
                    // l'audioclip
                    AudioClip audioClip = moucheTouchedAudioclip;
                    if (audioClip != null)
                    {
                        touchedAudioSource.clip = audioClip; // désactivé par défaut ...
                        touchedAudioSource.loop = false;
                    }
                }

                #endregion


                // Instantiate copies this 0.7 scale and layer 9 into every clone.
                result.transform.localScale = new Vector3(.7f, .7f, .7f);
                result.layer = 9;
                // Every call here leaves active false, so templates neither render nor simulate;
                // DontDestroyOnLoad keeps them across scene changes so later stages can still
                // clone them.
                result.SetActive(active);
                DontDestroyOnLoad(result);
            }

            return result;
        }

        /// <summary>
        /// Returns nbSprites new clones of the template for moucheType. Each clone gets a unique
        /// name, screen bounds from the three panels, its own child copies of the effect objects
        /// and the single-file flag. A type with no template throws KeyNotFoundException, so this
        /// must run after Initialize; a count of 0 gives an empty list, and a negative count throws
        /// from the List constructor.
        /// </summary>
        internal List<Mouche> GetMouches(MouchesEnum moucheType, int nbSprites, bool isDegagezLesMouchesStage = false, bool isFileIndienne = false)
        {
            List<Mouche> result = new List<Mouche>(nbSprites); // pour commencer, on a juste besoin de ce nombre ...

            for (short i = 0; i < nbSprites; i++)
            {
                // la gameobject ...
                GameObject mouche = Instantiate(dicoSpritesObjects[moucheType]);
                // The name is the type, the 1-based index padded to three digits and a new GUID;
                // the second copy of Mouche_003 is named Mouche_003_002_ followed by the GUID.
                mouche.name = string.Format("{0}_{1:000}_{2}", moucheType.ToString(), i + 1, Guid.NewGuid().ToString());
                // le script ...
                Mouche mou = mouche.GetComponent<Mouche>();
                // If a clone has no Mouche component, mou is null, all setup is skipped and null
                // is still added to the list.
                if (mou != null)
                {
                    mou.SetScreenBounds(uiBarPanel, bonusBarPanel, nuageGlidy, isDegagezLesMouchesStage);
                    // instanciation des effets liés à la mouche ...
                    mou.fumeeMoucheAbattue = Instantiate(fumeeMoucheAbattue, mouche.transform, false);
                    mou.bulletDeMouche = Instantiate(bulletDeMouche, mouche.transform, false);
                    mou.impactDeBalle = Instantiate(impactDeBalle, mouche.transform, false);
                    mou.impactDeFlammes = Instantiate(impactDeFlammes, mouche.transform, false);
                    mou.impactDeLaser = Instantiate(impactDeLaser, mouche.transform, false);
                    mou.impactDeSlash = Instantiate(impactDeSlash, mouche.transform, false);
                    // A boss gets mortDeBoss but never fumeeToxique, because the toxic smoke is
                    // limited to toxic non-bosses.
                    if (mou.isBoss)
                    {
                        mou.mortDeBoss = Instantiate(mortDeBoss, mouche.transform, false);
                    }
                    if (mou.toxic && !mou.isBoss)
                    {
                        mou.fumeeToxique = Instantiate(fumeeToxique, mouche.transform, false);
                    }
                    mou.isFileMouche = isFileIndienne;
                }
                // l'ajout dans la liste ...
                result.Add(mou);
            }

            return result;
        }

        /// <summary>
        /// Builds an inactive bonus template: a centred sprite enlarged 1.3 times, a dynamic
        /// Rigidbody2D without gravity, a trigger circle collider and a Bonus component. It is kept
        /// across scene loads and cloned by GetBonus.
        /// </summary>
        GameObject GenerateBonus(BonusEnum bonusType, Texture2D texture, bool active = false)
        {
            GameObject result = new GameObject(bonusType.ToString());
            if (result != null)
            {
                // SpriteRenderer ...
                SpriteRenderer spriteRenderer = result.AddComponent<SpriteRenderer>();
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
                if (spriteRenderer != null && sprite != null)
                {
                    spriteRenderer.sprite = sprite;
                    spriteRenderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                }
                // A new object's localScale is (1, 1, 1), so after this line it is 1.3 on each
                // axis.
                result.transform.localScale *= 1.3f;

                // Rigidbody2D ...
                Rigidbody2D rigidbody2d = result.AddComponent<Rigidbody2D>();
                if (rigidbody2d != null)
                {
                    // The dynamic body can be moved by physics but does not fall, and the trigger
                    // collider below reports overlaps without pushing other bodies.
                    rigidbody2d.isKinematic = false;
                    rigidbody2d.gravityScale = 0;
                }                

                // Collider2D ...
                Collider2D col2d = result.AddComponent<CircleCollider2D>();
                if (col2d != null)
                {
                    col2d.isTrigger = true;
                }

                // Bonus script component ...
                Bonus bonus = result.AddComponent<Bonus>();
                if (bonus != null)
                {
                    bonus.TypeBonus = bonusType;
                    // Speed is 5v + 1 from the bonus enum's integer value, so v = 0 gives 1 and v
                    // = 2 gives 11.
                    bonus.Vitesse = ((int)bonusType * 5) + 1;
                }

                result.SetActive(active);
                DontDestroyOnLoad(result);
            }

            return result;
        }

        /// <summary>
        /// Built the same way as GenerateBonus, with ArmeLoad in place of Bonus: a 1.3-scale
        /// sprite, a dynamic body without gravity and a trigger circle collider; the template is
        /// inactive and kept across scene loads.
        /// </summary>
        GameObject GenerateLoad(ArmeEnum armeType, Texture2D texture, bool active = false)
        {
            GameObject result = new GameObject(armeType.ToString());
            if (result != null)
            {
                // SpriteRenderer ...
                SpriteRenderer spriteRenderer = result.AddComponent<SpriteRenderer>();
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
                if (spriteRenderer != null && sprite != null)
                {
                    spriteRenderer.sprite = sprite;
                    spriteRenderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                }
                result.transform.localScale *= 1.3f;

                // Rigidbody2D ...
                Rigidbody2D rigidbody2d = result.AddComponent<Rigidbody2D>();
                if (rigidbody2d != null)
                {
                    rigidbody2d.isKinematic = false;
                    rigidbody2d.gravityScale = 0;
                }

                // Collider2D ...
                Collider2D col2d = result.AddComponent<CircleCollider2D>();
                if (col2d != null)
                {
                    col2d.isTrigger = true;
                }

                // ArmeLoad script component ...
                ArmeLoad load = result.AddComponent<ArmeLoad>();
                if (load != null)
                {
                    load.Type = armeType;
                    // Same 5v + 1 rule applied to ArmeEnum's integer value; for example, v = 4
                    // gives 21.
                    load.Vitesse = ((int)armeType * 5) + 1;
                }

                result.SetActive(active);
                DontDestroyOnLoad(result);
            }

            return result;
        }

        /// <summary>
        /// Fonction servant à la matérialisation des bonus dans les stages
        /// </summary>
        /// <param name="bonusType"></param>
        /// <returns></returns>
        internal Bonus GetBonus(BonusEnum bonusType)
        {
            // The clone keeps the template's inactive state, so the caller must activate it; a
            // bonus type with no template throws KeyNotFoundException.
            GameObject bonus = Instantiate(dicoBonusObjects[bonusType]);
            // Only the type and a fresh GUID are used, with no index, because each call makes one
            // clone.
            bonus.name = string.Format("{0}_{1}", bonusType.ToString(), Guid.NewGuid().ToString());
            // le script ...
            Bonus bon = bonus.GetComponent<Bonus>();
            // Unlike mouches, bonuses get null for all three panels and false for the stage flag.
            if (bon != null)
            {
                // surface de déplacement des bonus dans les stages ...
                bon.SetScreenBounds(null, null, null, false);
            }

            // Null if the clone has no Bonus component.
            return bon;
        }

        /// <summary>
        /// Fonction servant à la matérialisation des loader dans les stages
        /// </summary>
        /// <param name="armeType"></param>
        /// <returns></returns>
        internal ArmeLoad GetLoad(ArmeEnum armeType)
        {
            // Same pattern as GetBonus for weapon pickups; only the six types loaded in Initialize
            // succeed, and the returned clone is inactive.
            GameObject load = Instantiate(dicoLoadsObjects[armeType]);
            load.name = string.Format("{0}_{1}", armeType.ToString(), Guid.NewGuid().ToString());
            // le script ...
            ArmeLoad armeLoad = load.GetComponent<ArmeLoad>();
            // Like bonuses, weapon pickups get null panels and a false stage flag.
            if (armeLoad != null)
            {
                // surface de déplacement des loader dans les stages
                armeLoad.SetScreenBounds(null, null, null, false);
            }

            // Null if the clone has no ArmeLoad component.
            return armeLoad;
        }
    }
}
