/*
 * Runs the level-select panel. It waits for four other singletons (asset loading, stars, loading
 * screen, saved game) to report isInitialized, then loads each level's thumbnail and the lock
 * icons from asset bundles, wires every button, and builds the star costs and the unlocked-level
 * and beaten-boss tables from the last saved game. A level can be bought when it is still locked,
 * the player holds at least its star cost and the boss of the level just before it is beaten.
 * Buying goes through Unlock, which subtracts the stars, updates that level's widgets and saves.
 * Both tables are saved and restored as strings of '0' and '1' indexed by enum value, and Update
 * keeps the scrollbar aligned with the focused level button and routes the cancel input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
	/// <summary>
	/// Level-select state and UI for eight levels, reached through Singleton&lt;PowerManager&gt;;
	/// Unity adds a CharacterController to the same GameObject if one is missing.
	/// </summary>
	[RequireComponent(typeof(CharacterController))]
	public class PowerManager : Singleton<PowerManager> 
	{
		
	#region Variables 
		
		#region Singleton
		
		/// <summary>
		/// Protected so that other classes cannot create this type with new.
		/// </summary>
		protected PowerManager () {}
		 
		#endregion

		#region Inputs
		/// <summary>
		/// Index of the Rewired player whose UICancel button Update polls; it is read once in
		/// Awake.
		/// </summary>
		public int playerId;
		/// <summary>
		/// Set in Awake and used by Update's cancel check, so Awake must have run before the panel
		/// is active.
		/// </summary>
		private Rewired.Player player;
		#endregion

		/// <summary>
		/// Unlock flag per level, keyed by enum value; Initialize adds one false entry per
		/// LevelEnum value before any restore, so the fixed-key indexers further down find every
		/// level.
		/// </summary>
		private Dictionary<LevelEnum, bool> unlockedLevels;
		/// <summary>
		/// Becomes true at the end of Initialize, once costs, tables and saved state are in place;
		/// other code can poll it the same way Start polls the other singletons.
		/// </summary>
		internal bool isInitialized = false;

		#region ButtonsSelectLevelPanel
		/// <summary>
		/// Root of the level-select panel; Update does nothing while it is inactive.
		/// </summary>
		public GameObject uiSelectLevelPanel;
		public Button uiBtnCloseSelectLevelPanel;

		/// <summary>
		/// Main button for each level: it starts the level when unlocked, otherwise it opens that
		/// level's unlock confirmation. Start wires each one to its own handler.
		/// </summary>
		public Button uiBtnSelectLevel01;
		public Button uiBtnSelectLevel02;
		public Button uiBtnSelectLevel03;
		public Button uiBtnSelectLevel04;
		public Button uiBtnSelectLevel05;
		public Button uiBtnSelectLevel06;
		public Button uiBtnSelectLevel07;
		public Button uiBtnSelectLevel08;

        /// <summary>
        /// Thumbnail on each level button; Unlock and SetLevelsButtonsImageAccordingToDictionary
        /// swap in the loaded level sprite once the level is unlocked, and locked levels keep the
        /// sprite set in the scene.
        /// </summary>
        public Image uiImgSelectLevel01;
        public Image uiImgSelectLevel02;
        public Image uiImgSelectLevel03;
        public Image uiImgSelectLevel04;
        public Image uiImgSelectLevel05;
        public Image uiImgSelectLevel06;
        public Image uiImgSelectLevel07;
        public Image uiImgSelectLevel08;
		
		/// <summary>
		/// Confirm button inside each level's OK/Cancel panel; it is shown only when
		/// IsLevelUnlockable passed and its handler calls Unlock.
		/// </summary>
		public Button uiBtnSelectLevel01Unlock;
		public Button uiBtnSelectLevel02Unlock;
		public Button uiBtnSelectLevel03Unlock;
		public Button uiBtnSelectLevel04Unlock;
		public Button uiBtnSelectLevel05Unlock;
		public Button uiBtnSelectLevel06Unlock;
		public Button uiBtnSelectLevel07Unlock;
        public Button uiBtnSelectLevel08Unlock;
		
		/// <summary>
		/// Cost labels, filled once by SetUnlockButtonsTxtAccordingToStarsManager from the cost
		/// table.
		/// </summary>
		public Text uiTxtBtnSelectLevel01Cost;
		public Text uiTxtBtnSelectLevel02Cost;
		public Text uiTxtBtnSelectLevel03Cost;
		public Text uiTxtBtnSelectLevel04Cost;
		public Text uiTxtBtnSelectLevel05Cost;
		public Text uiTxtBtnSelectLevel06Cost;
		public Text uiTxtBtnSelectLevel07Cost;
		public Text uiTxtBtnSelectLevel08Cost;
		
		/// <summary>
		/// Cancel button of each OK/Cancel panel; its handler hides the panel and moves focus back
		/// to the level's main button.
		/// </summary>
		public Button uiBtnSelectLevel01Cancel;
		public Button uiBtnSelectLevel02Cancel;
		public Button uiBtnSelectLevel03Cancel;
		public Button uiBtnSelectLevel04Cancel;
		public Button uiBtnSelectLevel05Cancel;
		public Button uiBtnSelectLevel06Cancel;
		public Button uiBtnSelectLevel07Cancel;
		public Button uiBtnSelectLevel08Cancel;

		/// <summary>
		/// Label of each cancel button; DisplayUnlockButtonsAnyLevel writes either the localized
		/// cancel text or the reasons the level cannot be bought yet.
		/// </summary>
		public Text uiTxtBtnSelectLevel01Cancel;
		public Text uiTxtBtnSelectLevel02Cancel;
		public Text uiTxtBtnSelectLevel03Cancel;
		public Text uiTxtBtnSelectLevel04Cancel;
		public Text uiTxtBtnSelectLevel05Cancel;
		public Text uiTxtBtnSelectLevel06Cancel;
		public Text uiTxtBtnSelectLevel07Cancel;
		public Text uiTxtBtnSelectLevel08Cancel;


		private AssetBundle uiAssetBundle;
		private AssetBundle spritesAssetBundle;
		/// <summary>
		/// Thumbnails loaded in Start from the ui bundle, one request after another.
		/// </summary>
		private Sprite level01sprite;
		private Sprite level02sprite;
		private Sprite level03sprite;
		private Sprite level04sprite;
		private Sprite level05sprite;
		private Sprite level06sprite;
		private Sprite level07sprite;
		private Sprite level08sprite;

		/// <summary>
		/// Cost badge per level, visible only while the level is locked; clicking it opens the same
		/// unlock panel as the level button.
		/// </summary>
		public Button uiBtnLevel01Cost;
		public Button uiBtnLevel02Cost;
		public Button uiBtnLevel03Cost;
		public Button uiBtnLevel04Cost;
		public Button uiBtnLevel05Cost;
		public Button uiBtnLevel06Cost;
		public Button uiBtnLevel07Cost;
        public Button uiBtnLevel08Cost;
		
		/// <summary>
		/// Lock icon per level, showing unlockedSprite or lockedSprite according to unlockedLevels.
		/// </summary>
		public Image uiImgLevel01LockedUnlocked;
		public Image uiImgLevel02LockedUnlocked;
		public Image uiImgLevel03LockedUnlocked;
		public Image uiImgLevel04LockedUnlocked;
		public Image uiImgLevel05LockedUnlocked;
		public Image uiImgLevel06LockedUnlocked;
		public Image uiImgLevel07LockedUnlocked;
        public Image uiImgLevel08LockedUnlocked;
		
		/// <summary>
		/// Confirmation panel per level; HideAllSubButtons closes all eight before
		/// DisplayUnlockButtonsAnyLevel opens one, so that method leaves exactly one open.
		/// </summary>
		public GameObject uiSelectLevel01OKCancelButtonsPanel;
		public GameObject uiSelectLevel02OKCancelButtonsPanel;
		public GameObject uiSelectLevel03OKCancelButtonsPanel;
		public GameObject uiSelectLevel04OKCancelButtonsPanel;
		public GameObject uiSelectLevel05OKCancelButtonsPanel;
		public GameObject uiSelectLevel06OKCancelButtonsPanel;
		public GameObject uiSelectLevel07OKCancelButtonsPanel;
        public GameObject uiSelectLevel08OKCancelButtonsPanel;
		
		/// <summary>
		/// Loaded in Start before Initialize runs, because restoring saved state paints the lock
		/// icons with these sprites.
		/// </summary>
		private Sprite lockedSprite;
		private Sprite unlockedSprite;
		private Sprite starSprite;

		/// <summary>
		/// Star cost per level, built in Initialize; it is null before that, so cost lookups
		/// through GetHowManyStarsToUnlockLevel need Initialize to have run, while
		/// IsLevelUnlockable checks for null itself.
		/// </summary>
		private Dictionary<LevelEnum, int> nbStarsToUnlockLevel;
		
		private Dictionary<LevelEnum, Image> allLockedUnlockedImages;
		private Dictionary<LevelEnum, GameObject> allBuyLevelPanels;
		private Dictionary<LevelEnum, Button> allBuyLevelButtons;
		#endregion
		
		#region ShoppingCart
		/// <summary>
		/// Separate shopping-cart confirmation; its OK button reads the level to buy from a DataTag
		/// rather than using a per-level handler.
		/// </summary>
		public GameObject uiShoppingCartPanel;
		public Image uiImgObjectToBuy;
        public Text uiTxtShoppingCart;
		public GameObject BuyLevelButtonsLayout;
		public Button uiBtnOKBuyLevel;
		public Button uiBtnCancelBuyLevel;
		#endregion
		

		/// <summary>
		/// Normalized scrollbar position for each level, indexed by enum value, so it needs one
		/// entry per level; 0 and 1 are the two ends of the scrollbar.
		/// </summary>
		float[] scrollvalues = {0.0f, 0.05f, 0.25f, 0.4f, 0.6f, 0.75f, 0.95f, 1.0f};
		/// <summary>
		/// Beaten-boss flag per level, with the same keys and string format as unlockedLevels; a
		/// level can be bought only when the entry for the level one below it is true.
		/// </summary>
		private Dictionary<LevelEnum, bool> dictBeatenBosses;
		public Scrollbar scrbar;
		/// <summary>
		/// Enum value of the level the scrollbar was last moved to; Update compares it with the
		/// focused button so that it scrolls once per focus change, not every frame.
		/// </summary>
		int selectedIndex;
		/// <summary>
		/// Last button known to have focus; every code path that selects a button sets it, and
		/// Update updates it when focus moves by navigation.
		/// </summary>
		Button selectedButton;
		/// <summary>
		/// Focus targets after cancel closes the panel: this one while the menu is open, the
		/// end-of-stage button otherwise.
		/// </summary>
		public Button uiBtnCurrentWorldTour;
		public Button uiBtnEndStageSelectLevel;

	#endregion
	
	#region Main functions

	/// <summary>
	/// Runs before Start, so the Rewired player is ready even while Start is still waiting on other
	/// singletons.
	/// </summary>
	void Awake()
	{
		this.player = Rewired.ReInput.players.GetPlayer(this.playerId);
	}

	/// <summary>
	/// Number of loading-screen steps this class reports. Start reports one per level sprite and
	/// Initialize reports two, so with eight LevelEnum values the total is 8 + 2 = 10, which
	/// matches the eight sprite loads plus Initialize.
	/// </summary>
	internal int GetInitialLoadingEventsNumber()
	{
		return Enum.GetValues(typeof(LevelEnum)).Length + 2;
	}

	/// <summary>
	/// Coroutine start: it creates the tables, waits for the other singletons, loads the sprites,
	/// wires listeners and finally calls Initialize. Buttons get their listeners only after every
	/// load finishes, so clicks before that trigger none of these handlers.
	/// </summary>
	IEnumerator Start ()
	{
		// The capacity is the enum count; entries are added in Initialize, not here.
		unlockedLevels = new Dictionary<LevelEnum, bool>(Enum.GetValues(typeof(LevelEnum)).Length);

		allLockedUnlockedImages = new Dictionary<LevelEnum, Image> ();
		allBuyLevelPanels = new Dictionary<LevelEnum, GameObject> ();
		allBuyLevelButtons = new Dictionary<LevelEnum, Button> ();
		dictBeatenBosses = new Dictionary<LevelEnum, bool>();

		// On attend que le singleton AssetsLoadingHelper existe
		yield return new WaitUntil(() => Singleton<AssetsLoadingHelper>.Instance.isInitialized && Singleton<StarsManager>.Instance.isInitialized 
			&& Singleton<LoadingScreen>.Instance.isInitialized && Singleton<SavedGameManager>.Instance.isInitialized);

		// On lance le chargement d'images
		uiAssetBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.ui);
		// Each thumbnail is requested and awaited in turn, and the loading screen advances one
		// step per sprite.
		AssetBundleRequest level01spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level01");

        // On attend leurs chargement et on les récupère
        yield return new WaitUntil(() => level01spriteRQ.isDone);
		// The as cast leaves the field null when the request returned no asset or something other
		// than a Sprite.
		level01sprite = level01spriteRQ.asset as Sprite;
		Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
		
		AssetBundleRequest level02spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level02");
		yield return new WaitUntil(() => level02spriteRQ.isDone);
		level02sprite = level02spriteRQ.asset as Sprite;
		Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
		
		AssetBundleRequest level03spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level03");
		yield return new WaitUntil(() => level03spriteRQ.isDone);
		level03sprite = level03spriteRQ.asset as Sprite;
		Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
		
		AssetBundleRequest level04spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level04");
		yield return new WaitUntil(() => level04spriteRQ.isDone);
		level04sprite = level04spriteRQ.asset as Sprite;
		Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
		
		AssetBundleRequest level05spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level05");
		yield return new WaitUntil(() => level05spriteRQ.isDone);
		level05sprite = level05spriteRQ.asset as Sprite;
		Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
		
		AssetBundleRequest level06spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level06");
		yield return new WaitUntil(() => level06spriteRQ.isDone);
		level06sprite = level06spriteRQ.asset as Sprite;
		Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
		
		AssetBundleRequest level07spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level07");
		yield return new WaitUntil(() => level07spriteRQ.isDone);
		level07sprite = level07spriteRQ.asset as Sprite;
        Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

        AssetBundleRequest level08spriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("level08");
        yield return new WaitUntil(() => level08spriteRQ.isDone);
        level08sprite = level08spriteRQ.asset as Sprite;
        Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);

        // The star sprite comes from a second bundle; both lock icons come from the ui bundle.
        spritesAssetBundle = Singleton<AssetsLoadingHelper>.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sprites);

		AssetBundleRequest lockedSpriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("lock-locked");
		AssetBundleRequest unlockedSpriteRQ = uiAssetBundle.LoadAssetAsync<Sprite>("lock-unlocked");
		AssetBundleRequest starSpriteRQ = spritesAssetBundle.LoadAssetAsync<Sprite>("etoile");
		
		// on attend les chargements
		yield return new WaitUntil(() => lockedSpriteRQ.isDone && unlockedSpriteRQ.isDone && starSpriteRQ.isDone);
		// The three requests run together and are awaited as one; the lock sprites must be set
		// before Initialize restores the lock icons.
		lockedSprite = lockedSpriteRQ.asset as Sprite;
		unlockedSprite = unlockedSpriteRQ.asset as Sprite;
		starSprite = starSpriteRQ.asset as Sprite;
		
		// Each level has four handlers (level button, cost badge, unlock, cancel), and they all
		// lead into DisplayUnlockButtonsAnyLevel, Unlock or SelectAnyLevel_onClick.
		uiBtnCloseSelectLevelPanel.onClick.AddListener(uiBtnCloseSelectLevelPanel_onClick);

		uiBtnSelectLevel01.onClick.AddListener(uiBtnSelectLevel01_onClick);
		uiBtnSelectLevel02.onClick.AddListener(uiBtnSelectLevel02_onClick);
		uiBtnSelectLevel03.onClick.AddListener(uiBtnSelectLevel03_onClick);
		uiBtnSelectLevel04.onClick.AddListener(uiBtnSelectLevel04_onClick);
		uiBtnSelectLevel05.onClick.AddListener(uiBtnSelectLevel05_onClick);
		uiBtnSelectLevel06.onClick.AddListener(uiBtnSelectLevel06_onClick);
		uiBtnSelectLevel07.onClick.AddListener(uiBtnSelectLevel07_onClick);
		uiBtnSelectLevel08.onClick.AddListener(uiBtnSelectLevel08_onClick);
		
		uiBtnLevel01Cost.onClick.AddListener(uiBtnLevel01Cost_onClick);
		uiBtnLevel02Cost.onClick.AddListener(uiBtnLevel02Cost_onClick);
		uiBtnLevel03Cost.onClick.AddListener(uiBtnLevel03Cost_onClick);
		uiBtnLevel04Cost.onClick.AddListener(uiBtnLevel04Cost_onClick);
		uiBtnLevel05Cost.onClick.AddListener(uiBtnLevel05Cost_onClick);
		uiBtnLevel06Cost.onClick.AddListener(uiBtnLevel06Cost_onClick);
		uiBtnLevel07Cost.onClick.AddListener(uiBtnLevel07Cost_onClick);
        uiBtnLevel08Cost.onClick.AddListener(uiBtnLevel08Cost_onClick);

        uiBtnSelectLevel01Unlock.onClick.AddListener(uiBtnSelectLevel01Unlock_onClick);
		uiBtnSelectLevel02Unlock.onClick.AddListener(uiBtnSelectLevel02Unlock_onClick);
		uiBtnSelectLevel03Unlock.onClick.AddListener(uiBtnSelectLevel03Unlock_onClick);
		uiBtnSelectLevel04Unlock.onClick.AddListener(uiBtnSelectLevel04Unlock_onClick);
		uiBtnSelectLevel05Unlock.onClick.AddListener(uiBtnSelectLevel05Unlock_onClick);
		uiBtnSelectLevel06Unlock.onClick.AddListener(uiBtnSelectLevel06Unlock_onClick);
		uiBtnSelectLevel07Unlock.onClick.AddListener(uiBtnSelectLevel07Unlock_onClick);
        uiBtnSelectLevel08Unlock.onClick.AddListener(uiBtnSelectLevel08Unlock_onClick);

        uiBtnSelectLevel01Cancel.onClick.AddListener(uiBtnSelectLevel01Cancel_onClick);
		uiBtnSelectLevel02Cancel.onClick.AddListener(uiBtnSelectLevel02Cancel_onClick);
		uiBtnSelectLevel03Cancel.onClick.AddListener(uiBtnSelectLevel03Cancel_onClick);
		uiBtnSelectLevel04Cancel.onClick.AddListener(uiBtnSelectLevel04Cancel_onClick);
		uiBtnSelectLevel05Cancel.onClick.AddListener(uiBtnSelectLevel05Cancel_onClick);
		uiBtnSelectLevel06Cancel.onClick.AddListener(uiBtnSelectLevel06Cancel_onClick);
		uiBtnSelectLevel07Cancel.onClick.AddListener(uiBtnSelectLevel07Cancel_onClick);
        uiBtnSelectLevel08Cancel.onClick.AddListener(uiBtnSelectLevel08Cancel_onClick);

        uiBtnCancelBuyLevel.onClick.AddListener(uiBtnCancelBuyLevel_onClick);
		uiBtnOKBuyLevel.onClick.AddListener(uiBtnOKBuyLevel_onClick);
		
		// The purchase confirmation layout starts hidden.
		BuyLevelButtonsLayout.SetActive(false);

		// Called last because restoring saved state paints lock icons and thumbnails, which need
		// all sprites loaded.
		Initialize();
		
	}

	/// <summary>
	/// Handles the shopping cart's OK. The level comes from the DataTag on the OK button, then
	/// Unlock runs, and the cart closes whether or not Unlock managed to subtract the stars.
	/// </summary>
	private void uiBtnOKBuyLevel_onClick()
	{
		// get LevelEnum associated to data tag component
		string value1 = uiBtnOKBuyLevel.gameObject.GetComponent<DataTag>().value1;
		// value1 must hold a LevelEnum name or numeric value, otherwise Enum.Parse throws before
		// anything is unlocked.
		LevelEnum levelEnum = (LevelEnum) Enum.Parse(typeof(LevelEnum), value1);

		Unlock (levelEnum);
		
		// la fenetre de confirmation (tu en as pour ton argent)
		BuyLevelButtonsLayout.SetActive (false);

        // On cache tout
        uiShoppingCartPanel.SetActive(false);
    }

	/// <summary>
	/// Closes the cart without changing any level or star state.
	/// </summary>
	private void uiBtnCancelBuyLevel_onClick()
	{
		// on restaure les boutons
		BuyLevelButtonsLayout.SetActive (false);
        // On cache tout
        uiShoppingCartPanel.SetActive(false);
    }

	/// <summary>
	/// Looks the cost up in the table built by Initialize; for Level05 it returns 250.
	/// </summary>
	internal int GetHowManyStarsToUnlockLevel(LevelEnum level)
	{
		int nbStars = 50;
		
		// TryGetValue overwrites nbStars with 0 when the level has no entry, so an unknown level
		// costs 0, not 50.
		nbStarsToUnlockLevel.TryGetValue(level, out nbStars);
		
		return nbStars;
	}
	
	
	/// <summary>
	/// Teste si le niveau est déverrouillable
	/// </summary>
	/// <returns>
	/// true : que l'on a assez d'étoiles en stock pour acheter ce niveau
	/// </returns>
	internal bool IsLevelUnlockable(LevelEnum level)
	{
		// As in GetHowManyStarsToUnlockLevel, TryGetValue replaces the 50; a level missing from
		// the table makes starsOK false.
		int nbStars = 50;

		// The checks run in order: the cost table exists, the level has a cost, LevelSelector does
		// not already report the level unlocked, and stars held reach the cost. Example: Level03
		// costs 150, so 160 stars pass and 149 fail.
		bool starsOK = nbStarsToUnlockLevel != null && nbStarsToUnlockLevel.TryGetValue (level, out nbStars) && 
            !Singleton<LevelSelector>.Instance.IsUnlocked(level) && Singleton<StarsManager>.Instance.GetNbStars () >= nbStars;

		// The boss of the level one below must also be beaten; isBossBeaten treats the level below
		// enum value 0 as beaten.
		return starsOK && isBossBeaten(level - 1);
	}

	#region Buttons Behaviors
	
	#region Left panel start
		/// <summary>
		/// Cost badge handlers only open the unlock panel for their level.
		/// </summary>
		private void uiBtnLevel01Cost_onClick()
		{
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level01);
		}
		
		private void uiBtnLevel02Cost_onClick()
		{
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level02);
		}
	
		private void uiBtnLevel03Cost_onClick()
		{
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level03);
		}
	
		private void uiBtnLevel04Cost_onClick()
		{
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level04);
		}
	
		private void uiBtnLevel05Cost_onClick()
		{
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level05);
		}
		
		private void uiBtnLevel06Cost_onClick()
		{
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level06);
		}
		
		private void uiBtnLevel07Cost_onClick()
		{
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level07);
        }

        private void uiBtnLevel08Cost_onClick()
        {
            DisplayUnlockButtonsAnyLevel(LevelEnum.Level08);
        }

        #endregion
	
	#region buttons ok unlock start
		/// <summary>
		/// These buttons are shown only after IsLevelUnlockable passed; Unlock then succeeds or
		/// fails on the star subtraction alone.
		/// </summary>
		private void uiBtnSelectLevel01Unlock_onClick()
		{
			Unlock (LevelEnum.Level01);
		}
		
		private void uiBtnSelectLevel02Unlock_onClick ()
		{
			Unlock (LevelEnum.Level02);
		}
		
		private void uiBtnSelectLevel03Unlock_onClick()
		{
			Unlock (LevelEnum.Level03);
		}
		
		private void uiBtnSelectLevel04Unlock_onClick()
		{
			Unlock (LevelEnum.Level04);
		}
		
		private void uiBtnSelectLevel05Unlock_onClick()
		{
			Unlock (LevelEnum.Level05);
		}
		
		private void uiBtnSelectLevel06Unlock_onClick()
		{
			Unlock (LevelEnum.Level06);
		}
		
		private void uiBtnSelectLevel07Unlock_onClick()
		{
			Unlock (LevelEnum.Level07);
        }

        private void uiBtnSelectLevel08Unlock_onClick()
        {
            Unlock(LevelEnum.Level08);
        }

        #endregion
	
	#region buttons cancel unlock start
		/// <summary>
		/// Cancel handlers hide their panel and give focus back to the level's main button, setting
		/// selectedButton so that Update scrolls to it.
		/// </summary>
		private void uiBtnSelectLevel01Cancel_onClick()
		{
			uiSelectLevel01OKCancelButtonsPanel.SetActive(false);
			
			// Select and SetSelectedGameObject are skipped when the button already has focus; the
			// same guard is used wherever a button is focused.
			if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel01.gameObject)
			{
				uiBtnSelectLevel01.Select();
				 selectedButton = uiBtnSelectLevel01;
				EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel01.gameObject);
			}
			
		}
		
		private void uiBtnSelectLevel02Cancel_onClick()
		{
			uiSelectLevel02OKCancelButtonsPanel.SetActive(false);
			
			if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel02.gameObject)
			{
				uiBtnSelectLevel02.Select();
				selectedButton = uiBtnSelectLevel02;
				EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel02.gameObject);
			}
			
		}
		
		private void uiBtnSelectLevel03Cancel_onClick()
		{
			uiSelectLevel03OKCancelButtonsPanel.SetActive(false);
			
			if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel03.gameObject)
			{
				uiBtnSelectLevel03.Select();
				selectedButton = uiBtnSelectLevel03;
				EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel03.gameObject);
			}
			
		}
		
		private void uiBtnSelectLevel04Cancel_onClick()
		{
			uiSelectLevel04OKCancelButtonsPanel.SetActive(false);
			
			if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel04.gameObject)
			{
				uiBtnSelectLevel04.Select();
				selectedButton = uiBtnSelectLevel04;
				EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel04.gameObject);
			}
			
		}
		
		private void uiBtnSelectLevel05Cancel_onClick()
		{
			uiSelectLevel05OKCancelButtonsPanel.SetActive(false);
			if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel05.gameObject)
			{
				uiBtnSelectLevel05.Select();
				selectedButton = uiBtnSelectLevel05;
				EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel05.gameObject);
			}
		}

		private void uiBtnSelectLevel06Cancel_onClick()
		{
			uiSelectLevel06OKCancelButtonsPanel.SetActive(false);
			if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel06.gameObject)
			{
				uiBtnSelectLevel06.Select();
				selectedButton = uiBtnSelectLevel06;
				EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel06.gameObject);
			}
		}

		private void uiBtnSelectLevel07Cancel_onClick()
		{
			uiSelectLevel07OKCancelButtonsPanel.SetActive(false);
			if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel07.gameObject)
			{
				uiBtnSelectLevel07.Select();
				selectedButton = uiBtnSelectLevel07;
				EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel07.gameObject);
			}
        }

        private void uiBtnSelectLevel08Cancel_onClick()
        {
          uiSelectLevel08OKCancelButtonsPanel.SetActive(false);
			if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel08.gameObject)
			{
				uiBtnSelectLevel08.Select();
				selectedButton = uiBtnSelectLevel08;
				EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel08.gameObject);
			}
		}

		#endregion

		/// <summary>
		/// Opens one level's OK/Cancel panel after closing all others. When the level can be
		/// bought, it shows the unlock button with a cancel label and focuses the unlock button.
		/// Otherwise it hides the unlock button, writes the unmet conditions into the cancel label
		/// and focuses cancel.
		/// </summary>
		private void DisplayUnlockButtonsAnyLevel(LevelEnum level)
		{
				
			Button unlockButton = null;
			Text cancelTxt = null;
			Button cancelButton = null;
			GameObject okCancelButtonsPanel = null;
			
			// A value outside Level01 to Level08 matches no case and leaves all four locals null.
			switch(level)
			{
				case LevelEnum.Level01:
					unlockButton = uiBtnSelectLevel01Unlock;
					cancelTxt = uiTxtBtnSelectLevel01Cancel;
					cancelButton = uiBtnSelectLevel01Cancel;
					okCancelButtonsPanel = uiSelectLevel01OKCancelButtonsPanel;
					break;
				
				case LevelEnum.Level02:
					unlockButton = uiBtnSelectLevel02Unlock;
					cancelTxt = uiTxtBtnSelectLevel02Cancel;
					cancelButton = uiBtnSelectLevel02Cancel;
					okCancelButtonsPanel = uiSelectLevel02OKCancelButtonsPanel;
					break;
				
				case LevelEnum.Level03:
					unlockButton = uiBtnSelectLevel03Unlock;
					cancelTxt = uiTxtBtnSelectLevel03Cancel;
					cancelButton = uiBtnSelectLevel03Cancel;
					okCancelButtonsPanel = uiSelectLevel03OKCancelButtonsPanel;
					break;
				
				case LevelEnum.Level04:
					unlockButton = uiBtnSelectLevel04Unlock;
					cancelTxt = uiTxtBtnSelectLevel04Cancel;
					cancelButton = uiBtnSelectLevel04Cancel;
					okCancelButtonsPanel = uiSelectLevel04OKCancelButtonsPanel;
					break;
				
				case LevelEnum.Level05:
					unlockButton = uiBtnSelectLevel05Unlock;
					cancelTxt = uiTxtBtnSelectLevel05Cancel;
					cancelButton = uiBtnSelectLevel05Cancel;
					okCancelButtonsPanel = uiSelectLevel05OKCancelButtonsPanel;
					break;

				case LevelEnum.Level06:
					unlockButton = uiBtnSelectLevel06Unlock;
					cancelTxt = uiTxtBtnSelectLevel06Cancel;
					cancelButton = uiBtnSelectLevel06Cancel;
					okCancelButtonsPanel = uiSelectLevel06OKCancelButtonsPanel;
					break;

				case LevelEnum.Level07:
					unlockButton = uiBtnSelectLevel07Unlock;
					cancelTxt = uiTxtBtnSelectLevel07Cancel;
					cancelButton = uiBtnSelectLevel07Cancel;
					okCancelButtonsPanel = uiSelectLevel07OKCancelButtonsPanel;
					break;

				case LevelEnum.Level08:
					unlockButton = uiBtnSelectLevel08Unlock;
					cancelTxt = uiTxtBtnSelectLevel08Cancel;
					cancelButton = uiBtnSelectLevel08Cancel;
					okCancelButtonsPanel = uiSelectLevel08OKCancelButtonsPanel;
					break;
			}
			
			HideAllSubButtons();
			
			if(IsLevelUnlockable(level))
			{
				unlockButton.gameObject.SetActive(true);
				// In the buyable case the cancel label is just the localized cancel text.
				cancelTxt.text  = Singleton<LocalizationManager>.Instance.GetLocalizedValue("BTN_CANCEL");
				cancelButton.gameObject.SetActive(true);
				okCancelButtonsPanel.SetActive(true);


				if(EventSystem.current.currentSelectedGameObject != unlockButton.gameObject)
				{
					unlockButton.Select();
					selectedButton = unlockButton;
					EventSystem.current.SetSelectedGameObject(unlockButton.gameObject);
				}
			}
			else
			{
				unlockButton.gameObject.SetActive(false);
				// The reason text is rebuilt from empty on every call.
				cancelTxt.text = string.Empty;
				
				// The boss condition is written first; its format receives the integer value of
				// the level being opened.
				if(!isBossBeaten(level - 1))
				{
					cancelTxt.text += string.Format(Singleton<LocalizationManager>.Instance.GetLocalizedValue ("BTN_BEAT_PREVIOUS_AREA_BOSS"), (int)level);
				}
				// A line break is added only when the boss message is already there and the star
				// message will follow, so a single reason has no stray newline.
				if(cancelTxt.text != string.Empty && Singleton<StarsManager>.Instance.GetNbStars() < GetHowManyStarsToUnlockLevel(level))
				{
					cancelTxt.text += "\n";
				}
				if(Singleton<StarsManager>.Instance.GetNbStars() < GetHowManyStarsToUnlockLevel(level))
				{
					// The shortfall is the cost minus stars held: Level04 costs 200, so with 120
					// stars the message gets 80. If no condition fails, for example when
					// LevelSelector already reports the level unlocked, the label stays empty.
					cancelTxt.text += string.Format(Singleton<LocalizationManager>.Instance.GetLocalizedValue ("BTN_EARN_MORE_STARS"), GetHowManyStarsToUnlockLevel(level) - Singleton<StarsManager>.Instance.GetNbStars());
				}
				// The cancel button is shown in both branches so the panel can always be
				// dismissed.
				cancelButton.gameObject.SetActive(true);
				okCancelButtonsPanel.SetActive(true);
				
				if(EventSystem.current.currentSelectedGameObject != cancelButton.gameObject)
				{
					cancelButton.Select();
					selectedButton = cancelButton;
					EventSystem.current.SetSelectedGameObject(cancelButton.gameObject);
				}
			}
		}

		/// <summary>
		/// Callers pass level - 1, so the level with enum value 0 asks about -1, which is below
		/// zero and counts as beaten. Any other level with no entry in the table counts as not
		/// beaten.
		/// </summary>
		private bool isBossBeaten(LevelEnum level)
		{
			// Pour le premier niveau il n'y a pas de boss derrière donc on considère qu'il a déjà été vaincu
			if (level < 0)
				return true;

			return dictBeatenBosses.ContainsKey (level) && dictBeatenBosses [level];
		}

        #region buttons start
        /// <summary>
        /// Starts an unlocked level and does nothing for a locked one. Training or tutorial state
        /// is cleared, the three bonuses are stopped and time scale is reset before
        /// ResetLevelValues. Then it takes either the new-game path or the direct-jump path, and
        /// finally starts a save.
        /// </summary>
        private void SelectAnyLevel_onClick(LevelEnum level)
		{
			if(IsUnlocked(level))
			{
                // Si on avait lancé un tuto
                if (Singleton<Deroulement>.Instance.trainingMode)
                {
                    // The string form of StopCoroutine only stops a coroutine that was started
                    // with the same name string.
                    Singleton<Deroulement>.Instance.StopCoroutine("DeroulerLeNiveauTraining");
                    Singleton<SceneManager>.Instance.MAJTrainingSpeedCoef(1);
                    Singleton<Deroulement>.Instance.trainingMode = false;
                }
                else if (Singleton<Deroulement>.Instance.tutorialMode)
                {
                    Singleton<Deroulement>.Instance.tutorialMode = false;
                    Singleton<Deroulement>.Instance.currentTuto = TutorialEnum.NONE;
                }

                // On coupe les bonus
                Singleton<Deroulement>.Instance.StopBonus(BonusEnum.Bonus_001);
                Singleton<Deroulement>.Instance.StopBonus(BonusEnum.Bonus_002);
                Singleton<Deroulement>.Instance.StopBonus(BonusEnum.Bonus_003);

				// Both Unity's time scale and the copy kept by Deroulement go back to normal
				// speed.
				Time.timeScale = 1.0f;
				Singleton<Deroulement>.Instance.currentTimeScale = 1.0f;
                Singleton<Deroulement>.Instance.ResetLevelValues();

                // Si on choisit le premier niveau on lance une nouvelle partie
                if (level == LevelEnum.Level01 && !Singleton<Deroulement>.Instance.hasGameStarted)
                {
                    // A new game starts only for Level01 while no game is running; choosing
                    // Level01 during a running game takes the direct-jump branch.
                    Singleton<Deroulement>.Instance.NouvellePartie(false, false);
                    Singleton<UIManager>.Instance.CacherMenu();
                    Singleton<RobotFrog>.Instance.ReinitFrog();
                }
                // Sinon on commence ce niveau directement sans nouvelle partie
                else
                {
                    // Direct jump: everything Deroulement is running is stopped and bonuses and
                    // opponents are released before the level is placed.
                    Singleton<Deroulement>.Instance.StopAllCoroutines();
                    Singleton<Deroulement>.Instance.LiberateBonuses();
                    Singleton<Deroulement>.Instance.LiberateOpponents(true, null);

                    // The level number is the enum value times ten plus one: an enum value of 2
                    // gives 21, and the stage restarts at 1.
                    Singleton<Deroulement>.Instance.level = ((int)level * 10) + 1;
                    Singleton<Deroulement>.Instance.stage = 1;

                    Singleton<Deroulement>.Instance.hasGameStarted = true;
                    Singleton<Deroulement>.Instance.jeuEnPause = false;
                    Singleton<Deroulement>.Instance.Reprendre();
                    Singleton<UIManager>.Instance.CacherMenu();

                    Singleton<RobotFrog>.Instance.ReinitFrog();
                    Singleton<Deroulement>.Instance.isLevelReady = true;

                    // The speech coroutine is started by name with the localization key as its
                    // single argument.
                    Singleton<BulleBDManager>.Instance.StartCoroutine("SaySomething", "BULLE_BD_THOU_SHALL_NOT_PASS");
                }


                // The save coroutine is started by name, and the selection is cleared below so
                // that no menu button keeps focus once play resumes.
                Singleton<SavedGameManager>.Instance.StartCoroutine("SaveAvancement");
                Singleton<UIManager>.Instance.CacherMessageEtBouton ();

                EventSystem.current.SetSelectedGameObject(null);
			}
		}
		
		/// <summary>
		/// Level button handlers start the level when it is unlocked; otherwise they show the
		/// purchase offer or the reasons it is not available yet.
		/// </summary>
		private void uiBtnSelectLevel08_onClick()
		{
			if(IsUnlocked(LevelEnum.Level08))
			{
				SelectAnyLevel_onClick(LevelEnum.Level08);
				return;
			}
			
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level08);
		}
		
		private void uiBtnSelectLevel07_onClick()
		{
			if(IsUnlocked(LevelEnum.Level07))
			{
				SelectAnyLevel_onClick(LevelEnum.Level07);
				return;
			}
			
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level07);
		}
		
		private void uiBtnSelectLevel06_onClick()
		{
			if(IsUnlocked(LevelEnum.Level06))
			{
				SelectAnyLevel_onClick(LevelEnum.Level06);
				return;
			}
			
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level06);
		}
		
		private void uiBtnSelectLevel05_onClick()
		{
			if(IsUnlocked(LevelEnum.Level05))
			{
				SelectAnyLevel_onClick(LevelEnum.Level05);
				return;
			}
			
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level05);
		}
		
		private void uiBtnSelectLevel04_onClick()
		{
			if(IsUnlocked(LevelEnum.Level04))
			{
				SelectAnyLevel_onClick(LevelEnum.Level04);
				return;
			}
			
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level04);
		}
		
		private void uiBtnSelectLevel03_onClick()
		{
			if(IsUnlocked(LevelEnum.Level03))
			{
				SelectAnyLevel_onClick(LevelEnum.Level03);
				return;
			}
			
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level03);
		}
		
		private void uiBtnSelectLevel02_onClick()
		{
			if(IsUnlocked(LevelEnum.Level02))
			{
				SelectAnyLevel_onClick(LevelEnum.Level02);
				return;
			}
			
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level02);
		}
		
		private void uiBtnSelectLevel01_onClick()
		{
			if(IsUnlocked(LevelEnum.Level01))
			{
                SelectAnyLevel_onClick(LevelEnum.Level01);
                return;
			}
			
			DisplayUnlockButtonsAnyLevel (LevelEnum.Level01);
		}
		#endregion
	
	#region buttons close start
		/// <summary>
		/// Open confirmations are closed before the panel is hidden, so none of them is still open
		/// when the panel reappears.
		/// </summary>
		private void uiBtnCloseSelectLevelPanel_onClick()
		{
			HideAllSubButtons();
			uiSelectLevelPanel.SetActive (false);
		}
	#endregion
	
	#endregion
	
	/// <summary>
	/// Builds the cost table and the default tables, then restores the saved state. It runs once
	/// from Start; a second run would throw from the Add calls because the keys would already
	/// exist.
	/// </summary>
	private void Initialize()
	{
		nbStarsToUnlockLevel = new Dictionary<LevelEnum, int> (8);
		// Level01 costs 0, and each following level costs 50 more, from 100 for Level02 to 400 for
		// Level08.
		nbStarsToUnlockLevel.Add (LevelEnum.Level01, 0);
		nbStarsToUnlockLevel.Add (LevelEnum.Level02, 100);
		nbStarsToUnlockLevel.Add (LevelEnum.Level03, 150);
		nbStarsToUnlockLevel.Add (LevelEnum.Level04, 200);
		nbStarsToUnlockLevel.Add (LevelEnum.Level05, 250);
		nbStarsToUnlockLevel.Add (LevelEnum.Level06, 300);
		nbStarsToUnlockLevel.Add (LevelEnum.Level07, 350);
        nbStarsToUnlockLevel.Add(LevelEnum.Level08, 400);

		// The default strings get one '0' per enum value, the same format the save uses, so a
		// fresh game goes through the same restore path as a loaded one.
		string defaultUnlockedLevels = string.Empty;
		for (int i = 0; i < Enum.GetValues(typeof(LevelEnum)).Length; i++) 
		{
			// Keys are added for enum values 0 to count - 1, which the string encoders later walk
			// by index.
			unlockedLevels.Add((LevelEnum)i, false);
			
			defaultUnlockedLevels += "0";
		}

		string defaultBossesBeaten = string.Empty;
		for (int i = 0; i < Enum.GetValues(typeof(LevelEnum)).Length; i++) 
		{
			dictBeatenBosses.Add((LevelEnum)i, false);
			
			defaultBossesBeaten += "0";
		}

		// Must follow the cost table build, since it reads the costs through
		// GetHowManyStarsToUnlockLevel.
		SetUnlockButtonsTxtAccordingToStarsManager();
		
		Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
		
		ArmedFlyingRobotFrogSavedGame lastRestoredSavedGame = Singleton<SavedGameManager>.Instance.GetLastRestoredSavedGame ();

		// Without a saved game, every level starts locked and no boss is beaten.
		if(lastRestoredSavedGame != null)
		{
			RestoreUnlockedLevelsFromSavedGame(lastRestoredSavedGame.unlockedLevels);
			RestoreBeatenBossesFromSavedGame(lastRestoredSavedGame.beatenBosses);
		}
		else
		{
			RestoreUnlockedLevelsFromSavedGame(defaultUnlockedLevels);
			RestoreBeatenBossesFromSavedGame(defaultBossesBeaten);
		}
		
		Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
		
		
		// Makes sure the first level is playable; Unlock does not start a save for Level01.
		if (!IsUnlocked (LevelEnum.Level01))
		{
			Unlock (LevelEnum.Level01);
		}
		
		// Set last so that pollers see a fully restored state.
		isInitialized = true;
	}
	
	/// <summary>
	/// Decodes a save string: the character at index i maps to (LevelEnum)i, and only '1' means
	/// unlocked. Example: "10100000" unlocks enum values 0 and 2 and locks the other six. A shorter
	/// string leaves the remaining entries unchanged, and a longer one adds keys beyond the enum.
	/// The UI is then refreshed from the table.
	/// </summary>
	internal void RestoreUnlockedLevelsFromSavedGame(string unlockedLevelsAsString)
	{
		for (int i = 0; i < unlockedLevelsAsString.Length; i++)
		{
			if(unlockedLevels.ContainsKey((LevelEnum)i))
			{
				unlockedLevels[(LevelEnum)i] = unlockedLevelsAsString[i] == '1';
			}
			else
			{
				unlockedLevels.Add((LevelEnum)i, unlockedLevelsAsString[i] == '1');
			}
		}
		
		// Lock icons, cost badges and thumbnails are redrawn from the table and any open
		// confirmation is closed; the indexers in those methods need entries for all eight levels.
		SetButtonsLockImgAccordingToDictionary();
		SetButtonsCostLabelAccordingToDictionary ();
		HideAllSubButtons ();
		SetLevelsButtonsImageAccordingToDictionary ();
	}

	/// <summary>
	/// Same decoding as for unlocked levels, without any UI refresh; beaten bosses show up only
	/// through IsLevelUnlockable and the reason text.
	/// </summary>
	internal void RestoreBeatenBossesFromSavedGame(string beatenBossesAsString)
	{
		for (int i = 0; i < beatenBossesAsString.Length; i++)
		{
			if(dictBeatenBosses.ContainsKey((LevelEnum)i))
			{
				dictBeatenBosses[(LevelEnum)i] = beatenBossesAsString[i] == '1';
			}
			else
			{
				dictBeatenBosses.Add((LevelEnum)i, beatenBossesAsString[i] == '1');
			}
		}
	}
	
	/// <summary>
	/// Closes all eight confirmation panels; it runs before one is opened, when the panel closes
	/// and after a restore.
	/// </summary>
	private void HideAllSubButtons()
	{
		uiSelectLevel01OKCancelButtonsPanel.gameObject.SetActive(false);
		uiSelectLevel02OKCancelButtonsPanel.gameObject.SetActive(false);
		uiSelectLevel03OKCancelButtonsPanel.gameObject.SetActive(false);
		uiSelectLevel04OKCancelButtonsPanel.gameObject.SetActive(false);
		uiSelectLevel05OKCancelButtonsPanel.gameObject.SetActive(false);
		uiSelectLevel06OKCancelButtonsPanel.gameObject.SetActive(false);
		uiSelectLevel07OKCancelButtonsPanel.gameObject.SetActive(false);
		uiSelectLevel08OKCancelButtonsPanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A cost badge is visible only while its level is locked.
	/// </summary>
	private void SetButtonsCostLabelAccordingToDictionary()
	{
		uiBtnLevel01Cost.gameObject.SetActive(! unlockedLevels[LevelEnum.Level01]);
		uiBtnLevel02Cost.gameObject.SetActive(! unlockedLevels[LevelEnum.Level02]);
		uiBtnLevel03Cost.gameObject.SetActive(! unlockedLevels[LevelEnum.Level03]);
		uiBtnLevel04Cost.gameObject.SetActive(! unlockedLevels[LevelEnum.Level04]);
		uiBtnLevel05Cost.gameObject.SetActive(! unlockedLevels[LevelEnum.Level05]);
		uiBtnLevel06Cost.gameObject.SetActive(! unlockedLevels[LevelEnum.Level06]);
		uiBtnLevel07Cost.gameObject.SetActive(! unlockedLevels[LevelEnum.Level07]);
        uiBtnLevel08Cost.gameObject.SetActive(! unlockedLevels[LevelEnum.Level08]);
    }
	
	private void SetButtonsLockImgAccordingToDictionary()
	{
		uiImgLevel01LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level01] ? unlockedSprite : lockedSprite;
		uiImgLevel02LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level02] ? unlockedSprite : lockedSprite;
		uiImgLevel03LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level03] ? unlockedSprite : lockedSprite;
		uiImgLevel04LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level04] ? unlockedSprite : lockedSprite;
		uiImgLevel05LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level05] ? unlockedSprite : lockedSprite;
		uiImgLevel06LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level06] ? unlockedSprite : lockedSprite;
		uiImgLevel07LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level07] ? unlockedSprite : lockedSprite;
        uiImgLevel08LockedUnlocked.sprite = unlockedLevels[LevelEnum.Level08] ? unlockedSprite : lockedSprite;
    }
	
	/// <summary>
	/// Writes each level's cost as plain text; nothing in this class changes these labels after
	/// Initialize.
	/// </summary>
	private void SetUnlockButtonsTxtAccordingToStarsManager()
	{
		uiTxtBtnSelectLevel01Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level01).ToString();
		uiTxtBtnSelectLevel02Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level02).ToString();
		uiTxtBtnSelectLevel03Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level03).ToString();
		uiTxtBtnSelectLevel04Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level04).ToString();
		uiTxtBtnSelectLevel05Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level05).ToString();
		uiTxtBtnSelectLevel06Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level06).ToString();
		uiTxtBtnSelectLevel07Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level07).ToString();
        uiTxtBtnSelectLevel08Cost.text = GetHowManyStarsToUnlockLevel(LevelEnum.Level08).ToString();
    }
	
	/// <summary>
	/// Returns false, without throwing, when the table is not built yet or has no entry for the
	/// level.
	/// </summary>
	internal bool IsUnlocked(LevelEnum level)
	{
		return (unlockedLevels != null) && (unlockedLevels.ContainsKey(level)) && (unlockedLevels[level]);
	}
	
	/// <summary>
	/// Buys a level: it subtracts the cost through StarsManager and, only if that returns true,
	/// updates the widgets, marks the level unlocked and saves. A level with no entry in
	/// unlockedLevels is ignored.
	/// </summary>
	internal void Unlock(LevelEnum level)
	{
		if(unlockedLevels.ContainsKey(level))
		{
			bool substractionSuccess = false;
	
			switch(level)
			{
				// Each case does the same for its own widgets: close the confirmation, hide the
				// cost badge, show the level thumbnail and the open lock, then enable and focus
				// the level button.
				case LevelEnum.Level01:
					substractionSuccess = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level01));

					if(substractionSuccess)
					{
						uiSelectLevel01OKCancelButtonsPanel.gameObject.SetActive(false);
						uiBtnLevel01Cost.gameObject.SetActive(false);
						uiImgSelectLevel01.sprite = level01sprite;
						uiImgLevel01LockedUnlocked.sprite = unlockedSprite;
						
						uiBtnSelectLevel01.interactable = true;

	
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel01.gameObject)
						{
							uiBtnSelectLevel01.Select();
							selectedButton = uiBtnSelectLevel01;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel01.gameObject);
						}
					}
					break;

				case LevelEnum.Level02:
					substractionSuccess = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level02));

					if(substractionSuccess)
					{
						uiSelectLevel02OKCancelButtonsPanel.gameObject.SetActive(false);
						uiBtnLevel02Cost.gameObject.SetActive(false);
						uiImgSelectLevel02.sprite = level02sprite;
						uiImgLevel02LockedUnlocked.sprite = unlockedSprite;
						
						uiBtnSelectLevel02.interactable = true;

						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel02.gameObject)
						{
							uiBtnSelectLevel02.Select();
							selectedButton = uiBtnSelectLevel02;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel02.gameObject);
						}
					}
					break;

				case LevelEnum.Level03:
					substractionSuccess = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level03));

					if(substractionSuccess)
					{
						uiSelectLevel03OKCancelButtonsPanel.gameObject.SetActive(false);
						uiBtnLevel03Cost.gameObject.SetActive(false);
						uiImgSelectLevel03.sprite = level03sprite;
						uiImgLevel03LockedUnlocked.sprite = unlockedSprite;
						
						uiBtnSelectLevel03.interactable = true;

	
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel03.gameObject)
						{
							uiBtnSelectLevel03.Select();
							selectedButton = uiBtnSelectLevel03;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel03.gameObject);
						}
					}
					break;
					
				case LevelEnum.Level04:
					substractionSuccess = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level04));

					if(substractionSuccess)
					{
						uiSelectLevel04OKCancelButtonsPanel.gameObject.SetActive(false);
						uiBtnLevel04Cost.gameObject.SetActive(false);
						uiImgSelectLevel04.sprite = level04sprite;
						uiImgLevel04LockedUnlocked.sprite = unlockedSprite;
						
						uiBtnSelectLevel04.interactable = true;

	
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel04.gameObject)
						{
							uiBtnSelectLevel04.Select();
							selectedButton = uiBtnSelectLevel04;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel04.gameObject);
						}
					}
					break;
					
				case LevelEnum.Level05:
					substractionSuccess = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level05));

					if(substractionSuccess)
					{
						uiSelectLevel05OKCancelButtonsPanel.gameObject.SetActive(false);
						uiBtnLevel05Cost.gameObject.SetActive(false);
						uiImgSelectLevel05.sprite = level05sprite;
						uiImgLevel05LockedUnlocked.sprite = unlockedSprite;
						
						uiBtnSelectLevel05.interactable = true;

	
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel05.gameObject)
						{
							uiBtnSelectLevel05.Select();
							selectedButton = uiBtnSelectLevel05;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel05.gameObject);
						}
					}
					break;

				case LevelEnum.Level06:
					substractionSuccess = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level06));

					if(substractionSuccess)
					{
						uiSelectLevel06OKCancelButtonsPanel.gameObject.SetActive(false);
						uiBtnLevel06Cost.gameObject.SetActive(false);
						uiImgSelectLevel06.sprite = level06sprite;
						uiImgLevel06LockedUnlocked.sprite = unlockedSprite;
						
						uiBtnSelectLevel06.interactable = true;

	
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel06.gameObject)
						{
							uiBtnSelectLevel06.Select();
							selectedButton = uiBtnSelectLevel06;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel06.gameObject);
						}
					}
					break;

				case LevelEnum.Level07:
					substractionSuccess = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level07));

					if(substractionSuccess)
					{
						uiSelectLevel07OKCancelButtonsPanel.gameObject.SetActive(false);
						uiBtnLevel07Cost.gameObject.SetActive(false);
						uiImgSelectLevel07.sprite = level07sprite;
						uiImgLevel07LockedUnlocked.sprite = unlockedSprite;
						
						uiBtnSelectLevel07.interactable = true;

	
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel07.gameObject)
						{
							uiBtnSelectLevel07.Select();
							selectedButton = uiBtnSelectLevel07;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel07.gameObject);
						}
					}
					break;

				case LevelEnum.Level08:
					substractionSuccess = Singleton<StarsManager>.Instance.SubstractStars(GetHowManyStarsToUnlockLevel(LevelEnum.Level08));

					if(substractionSuccess)
					{
                        uiSelectLevel08OKCancelButtonsPanel.gameObject.SetActive(false);
                        uiBtnLevel08Cost.gameObject.SetActive(false);
						uiImgSelectLevel08.sprite = level08sprite;
                        uiImgLevel08LockedUnlocked.sprite = unlockedSprite;
						
						uiBtnSelectLevel08.interactable = true;

	
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel08.gameObject)
						{
							uiBtnSelectLevel08.Select();
							selectedButton = uiBtnSelectLevel08;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel08.gameObject);
						}
					}
					break;
			}
	
			// The table changes only after a successful subtraction, so a failed payment leaves
			// the level locked.
			if(substractionSuccess)
			{
				unlockedLevels[level] = true;

				// Level01 is unlocked by Initialize during loading, and this branch starts no save
				// for it.
				if(level != LevelEnum.Level01) 
				{
					Singleton<SavedGameManager>.Instance.StartCoroutine("SaveAvancement");
				}
			}
		}
	}
	
	/// <summary>
	/// Tints each level button green when unlocked and red when locked.
	/// </summary>
	internal void SetButtonsColorAccordingToDictionary()
	{
		for (int i = 0; i < unlockedLevels.Count; i++) 
		{
			// Indices run from 0 to Count - 1, so the keys must be contiguous from 0 or the
			// indexer throws.
			UnityEngine.Color color = unlockedLevels[(LevelEnum)i] ? Color.green : Color.red;
	
			switch(i)
			{
				// continue and break have the same effect here, because nothing follows the switch
				// in the loop body.
				case (int)LevelEnum.Level01:
					Helpers.ChangeButtonColor(uiBtnSelectLevel01, color);
					continue;
				
				case (int)LevelEnum.Level02:
					Helpers.ChangeButtonColor(uiBtnSelectLevel02, color);
					continue;

				case (int)LevelEnum.Level03:
					Helpers.ChangeButtonColor(uiBtnSelectLevel03, color);
					continue;
	
				case (int)LevelEnum.Level04:
					Helpers.ChangeButtonColor(uiBtnSelectLevel04, color);
					continue;
	
				case (int)LevelEnum.Level05:
					Helpers.ChangeButtonColor(uiBtnSelectLevel05, color);
					continue;

				case (int)LevelEnum.Level06:
					Helpers.ChangeButtonColor(uiBtnSelectLevel06, color);
					continue;

				case (int)LevelEnum.Level07:
					Helpers.ChangeButtonColor(uiBtnSelectLevel07, color);
					continue;

                case (int)LevelEnum.Level08:
                    Helpers.ChangeButtonColor(uiBtnSelectLevel08, color);
                    break;
			}
		}
	}
	
	/// <summary>
	/// Only unlocked level buttons become clickable; the others are set non-interactable.
	/// </summary>
	internal void SetLevelsButtonsInteractableAccordingToDictionary()
	{
		uiBtnSelectLevel01.interactable = IsUnlocked(LevelEnum.Level01);
		uiBtnSelectLevel02.interactable = IsUnlocked(LevelEnum.Level02);
		uiBtnSelectLevel03.interactable = IsUnlocked(LevelEnum.Level03);
		uiBtnSelectLevel04.interactable = IsUnlocked(LevelEnum.Level04);
		uiBtnSelectLevel05.interactable = IsUnlocked(LevelEnum.Level05);
		uiBtnSelectLevel06.interactable = IsUnlocked(LevelEnum.Level06);
		uiBtnSelectLevel07.interactable = IsUnlocked(LevelEnum.Level07);
        uiBtnSelectLevel08.interactable = IsUnlocked(LevelEnum.Level08);
    }
	
	/// <summary>
	/// Only unlocked levels get their thumbnail; a level that is locked again keeps whatever image
	/// it already had.
	/// </summary>
	internal void SetLevelsButtonsImageAccordingToDictionary()
	{
		if(IsUnlocked(LevelEnum.Level01))
		{
			uiImgSelectLevel01.sprite = level01sprite;
		}
	
		if(IsUnlocked(LevelEnum.Level02))
		{
			uiImgSelectLevel02.sprite = level02sprite;
		}
	
		if(IsUnlocked(LevelEnum.Level03))
		{
			uiImgSelectLevel03.sprite = level03sprite;
		}
	
		if(IsUnlocked(LevelEnum.Level04))
		{
			uiImgSelectLevel04.sprite = level04sprite;
		}
	
		if(IsUnlocked(LevelEnum.Level05))
		{
			uiImgSelectLevel05.sprite = level05sprite;
		}
	
		if(IsUnlocked(LevelEnum.Level06))
		{
			uiImgSelectLevel06.sprite = level06sprite;
		}
	
		if(IsUnlocked(LevelEnum.Level07))
		{
			uiImgSelectLevel07.sprite = level07sprite;
		}

        if (IsUnlocked(LevelEnum.Level08))
        {
            uiImgSelectLevel08.sprite = level08sprite;
        }
    }

	/// <summary>
	/// Marks the boss of a level as beaten and starts a save; the indexer adds the key if it is
	/// missing. This is what lets the next level pass IsLevelUnlockable.
	/// </summary>
	internal void SetBossIsBeaten(LevelEnum level)
	{
		dictBeatenBosses [level] = true;

		Singleton<SavedGameManager>.Instance.StartCoroutine ("SaveAvancement");
	}
	
	/// <summary>
	/// Encodes the table for saving as one character per enum value from 0 upward, the inverse of
	/// RestoreUnlockedLevelsFromSavedGame: with values 0 and 2 unlocked out of eight, it returns
	/// "10100000".
	/// </summary>
	internal string GetUnlockedLevelsAsString()
	{
		string levels = string.Empty;
		
		for (int i = 0; i < unlockedLevels.Count; i++) 
		{
			// Keys must be contiguous from 0, otherwise the indexer throws KeyNotFoundException.
			levels += unlockedLevels[(LevelEnum)i] ? "1" : "0";
		}
		
		return levels;
	}

	/// <summary>
	/// Same encoding for beaten bosses, read back by RestoreBeatenBossesFromSavedGame.
	/// </summary>
	internal string GetBeatenBossesAsString()
	{
		string levels = string.Empty;
		
		for (int i = 0; i < dictBeatenBosses.Count; i++) 
		{
			levels += dictBeatenBosses[(LevelEnum)i] ? "1" : "0";
		}
		
		return levels;
	}
	
	/// <summary>
	/// Counts the entries whose flag is true, including any extra keys a longer save string added.
	/// </summary>
	internal int GetHowManyUnlockedLevels()
	{
		return unlockedLevels.Count(x => x.Value);
	}

	/// <summary>
	/// Chooses what to focus when the panel opens. It scans from the highest enum value down, and
	/// the first level that is unlocked or can be bought wins: an unlocked level gets its button
	/// focused, a buyable one gets its purchase panel opened. Example: with value 2 unlocked and
	/// value 3 affordable after the value-2 boss, the value-3 panel opens. If no level qualifies,
	/// scroll and focus stay unchanged.
	/// </summary>
	internal void OnSelectLevelPanelEnable()
	{
		// Because the unlocked check comes first for each index, a higher buyable level wins over
		// lower unlocked ones, but an unlocked level wins over any buyable level below it.
		for(int i = Enum.GetValues(typeof(LevelEnum)).Length - 1 ; i >= 0 ; i --)
		{
			if(IsUnlocked((LevelEnum)i))
			{
				switch(i)
				{
                    
					case (int)LevelEnum.Level08:
						scrbar.value =  scrollvalues[i];
                        selectedIndex = i;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel08.gameObject)
						{
							uiBtnSelectLevel08.Select();	
							selectedButton = uiBtnSelectLevel08;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel08.gameObject);
						}
						return;

					case (int)LevelEnum.Level07:
						scrbar.value =  scrollvalues[i];
                        selectedIndex = i;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel07.gameObject)
						{
							uiBtnSelectLevel07.Select();	
							selectedButton = uiBtnSelectLevel07;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel07.gameObject);
						}
						return;

					case (int)LevelEnum.Level06:
						scrbar.value =  scrollvalues[i];
                        selectedIndex = i;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel06.gameObject)
						{
							uiBtnSelectLevel06.Select();	
							selectedButton = uiBtnSelectLevel06;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel06.gameObject);
						}
						return;

					case (int)LevelEnum.Level05:
						scrbar.value = scrollvalues[i];
                        selectedIndex = i;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel05.gameObject)
						{
							uiBtnSelectLevel05.Select();	
							selectedButton = uiBtnSelectLevel05;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel05.gameObject);
						}
						return;
					
					case (int)LevelEnum.Level04:
						scrbar.value = scrollvalues[i];
                        selectedIndex = i;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel04.gameObject)
						{
							uiBtnSelectLevel04.Select();	
							selectedButton = uiBtnSelectLevel04;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel04.gameObject);
						}
						return;
					
					case (int)LevelEnum.Level03:
						scrbar.value = scrollvalues[i];
                        selectedIndex = i;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel03.gameObject)
						{
							uiBtnSelectLevel03.Select();	
							selectedButton = uiBtnSelectLevel03;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel03.gameObject);
						}
						return;
					
					case (int)LevelEnum.Level02:
						scrbar.value = scrollvalues[i];
                        selectedIndex = i;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel02.gameObject)
						{
							uiBtnSelectLevel02.Select();	
							selectedButton = uiBtnSelectLevel02;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel02.gameObject);
						}
						return;
					
					case (int)LevelEnum.Level01:
						scrbar.value = scrollvalues[i];
                        selectedIndex = i;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel01.gameObject)
						{
							uiBtnSelectLevel01.Select();	
							selectedButton = uiBtnSelectLevel01;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel01.gameObject);
						}
						return;
					
					// Reached only for enum values beyond the eight cases; it falls back to
					// Level01's position and button.
					default:
						scrbar.value = scrollvalues[(int)LevelEnum.Level01];
                        selectedIndex = (int)LevelEnum.Level01;
						if(EventSystem.current.currentSelectedGameObject != uiBtnSelectLevel01.gameObject)
						{
							uiBtnSelectLevel01.Select();	
							selectedButton = uiBtnSelectLevel01;
							EventSystem.current.SetSelectedGameObject(uiBtnSelectLevel01.gameObject);
						}
						return;
				}
			}
			else if(IsLevelUnlockable((LevelEnum)i))
			{
                // Reached only for a locked level, since unlocked ones return above; the scrollbar
                // is moved before the panel opens.
                scrbar.value = scrollvalues[i];
                selectedIndex = i;
                DisplayUnlockButtonsAnyLevel((LevelEnum)i);
				return;
			}
		}
	}
	
	/// <summary>
	/// Runs every frame while the panel is active: it keeps the scrollbar on the focused level and
	/// handles the cancel input.
	/// </summary>
	void Update() 
	{

		if (uiSelectLevelPanel.activeSelf)
		{
			// A scroll branch fires only when selectedButton is a level button that still has
			// focus and the scrollbar has not been moved to it yet. Comparing selectedIndex sets
			// the scrollbar once per change, so manual scrolling is not overridden every frame.
			if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel01 && selectedIndex != (int)LevelEnum.Level01)
				{
                    scrbar.value = scrollvalues[(int)LevelEnum.Level01];
                    selectedIndex = (int)LevelEnum.Level01;
				}
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel02 && selectedIndex != (int)LevelEnum.Level02)
                {
                    scrbar.value = scrollvalues[(int)LevelEnum.Level02];
                    selectedIndex = (int)LevelEnum.Level02;
                }
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel03 && selectedIndex != (int)LevelEnum.Level03)
				{
                    scrbar.value = scrollvalues[(int)LevelEnum.Level03];
                    selectedIndex = (int)LevelEnum.Level03;
				}
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel04 && selectedIndex != (int)LevelEnum.Level04)
				{
                    scrbar.value = scrollvalues[(int)LevelEnum.Level04];
                    selectedIndex = (int)LevelEnum.Level04;
				}
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel05 && selectedIndex != (int)LevelEnum.Level05)
				{
                    scrbar.value = scrollvalues[(int)LevelEnum.Level05];
                    selectedIndex = (int)LevelEnum.Level05;
				}
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel06 && selectedIndex != (int)LevelEnum.Level06)
				{
                    scrbar.value = scrollvalues[(int)LevelEnum.Level06];
                    selectedIndex = (int)LevelEnum.Level06;
				}
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel07 && selectedIndex != (int)LevelEnum.Level07)
				{
                    scrbar.value = scrollvalues[(int)LevelEnum.Level07];
                    selectedIndex = (int)LevelEnum.Level07;
				}
                else if (EventSystem.current != null && selectedButton != null && EventSystem.current.currentSelectedGameObject == selectedButton.gameObject && selectedButton == uiBtnSelectLevel08 && selectedIndex != (int)LevelEnum.Level08)
				{
					scrbar.value = scrollvalues[(int)LevelEnum.Level08];
                    selectedIndex = (int)LevelEnum.Level08;
				}

				else if(EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
                {
                    // Focus tracking: when navigation moves focus to another Button,
                    // selectedButton follows. Trace: moving from level 2 to level 3 updates
                    // selectedButton in one frame, and in the next frame the branch above scrolls
                    // to level 3.
                    Button newSelectedButton = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
                    
					// A focused object without a Button component leaves selectedButton unchanged
					// unless it was still null.
					if(selectedButton == null || (newSelectedButton != null && newSelectedButton != selectedButton))
                    {
						selectedButton = newSelectedButton;
                    }
                }

                // on checke les inputs pour le retour
                if (player.GetButtonDown("UICancel") || Input.GetKeyDown(KeyCode.Escape))
                {
                    // si le bouton séléctionné est en haut
                    if (selectedButton == uiBtnSelectLevel01 || selectedButton == uiBtnSelectLevel02 || selectedButton == uiBtnSelectLevel03
                        || selectedButton == uiBtnSelectLevel04 || selectedButton == uiBtnSelectLevel05 || selectedButton == uiBtnSelectLevel06
                        || selectedButton == uiBtnSelectLevel07 || selectedButton == uiBtnSelectLevel08)
                    {
                        // ON FERME LE PANEL
                        uiSelectLevelPanel.gameObject.SetActive(false);
                        // on sélectionne le bouton suivant : soit le World/Tour en jeu, soit retour écran du jeu
                        if(Singleton<UIManager>.Instance.isMenuOpen)
                        {
                            // Cancel, from Rewired's UICancel or the Escape key, while a level
                            // button has focus closes the panel. Focus then goes to the world/tour
                            // button when the menu is open, otherwise to the end-of-stage select
                            // button.
                            if (EventSystem.current.currentSelectedGameObject != uiBtnCurrentWorldTour.gameObject)
                            {
                                uiBtnCurrentWorldTour.Select();
                                EventSystem.current.SetSelectedGameObject(uiBtnCurrentWorldTour.gameObject);
                            }
                        }
                        else if(EventSystem.current.currentSelectedGameObject != uiBtnEndStageSelectLevel.gameObject)
                        {
                            // Reached when the menu is not open.
                            uiBtnEndStageSelectLevel.Select();
                            EventSystem.current.SetSelectedGameObject(uiBtnEndStageSelectLevel.gameObject);
                        }
                    }
                    // si c'est un panel qui est ouvert
                    else
                    {
                        // on clique sur cancel
                        if (uiSelectLevel01OKCancelButtonsPanel.activeSelf)
                        {
                            // With focus anywhere else, cancel closes the first open confirmation,
                            // checked from Level01 upward, exactly as that panel's Cancel button
                            // would.
                            uiBtnSelectLevel01Cancel_onClick();
                        }
                        else if (uiSelectLevel02OKCancelButtonsPanel.activeSelf)
                        {
                            uiBtnSelectLevel02Cancel_onClick();
                        }
                        else if (uiSelectLevel03OKCancelButtonsPanel.activeSelf)
                        {
                            uiBtnSelectLevel03Cancel_onClick();
                        }
                        else if (uiSelectLevel04OKCancelButtonsPanel.activeSelf)
                        {
                            uiBtnSelectLevel04Cancel_onClick();
                        }
                        else if (uiSelectLevel05OKCancelButtonsPanel.activeSelf)
                        {
                            uiBtnSelectLevel05Cancel_onClick();
                        }
                        else if (uiSelectLevel06OKCancelButtonsPanel.activeSelf)
                        {
                            uiBtnSelectLevel06Cancel_onClick();
                        }
                        else if (uiSelectLevel07OKCancelButtonsPanel.activeSelf)
                        {
                            uiBtnSelectLevel07Cancel_onClick();
                        }
                        else if (uiSelectLevel08OKCancelButtonsPanel.activeSelf)
                        {
                            uiBtnSelectLevel08Cancel_onClick();
                        }
                    }
                }
            }
	}


	#endregion

}
}
