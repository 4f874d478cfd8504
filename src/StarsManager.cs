/*
 * Keeps the player's star balance and runs the arsenal shop, where stars buy weapon ammunition
 * packs and bonuses. Start waits for localization, assets, the loading screen and save data, then
 * reads the saved star count and loads the item icons from the sprites bundle. It then wires every
 * button and leaves all buy layouts and the shopping cart hidden before raising isInitialized.
 * Every item follows the same cycle: More and Less step a quantity that is held only as label
 * text, and the Buy button reclamps it and opens the cart with a localized summary. OK passes the
 * purchase to MunitionsManager or Deroulement, saves, and deducts the stars; Cancel only closes
 * the cart. Update keeps the selected button and the scroll position of the weapons or bonuses
 * panel in step while the cart is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.EventSystems;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public class StarsManager : Singleton<StarsManager>
    {

        #region Properties

        #region variables data

        /// <summary>
        /// Star balance that every price check reads. Apart from the initial load in Start, it
        /// changes only through AddStars and SubstractStars, and both refresh the labels through
        /// MajStarsTxt.
        /// </summary>
        private int nbStars;

        #endregion

        #region variables : UI Stars

        //panels
        public TextMeshProUGUI uiTxtNbTotalEtoiles;
        /// <summary>
        /// Second label that MajStarsTxt fills with a copy of uiTxtNbTotalEtoiles' text, so the two
        /// always show the same number.
        /// </summary>
        public TextMeshProUGUI uiTxtNbTotalEtoiles_surligne;
        /// <summary>
        /// MajStarsTxt asks this fitter to redo its horizontal layout after each balance change, so
        /// the counter's box matches the new number of digits.
        /// </summary>
        public ContentSizeFitter uiTxtNbTotalEtoilesFitter;

        #endregion

        #region variables : arsenal

        //panels
        public ArsenalToggleButtonsGroup togglebuttonsgroup;
        /// <summary>
        /// This button and uiBtnEndLevelArsenalPanel both open the same arsenal panel through
        /// uiBtnArsenalPanel_onClick.
        /// </summary>
        public Button uiBtnArsenalPanel;
        public Button uiBtnEndLevelArsenalPanel;
        public GameObject uiArsenalPanel;
        public Button uiBtnCloseArsenalPanel;
        /// <summary>
        /// uiBonusesPanel and uiWeaponsPanel are only read in this class: Update checks which one
        /// is active to decide which scroll and selection state to manage.
        /// </summary>
        public GameObject uiBonusesPanel;
        public GameObject uiWeaponsPanel;

        //Object002
        public Text uiTxtNbObject002ToBuy;
        /// <summary>
        /// uiTxtNbObject002ToBuy is the only place the chosen amount is stored. Every More, Less,
        /// Buy and OK handler parses it back from text, and the price label shows the stars that
        /// amount costs.
        /// </summary>
        public Text uiTxtPriceObject002ToBuy;
        public Button uiBtnMoreObject002;
        public Button uiBtnLessObject002;
        /// <summary>
        /// The Buy button opens the cart. Its interactable flag is recomputed from the balance by
        /// ResetAllObjectsToBuyValues and by each step handler.
        /// </summary>
        public Button uiBtnBuyObject002;
        /// <summary>
        /// OK is wired to BuyObject002 and Cancel to uiBtnCancelBuyObject002_onClick. Keyboard or
        /// controller focus moves to OK when the cart opens for this item.
        /// </summary>
        public Button uiBtnOKBuyObject002;
        public Button uiBtnCancelBuyObject002;

        //Object003
        public Text uiTxtNbObject003ToBuy;
        /// <summary>
        /// Same widget set for Object003, which is sold in 100-unit packs at OBJECT003_UNIT_PRICE
        /// per pack and capped against MunitionsManager.nbMunitions003.
        /// </summary>
        public Text uiTxtPriceObject003ToBuy;
        public Button uiBtnMoreObject003;
        public Button uiBtnLessObject003;
        public Button uiBtnBuyObject003;
        public Button uiBtnOKBuyObject003;
        public Button uiBtnCancelBuyObject003;

        //Object004
        public Text uiTxtNbObject004ToBuy;
        /// <summary>
        /// Object004 widgets: 20-unit packs at OBJECT004_UNIT_PRICE per pack, capped against
        /// nbMunitions004.
        /// </summary>
        public Text uiTxtPriceObject004ToBuy;
        public Button uiBtnMoreObject004;
        public Button uiBtnLessObject004;
        public Button uiBtnBuyObject004;
        public Button uiBtnOKBuyObject004;
        public Button uiBtnCancelBuyObject004;

        //Object005
        public Text uiTxtNbObject005ToBuy;
        /// <summary>
        /// Object005 widgets: 5-unit packs at OBJECT005_UNIT_PRICE per pack, capped against
        /// nbMunitions005.
        /// </summary>
        public Text uiTxtPriceObject005ToBuy;
        public Button uiBtnMoreObject005;
        public Button uiBtnLessObject005;
        public Button uiBtnBuyObject005;
        public Button uiBtnOKBuyObject005;
        public Button uiBtnCancelBuyObject005;

        //Object006
        public Text uiTxtNbObject006ToBuy;
        /// <summary>
        /// Object006 widgets: 5-unit packs, but the cap reads MunitionsManager.nbBombPackantes and
        /// the purchase goes to ArmeEnum.Arme_BombPackante.
        /// </summary>
        public Text uiTxtPriceObject006ToBuy;
        public Button uiBtnMoreObject006;
        public Button uiBtnLessObject006;
        public Button uiBtnBuyObject006;
        public Button uiBtnOKBuyObject006;
        public Button uiBtnCancelBuyObject006;

        //Bonus001
        public Text uiTxtNbBonus001ToBuy;
        /// <summary>
        /// Bonus001 widgets: the quantity moves one unit at a time, capped at 99 minus the count
        /// held by Deroulement.nbBonus1.
        /// </summary>
        public Text uiTxtPriceBonus001ToBuy;
        public Button uiBtnMoreBonus001;
        public Button uiBtnLessBonus001;
        public Button uiBtnBuyBonus001;
        public Button uiBtnOKBuyBonus001;
        public Button uiBtnCancelBuyBonus001;

        //Bonus002
        public Text uiTxtNbBonus002ToBuy;
        /// <summary>
        /// Bonus002 widgets, capped against Deroulement.nbBonus2.
        /// </summary>
        public Text uiTxtPriceBonus002ToBuy;
        public Button uiBtnMoreBonus002;
        public Button uiBtnLessBonus002;
        public Button uiBtnBuyBonus002;
        public Button uiBtnOKBuyBonus002;
        public Button uiBtnCancelBuyBonus002;

        //Bonus003
        public Text uiTxtNbBonus003ToBuy;
        /// <summary>
        /// Bonus003 widgets, capped against Deroulement.nbBonus3.
        /// </summary>
        public Text uiTxtPriceBonus003ToBuy;
        public Button uiBtnMoreBonus003;
        public Button uiBtnLessBonus003;
        public Button uiBtnBuyBonus003;
        public Button uiBtnOKBuyBonus003;
        public Button uiBtnCancelBuyBonus003;

        //Bonus004
        public Text uiTxtNbBonus004ToBuy;
        /// <summary>
        /// Bonus004 widgets, capped against Deroulement.nbBonus4.
        /// </summary>
        public Text uiTxtPriceBonus004ToBuy;
        public Button uiBtnMoreBonus004;
        public Button uiBtnLessBonus004;
        public Button uiBtnBuyBonus004;
        public Button uiBtnOKBuyBonus004;
        public Button uiBtnCancelBuyBonus004;

        //variante:shopping cart
        public GameObject uiShoppingCartPanel;
        /// <summary>
        /// Receives the localized purchase summary that each Buy click handler builds just before
        /// it shows uiShoppingCartPanel.
        /// </summary>
        public Text uiTxtShoppingCart;

        //settings
        //weapons
        private const int OBJECT002_UNIT_PRICE = 16;
        /// <summary>
        /// Weapon prices are per pack, not per unit: Object002 costs 16 stars per 200 units,
        /// Object003 24 per 100, Object004 32 per 20, and Object005 and Object006 24 per 5.
        /// </summary>
        private const int OBJECT003_UNIT_PRICE = 24;
        private const int OBJECT004_UNIT_PRICE = 32;
        private const int OBJECT005_UNIT_PRICE = 24;
        private const int OBJECT006_UNIT_PRICE = 24;
        //bonuses
        private const int BONUS001_UNIT_PRICE = 8;
        /// <summary>
        /// Bonuses are sold one at a time, so these are true unit prices. For example, 3 of
        /// Bonus002 cost 3 × 40 = 120 stars.
        /// </summary>
        private const int BONUS002_UNIT_PRICE = 40;
        private const int BONUS003_UNIT_PRICE = 32;
        private const int BONUS004_UNIT_PRICE = 24;

        //weapons layouts
        public GameObject Object002ButtonsLayout;
        /// <summary>
        /// Start hides all nine layouts. After that, only DisplayCorrectBuyButtonsLayoutAndImage
        /// changes them, and every call in this class passes at most one true flag, so at most one
        /// layout is visible.
        /// </summary>
        public GameObject Object003ButtonsLayout;
        public GameObject Object004ButtonsLayout;
        public GameObject Object005ButtonsLayout;
        public GameObject Object006ButtonsLayout;

        //bonuses layouts
        public GameObject Bonus001ButtonsLayout;
        public GameObject Bonus002ButtonsLayout;
        public GameObject Bonus003ButtonsLayout;
        public GameObject Bonus004ButtonsLayout;

        //shopping cart icon layout
        public Image uiImgObjectToBuy;

        //weapons icons
        private Sprite arme002_icon;
        /// <summary>
        /// Icons are fetched from the sprites asset bundle in Start and swapped into
        /// uiImgObjectToBuy when the cart opens. They stay null until Start has finished loading
        /// them.
        /// </summary>
        private Sprite arme003_icon;
        private Sprite arme004_icon;
        private Sprite arme005_icon;
        private Sprite armebombepackante_icon;
        //bonuses icons
        private Sprite bonus001_icon;
        private Sprite bonus002_icon;
        private Sprite bonus003_icon;
        private Sprite bonus004_icon;
        #endregion

        #region variables: scroll

        //gestion scr weapons panel
        public Scrollbar scrbarWeaponsPanel;
        /// <summary>
        /// Scrollbar value for each weapons row. Update indexes it 0 to 4 for Object002 to
        /// Object006, so the array must keep one entry per row checked there.
        /// </summary>
        private float[] scrollvaluesWeaponsPanel = new float[] { 0, 0.3f, 0.5f, 0.7f, 1 };
        //retenir index && precedent selectedgameobject
        private int selectedIndexWeaponsPanel;
        /// <summary>
        /// selectedIndexWeaponsPanel starts at 0, so the first selection of an Object002 button
        /// does not move the scrollbar. selectedButtonWeaponsPanel is the button Update last saw
        /// selected; null means focus may be restored from lastSelectedButtonBeforeShoppingCart.
        /// </summary>
        private Button selectedButtonWeaponsPanel;

        //gestion scr bonuses panel
        public Scrollbar scrbarBonusesPanel;
        /// <summary>
        /// Bonus rows use four positions, indexed 0 to 3 for Bonus001 to Bonus004.
        /// </summary>
        private float[] scrollvaluesBonusesPanel = new float[] { 0, 0.3f, 0.6f, 1 };
        //retenir index && precedent selectedgameobject
        private int selectedIndexBonusesPanel;
        /// <summary>
        /// Index and tracked button for the bonuses panel. They play the same roles as the weapons
        /// pair but are kept separately, so each panel remembers its own row.
        /// </summary>
        private Button selectedButtonBonusesPanel;

        #endregion

        /// <summary>
        /// Second balance label; MajStarsTxt writes the raw nbStars here as well.
        /// </summary>
        public Text uiTxtStarsLeft;

        /// <summary>
        /// Set only at the very end of Start, after icons, listeners and default values are in
        /// place, so other components can poll it before using the shop.
        /// </summary>
        internal bool isInitialized = false;

        /// <summary>
        /// Buy button that opened the shopping cart. OK and Cancel clear it. Otherwise it stays
        /// set, and Update uses it to return focus when the cart was closed by other means, such as
        /// the arsenal open or close handlers.
        /// </summary>
        private Button lastSelectedButtonBeforeShoppingCart;

        #endregion

        #region Methods

        /// <summary>
        /// Tells the loading screen how many progress units Start reports. Start calls
        /// ProgressOnLoad(2) three times, and 3 × 2 = 6, so this value must change if those calls
        /// change.
        /// </summary>
        internal int GetInitialLoadingEventsNumber()
        {
            return 6;
        }

        /// <summary>
        /// Runs as a coroutine so it can wait for other singletons and for asynchronous asset
        /// loads. Until it reaches the end, no button has a listener and isInitialized stays false.
        /// </summary>
        private IEnumerator Start()
        {
            //attendre le LoadingScreen, les assets, la localisation et la sauvegarde
            yield return new WaitUntil(() => LocalizationManager.Instance.GetIsReady() && AssetsLoadingHelper.Instance.isInitialized && LoadingScreen.Instance.isInitialized && SavedGameManager.Instance.isInitialized);

            // A null saved game falls back to zero stars instead of failing, and the labels are
            // refreshed either way.
            var lastRestoredSavedGame = SavedGameManager.Instance.GetLastRestoredSavedGame();
            if (lastRestoredSavedGame != null)
            {
                nbStars = lastRestoredSavedGame.nbStars;
            } else
            {
                nbStars = 0;//default value if error with loaded saved game
            }
            MajStarsTxt();

            // Each icon is requested by its lowercased enum name. All five weapon requests run
            // together, and the coroutine resumes only once every one reports isDone.
            var spritesBundle = AssetsLoadingHelper.Instance.GetLoadedAssetBundle(AssetsBundlesEnum.sprites);
            var arme002_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(ArmeEnum.Arme_002.ToString().ToLowerInvariant());
            var arme003_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(ArmeEnum.Arme_003.ToString().ToLowerInvariant());
            var arme004_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(ArmeEnum.Arme_004.ToString().ToLowerInvariant());
            var arme005_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(ArmeEnum.Arme_005.ToString().ToLowerInvariant());
            var armebombepackante_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(ArmeEnum.Arme_BombPackante.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => arme002_iconRQ.isDone && arme003_iconRQ.isDone && arme004_iconRQ.isDone && arme005_iconRQ.isDone && armebombepackante_iconRQ.isDone);
                
            // The `as` cast leaves a field null if a request returned no asset or a non-Sprite
            // asset; the cart image would then be set to null for that item.
            arme002_icon = arme002_iconRQ.asset as Sprite;
            arme003_icon = arme003_iconRQ.asset as Sprite;
            arme004_icon = arme004_iconRQ.asset as Sprite;
            arme005_icon = arme005_iconRQ.asset as Sprite;
            armebombepackante_icon = armebombepackante_iconRQ.asset as Sprite;

            // Bonus icons load in a second batch, started only after the weapon batch is finished.
            var bonus001_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(BonusEnum.Bonus_001.ToString().ToLowerInvariant());
            var bonus002_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(BonusEnum.Bonus_002.ToString().ToLowerInvariant());
            var bonus003_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(BonusEnum.Bonus_003.ToString().ToLowerInvariant());
            var bonus004_iconRQ = spritesBundle.LoadAssetAsync<Sprite>(BonusEnum.Bonus_004.ToString().ToLowerInvariant());
            yield return new WaitUntil(() => bonus001_iconRQ.isDone && bonus002_iconRQ.isDone && bonus003_iconRQ.isDone && bonus004_iconRQ.isDone);

            bonus001_icon = bonus001_iconRQ.asset as Sprite;
            bonus002_icon = bonus002_iconRQ.asset as Sprite;
            bonus003_icon = bonus003_iconRQ.asset as Sprite;
            bonus004_icon = bonus004_iconRQ.asset as Sprite;

            // First of three progress reports of 2 units each, matching the total that
            // GetInitialLoadingEventsNumber announces.
            LoadingScreen.Instance.ProgressOnLoad(2);

            #region events Buttons Arsenal

            // AddListener stacks handlers instead of replacing them. Unity calls Start once per
            // instance, so each button gets exactly one listener here. Both arsenal-opening
            // buttons share one handler.
            uiBtnArsenalPanel.onClick.AddListener(uiBtnArsenalPanel_onClick);
            uiBtnEndLevelArsenalPanel.onClick.AddListener(uiBtnArsenalPanel_onClick);
            uiBtnCloseArsenalPanel.onClick.AddListener(uiBtnCloseArsenalPanel_onClick);

            //obj002

            uiBtnMoreObject002.onClick.AddListener(MoreObject002ToBuy);
            uiBtnLessObject002.onClick.AddListener(LessObject002ToBuy);
            uiBtnBuyObject002.onClick.AddListener(uiBtnBuyObject002_onClick);

            // For each item, OK completes the purchase and Cancel only closes the cart. Both are
            // wired now, although they matter only after the Buy handler has opened the cart.
            uiBtnOKBuyObject002.onClick.AddListener(BuyObject002);
            uiBtnCancelBuyObject002.onClick.AddListener(uiBtnCancelBuyObject002_onClick);

            //obj003

            uiBtnMoreObject003.onClick.AddListener(MoreObject003ToBuy);
            uiBtnLessObject003.onClick.AddListener(LessObject003ToBuy);
            uiBtnBuyObject003.onClick.AddListener(uiBtnBuyObject003_onClick);

            uiBtnOKBuyObject003.onClick.AddListener(BuyObject003);
            uiBtnCancelBuyObject003.onClick.AddListener(uiBtnCancelBuyObject003_onClick);

            //obj004

            uiBtnMoreObject004.onClick.AddListener(MoreObject004ToBuy);
            uiBtnLessObject004.onClick.AddListener(LessObject004ToBuy);
            uiBtnBuyObject004.onClick.AddListener(uiBtnBuyObject004_onClick);

            uiBtnOKBuyObject004.onClick.AddListener(BuyObject004);
            uiBtnCancelBuyObject004.onClick.AddListener(uiBtnCancelBuyObject004_onClick);

            //obj005

            uiBtnMoreObject005.onClick.AddListener(MoreObject005ToBuy);
            uiBtnLessObject005.onClick.AddListener(LessObject005ToBuy);
            uiBtnBuyObject005.onClick.AddListener(uiBtnBuyObject005_onClick);

            uiBtnOKBuyObject005.onClick.AddListener(BuyObject005);
            uiBtnCancelBuyObject005.onClick.AddListener(uiBtnCancelBuyObject005_onClick);

            //obj006

            uiBtnMoreObject006.onClick.AddListener(MoreObject006ToBuy);
            uiBtnLessObject006.onClick.AddListener(LessObject006ToBuy);
            uiBtnBuyObject006.onClick.AddListener(uiBtnBuyObject006_onClick);

            uiBtnOKBuyObject006.onClick.AddListener(BuyObject006);
            uiBtnCancelBuyObject006.onClick.AddListener(uiBtnCancelBuyObject006_onClick);

            ////////////////
            //bonuses
            //bonus001

            uiBtnMoreBonus001.onClick.AddListener(MoreBonus001ToBuy);
            // Bonus buttons follow the weapon pattern exactly. The only difference is that
            // BuyBonusNNN hands the count to Deroulement instead of MunitionsManager.
            uiBtnLessBonus001.onClick.AddListener(LessBonus001ToBuy);
            uiBtnBuyBonus001.onClick.AddListener(uiBtnBuyBonus001_onClick);

            uiBtnOKBuyBonus001.onClick.AddListener(BuyBonus001);
            uiBtnCancelBuyBonus001.onClick.AddListener(uiBtnCancelBuyBonus001_onClick);

            //bonus002

            uiBtnMoreBonus002.onClick.AddListener(MoreBonus002ToBuy);
            uiBtnLessBonus002.onClick.AddListener(LessBonus002ToBuy);
            uiBtnBuyBonus002.onClick.AddListener(uiBtnBuyBonus002_onClick);

            uiBtnOKBuyBonus002.onClick.AddListener(BuyBonus002);
            uiBtnCancelBuyBonus002.onClick.AddListener(uiBtnCancelBuyBonus002_onClick);

            //bonus003

            uiBtnMoreBonus003.onClick.AddListener(MoreBonus003ToBuy);
            uiBtnLessBonus003.onClick.AddListener(LessBonus003ToBuy);
            uiBtnBuyBonus003.onClick.AddListener(uiBtnBuyBonus003_onClick);

            uiBtnOKBuyBonus003.onClick.AddListener(BuyBonus003);
            uiBtnCancelBuyBonus003.onClick.AddListener(uiBtnCancelBuyBonus003_onClick);

            //bonus004

            uiBtnMoreBonus004.onClick.AddListener(MoreBonus004ToBuy);
            uiBtnLessBonus004.onClick.AddListener(LessBonus004ToBuy);
            uiBtnBuyBonus004.onClick.AddListener(uiBtnBuyBonus004_onClick);

            uiBtnOKBuyBonus004.onClick.AddListener(BuyBonus004);
            uiBtnCancelBuyBonus004.onClick.AddListener(uiBtnCancelBuyBonus004_onClick);

            #endregion

            // Second progress report, sent once every listener is attached.
            LoadingScreen.Instance.ProgressOnLoad(2);

            //mise en place des valeurs a acheter (on touche plus au nb a bouger)
            ResetAllObjectsToBuyValues();
            // Third report, sent after ResetAllObjectsToBuyValues has written default quantities
            // and prices and set each Buy button's interactable state from the loaded balance.
            LoadingScreen.Instance.ProgressOnLoad(2);

            //init : hiding buy buttons (must be activated when BuyClick, must be deactivated when OK/Cancel)
            Object002ButtonsLayout.gameObject.SetActive(false);
            // All nine item layouts start hidden. From here on, only
            // DisplayCorrectBuyButtonsLayoutAndImage shows one, when its Buy button opens the
            // cart.
            Object003ButtonsLayout.gameObject.SetActive(false);
            Object004ButtonsLayout.gameObject.SetActive(false);
            Object005ButtonsLayout.gameObject.SetActive(false);
            Object006ButtonsLayout.gameObject.SetActive(false);

            Bonus001ButtonsLayout.gameObject.SetActive(false);
            Bonus002ButtonsLayout.gameObject.SetActive(false);
            Bonus003ButtonsLayout.gameObject.SetActive(false);
            Bonus004ButtonsLayout.gameObject.SetActive(false);

            //shopping cart hide
            uiShoppingCartPanel.gameObject.SetActive(false);

            // Raised last, so nothing that waits on it can see half-wired buttons or icons that
            // have not loaded.
            isInitialized = true;
        }

        /// <summary> Ajout d'étoile et affichage text </summary>
        /// <param name="nb"> nb d'étoile à ajouter </param>
        /// <param name="level"> level en cours </param>
        internal void AddStars(int nb, int level = 1)
        {
            // Zero or negative amounts are ignored entirely, including the label refresh.
            if (nb > 0)
            {
                // Saturating add: the headroom int.MaxValue − nbStars is compared first so the sum
                // cannot wrap. Example: nbStars = int.MaxValue − 10 and nb = 15 give headroom 10,
                // which is not greater than 15, so the balance becomes int.MaxValue. When nb
                // equals the headroom, the else branch also lands on int.MaxValue, the same value
                // the addition would give.
                if (int.MaxValue - nbStars > nb)
                {
                    nbStars += nb;
                }
                else
                {
                    nbStars = int.MaxValue;
                }

                MajStarsTxt();
            }
        }

        /// <summary>
        /// vérif : Effectue la soustraction seulement si la banque est plus grande que le montant à soustraire
        /// </summary>
        /// <param name="nb"> Le nombre à soustraire</param>
        /// <returns>si soustraction effectué</returns>
        internal bool SubstractStars(int nb)
        {
            //si soustraction possible, on soustrait (sinon on touche pas)
            var canSubtract = nb <= nbStars;
            // When the balance is too small it is left untouched and false is returned; for
            // example, 20 stars and nb = 24. A zero amount passes and only refreshes the labels.
            if (canSubtract)
            {
                nbStars -= nb;
                MajStarsTxt();
            }
            return canSubtract;
        }

        /// <summary>
        /// Read-only access for other components. The balance itself changes only through Start,
        /// AddStars and SubstractStars.
        /// </summary>
        internal int GetNbStars()
        {
            return nbStars;
        }

        /// <summary>Mise à jour du text still label env haut droite concernant les étoiles. </summary>
        private void MajStarsTxt()
        {
            // The custom format "0" writes the integer with no group separators, so 1500 shows as
            // 1500 and not 1,500.
            uiTxtNbTotalEtoiles.text = string.Format("{0}", GetNbStars().ToString("0"));
            // Copies the text instead of formatting again, so the two labels cannot disagree.
            uiTxtNbTotalEtoiles_surligne.text = uiTxtNbTotalEtoiles.text;
            // Makes the fitter resize now instead of at the next layout pass, so the box follows
            // the new text width in the same frame.
            uiTxtNbTotalEtoilesFitter.SetLayoutHorizontal();
            
            // Composite formatting of an int gives the same digits as the "0" format above.
            uiTxtStarsLeft.text = string.Format("{0}", nbStars);
        }

        #endregion

        #region METHODS arsenal

        /// <summary>
        /// Hides the cart before the panel, so a pending purchase is dropped without charging
        /// stars. lastSelectedButtonBeforeShoppingCart is left set, and Update uses it to return
        /// focus to that Buy button the next time the panel shows with the cart closed.
        /// </summary>
        private void uiBtnCloseArsenalPanel_onClick()
        {
            //hidding shopping cart (priority clic utilisateur)
            uiShoppingCartPanel.gameObject.SetActive(false);
            //hide arsenal
            uiArsenalPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opening hides any leftover cart, shows the panel, and resets every quantity to its
        /// default. Amounts chosen before the panel was closed are therefore lost, and each Buy
        /// button's state is recomputed from the current balance before the toggle group is told
        /// that the panel opened.
        /// </summary>
        private void uiBtnArsenalPanel_onClick()
        {
            //hidding potential shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            //show arsenal
            uiArsenalPanel.gameObject.SetActive(true);
            //MAJ valeurs
            Singleton<StarsManager>.Instance.ResetAllObjectsToBuyValues();

            //ToggleZone panels
            togglebuttonsgroup.OnPanelOpen();
        }

        #region handle methods ObjectsToBuy values

        /// <summary>
        /// Mise en place de toutes les valeurs des objets à acheter (armes + bonus), in text format. (pour mise a jour avant affichage arsenal ou validation)
        /// </summary>
        internal void ResetAllObjectsToBuyValues()
        {
            //obj002 reset
            uiTxtNbObject002ToBuy.text = Constantes.ARME002_LOAD_QTY.ToString();
            // Quantities go back to the default load sizes from Constantes. The price label shows
            // one pack's price, and each Buy button is enabled when the balance covers one pack.
            // Example: with 20 stars, Object002 (16 per pack) is enabled and Object003 (24 per
            // pack) is not.
            uiTxtPriceObject002ToBuy.text = OBJECT002_UNIT_PRICE.ToString();
            // This test does not check the stock cap, so a Buy button can be enabled here and then
            // disable itself on click if the reclamp leaves no whole pack.
            uiBtnBuyObject002.interactable = nbStars >= OBJECT002_UNIT_PRICE;
            //obj003 reset
            uiTxtNbObject003ToBuy.text = Constantes.ARME003_LOAD_QTY.ToString();
            uiTxtPriceObject003ToBuy.text = OBJECT003_UNIT_PRICE.ToString();
            uiBtnBuyObject003.interactable = nbStars >= OBJECT003_UNIT_PRICE;
            //obj004 reset
            uiTxtNbObject004ToBuy.text = Constantes.ARME004_LOAD_QTY.ToString();
            uiTxtPriceObject004ToBuy.text = OBJECT004_UNIT_PRICE.ToString();
            uiBtnBuyObject004.interactable = nbStars >= OBJECT004_UNIT_PRICE;
            //obj005 reset
            uiTxtNbObject005ToBuy.text = Constantes.ARME005_LOAD_QTY.ToString();
            uiTxtPriceObject005ToBuy.text = OBJECT005_UNIT_PRICE.ToString();
            uiBtnBuyObject005.interactable = nbStars >= OBJECT005_UNIT_PRICE;
            //obj006 reset
            uiTxtNbObject006ToBuy.text = Constantes.ARMEBOMBPACKANTE_LOAD_QTY.ToString();
            uiTxtPriceObject006ToBuy.text = OBJECT006_UNIT_PRICE.ToString();
            uiBtnBuyObject006.interactable = nbStars >= OBJECT006_UNIT_PRICE;

            //bonus001
            uiTxtNbBonus001ToBuy.text = 1.ToString();
            // Bonuses always restart at a quantity of 1, so the displayed price equals the unit
            // price. For example, Bonus002 shows 40 and needs at least 40 stars to be enabled.
            uiTxtPriceBonus001ToBuy.text = BONUS001_UNIT_PRICE.ToString();
            uiBtnBuyBonus001.interactable = nbStars >= BONUS001_UNIT_PRICE;

            //bonus002
            uiTxtNbBonus002ToBuy.text = 1.ToString();
            uiTxtPriceBonus002ToBuy.text = BONUS002_UNIT_PRICE.ToString();
            uiBtnBuyBonus002.interactable = nbStars >= BONUS002_UNIT_PRICE;

            //bonus003
            uiTxtNbBonus003ToBuy.text = 1.ToString();
            uiTxtPriceBonus003ToBuy.text = BONUS003_UNIT_PRICE.ToString();
            uiBtnBuyBonus003.interactable = nbStars >= BONUS003_UNIT_PRICE;

            //bonus004
            uiTxtNbBonus004ToBuy.text = 1.ToString();
            uiTxtPriceBonus004ToBuy.text = BONUS004_UNIT_PRICE.ToString();
            uiBtnBuyBonus004.interactable = nbStars >= BONUS004_UNIT_PRICE;
        }

        /// <summary>
        /// Makes appropriate buttons layout for buy X objects VISIBLE, and make icons sprite to appropriate sprites reference, only for the specified X object type (all others are hidden).
        /// </summary>
        /// <param name="object002"></param>
        /// <param name="object003"></param>
        /// <param name="object004"></param>
        /// <param name="object005"></param>
        /// <param name="object006"></param>
        private void DisplayCorrectBuyButtonsLayoutAndImage(bool object002, bool object003, bool object004, bool object005, bool object006, bool bonus001, bool bonus002, bool bonus003, bool bonus004)
        {
            //buttons + text layouts
            Object002ButtonsLayout.gameObject.SetActive(object002);
            // Each layout follows its own flag, so passing all false hides every layout. The shop
            // calls this with exactly one true flag when the cart opens and with all false when
            // the cart closes.
            Object003ButtonsLayout.gameObject.SetActive(object003);
            Object004ButtonsLayout.gameObject.SetActive(object004);
            Object005ButtonsLayout.gameObject.SetActive(object005);
            Object006ButtonsLayout.gameObject.SetActive(object006);

            // Bonus layouts follow the same rule as the weapon layouts.
            Bonus001ButtonsLayout.gameObject.SetActive(bonus001);
            Bonus002ButtonsLayout.gameObject.SetActive(bonus002);
            Bonus003ButtonsLayout.gameObject.SetActive(bonus003);
            Bonus004ButtonsLayout.gameObject.SetActive(bonus004);

            //Layout object img from prefab sprites
            if (object002)
            {
                // Only the first true flag, in weapons-then-bonuses order, chooses the cart image.
                // The sprite is reassigned unless the image already holds one whose name equals
                // the enum name. With all flags false, no branch runs and the image keeps its last
                // sprite.
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, ArmeEnum.Arme_002.ToString()))
                {
                    uiImgObjectToBuy.sprite = arme002_icon;
                }
            }
            else if (object003)
            {
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, ArmeEnum.Arme_003.ToString()))
                {
                    uiImgObjectToBuy.sprite = arme003_icon;
                }
            }
            else if (object004)
            {
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, ArmeEnum.Arme_004.ToString()))
                {
                    uiImgObjectToBuy.sprite = arme004_icon;
                }
            }
            else if (object005)
            {
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, ArmeEnum.Arme_005.ToString()))
                {
                    uiImgObjectToBuy.sprite = arme005_icon;
                }
            }
            else if (object006)
            {
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, ArmeEnum.Arme_BombPackante.ToString()))
                {
                    uiImgObjectToBuy.sprite = armebombepackante_icon;
                }
            }
            //Layout bonus img from prefab sprites
            else if (bonus001)
            {
                // Bonus branches repeat the same name test against BonusEnum names and assign the
                // matching bonus icon.
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, BonusEnum.Bonus_001.ToString()))
                {
                    uiImgObjectToBuy.sprite = bonus001_icon;
                }
            }
            else if (bonus002)
            {
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, BonusEnum.Bonus_002.ToString()))
                {
                    uiImgObjectToBuy.sprite = bonus002_icon;
                }
            }
            else if (bonus003)
            {
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, BonusEnum.Bonus_003.ToString()))
                {
                    uiImgObjectToBuy.sprite = bonus003_icon;
                }
            }
            else if (bonus004)
            {
                if (uiImgObjectToBuy.sprite == null || !string.Equals(uiImgObjectToBuy.sprite.name, BonusEnum.Bonus_004.ToString()))
                {
                    uiImgObjectToBuy.sprite = bonus004_icon;
                }
            }
        }

        #endregion

        #region events listeners TO BUY

        #region OBJECT002

        /// <summary>
        /// Adds one 200-unit pack. xUsableLimit is the smaller of what the balance buys (whole
        /// packs × 200) and the room left under 999 units. Example: 50 stars and 300 held give
        /// min(3 × 200, 699) = 600, so the amount goes 200 → 400 → 600 and then stays at 600.
        /// </summary>
        private void MoreObject002ToBuy()
        {
            //actuel count = pas de 200 (chaque object 2 multiple de 200)
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT002_UNIT_PRICE)*(200) , 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions002);
            
            int xToBuy = 0;
            int xMultToBuy = 0;
            // If the label does not parse, xMultToBuy stays 0, so the label is reset to 0 and the
            // Buy button is disabled.
            if (int.TryParse(uiTxtNbObject002ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 200;
                // One pack is added and the result is clamped to whole packs under the cap. With
                // nothing held the cap is at most 999, and 999 / 200 = 4, so the quantity never goes past 800 units.
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit / 200);
            }
            
            // Writing the pack count × 200 back turns the label into a multiple of 200. The other
            // handlers depend on this when they divide by 200 again.
            uiTxtNbObject002ToBuy.text = (xMultToBuy * 200).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT002_UNIT_PRICE;
            uiTxtPriceObject002ToBuy.text = string.Format("{0}", xCurrentTotal);

            // The clamp already keeps the total within the balance, so the nbStars check is a
            // second guard. A zero total, when no whole pack fits, disables Buy.
            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject002.interactable = true;
            }
            else
            {
                uiBtnBuyObject002.interactable = false;
            }
        }

        /// <summary>
        /// Removes one pack, never going below 0. The same upper clamp also pulls down an amount
        /// that has become too large. Example: 800 shown with only 40 stars gives 4 − 1 = 3 packs,
        /// clamped to 40 / 16 = 2, so the label becomes 400.
        /// </summary>
        private void LessObject002ToBuy()
        {
            //actuel count = pas de 200 (chaque object 2 multiple de 200)
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT002_UNIT_PRICE) * (200), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions002);
            
            int xToBuy = 0;
            int xMultToBuy = 0;
            if (int.TryParse(uiTxtNbObject002ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 200;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit / 200);
            }

            uiTxtNbObject002ToBuy.text = (xMultToBuy * 200).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT002_UNIT_PRICE;
            uiTxtPriceObject002ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject002.interactable = true;
            }
            else
            {
                uiBtnBuyObject002.interactable = false;
            }
        }

        /// <summary>
        /// Reclamps the shown amount against the current balance and stock before showing anything.
        /// It opens the cart only for a positive, affordable total; otherwise it disables the Buy
        /// button and no cart appears.
        /// </summary>
        private void uiBtnBuyObject002_onClick()
        {
            //actuel count = pas de 200 (chaque object 2 multiple de 200)
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT002_UNIT_PRICE) * (200), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions002);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject002ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 200;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit/200);
            }

            uiTxtNbObject002ToBuy.text = (xMultToBuy * 200).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT002_UNIT_PRICE;
            uiTxtPriceObject002ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;

                //pluralize
                string xToBuyS = string.Empty;
                // Suffixes come from the value parsed from the label and from the remaining stars.
                // Only values above 1 get an "s", so 0 and 1 stay singular.
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }
                
                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                // The localized template receives, in order: the quantity, its suffix, the total
                // price, the remaining stars and their suffix. Example: 400 units for 32 stars
                // from a balance of 50 passes 400, "s", 32, 18, "s".
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(true, false, false, false, false, false, false, false, false);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyObject002;
                // Clearing the selection first makes the next call a real change, so the OK button
                // gets its select event even if the EventSystem already pointed at it.
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyObject002.gameObject);
                uiBtnOKBuyObject002.Select();
                // Nulling the tracked weapons button lets Update restore focus from
                // lastSelectedButtonBeforeShoppingCart if the cart is later closed without OK or
                // Cancel.
                selectedButtonWeaponsPanel = null;
            }
            else
            {
                // Reached when the reclamped total is zero. For example, with 800 or more units
                // held, 999 − 800 = 199 leaves no whole pack; a balance under 16 has the same
                // effect.
                uiBtnBuyObject002.interactable = false;
            }
        }

        /// <summary>
        /// Closes the cart without touching stars or stock and returns focus to this item's Buy
        /// button. Because that button is recorded as tracked, Update's restore step does not run.
        /// </summary>
        private void uiBtnCancelBuyObject002_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject002.gameObject);
            uiBtnBuyObject002.Select();
            selectedButtonWeaponsPanel = uiBtnBuyObject002;
        }

        /// <summary>
        /// Confirms the purchase using a fresh reclamp, so an amount made stale by other changes is
        /// cut down before anything is added or charged. Ammunition is added and the save coroutine
        /// is started before SubstractStars deducts the same total.
        /// </summary>
        private void BuyObject002()
        {
            //actuel count = pas de 200 (chaque object 2 multiple de 200)
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT002_UNIT_PRICE) * (200), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions002);
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject002ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 200;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit/200);
            }
            var xCurrentTotal = (xMultToBuy) * OBJECT002_UNIT_PRICE;

            Singleton<MunitionsManager>.Instance.AddMunitions(ArmeEnum.Arme_002, xMultToBuy * 200);
            // Started on SavedGameManager's own instance by method name. nameof keeps the string
            // matching SaveAvancement if the method is renamed.
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true

            // ResetAllObjectsToBuyValues has already restored default amounts and refreshed the
            // Buy states. This step hides every layout; the cart closes next, and focus goes back
            // to this item's Buy button.
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject002.gameObject);
            uiBtnBuyObject002.Select();

            selectedButtonWeaponsPanel = uiBtnBuyObject002;
        }

        #endregion

        #region OBJECT003

        /// <summary>
        /// Same stepping as Object002, but in 100-unit packs at 24 stars. Example: 100 stars and
        /// 950 held give min((100 / 24) × 100, 999 − 950) = min(400, 49) = 49, and 49 / 100 = 0
        /// packs, so the amount is forced to 0.
        /// </summary>
        private void MoreObject003ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT003_UNIT_PRICE)*(100) , 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions003);
            
            int xToBuy = 0;
            int xMultToBuy = 0;
            if (int.TryParse(uiTxtNbObject003ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 100;
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit / 100);
            }
            uiTxtNbObject003ToBuy.text = (xMultToBuy * 100).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT003_UNIT_PRICE;
            uiTxtPriceObject003ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject003.interactable = true;
            }
            else
            {
                uiBtnBuyObject003.interactable = false;
            }
        }

        /// <summary>
        /// Removes one 100-unit pack, floored at 0 and capped by the same limit. With 48 stars and
        /// 200 shown, the result is 100 units for 24 stars.
        /// </summary>
        private void LessObject003ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT003_UNIT_PRICE) * (100), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions003);

            int xToBuy = 0;
            int xMultToBuy = 0;
            
            if (int.TryParse(uiTxtNbObject003ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 100;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit/100);
            }
            uiTxtNbObject003ToBuy.text = (xMultToBuy*100).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT003_UNIT_PRICE;
            uiTxtPriceObject003ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject003.interactable = true;
            }
            else
            {
                uiBtnBuyObject003.interactable = false;
            }
        }

        /// <summary>
        /// Buy click for Object003: reclamps the amount to whole 100-unit packs, then either fills
        /// and shows the cart or disables the button.
        /// </summary>
        private void uiBtnBuyObject003_onClick()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT003_UNIT_PRICE) * (100), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions003);

            int xToBuy = 0;
            int xMultToBuy = 0;
            
            if (int.TryParse(uiTxtNbObject003ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 100;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit/100);
            }

            uiTxtNbObject003ToBuy.text = (xMultToBuy*100).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT003_UNIT_PRICE;
            uiTxtPriceObject003ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;
                //pluralize
                string xToBuyS = string.Empty;
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }
                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                // Example: 200 units for 48 stars from a balance of 60 leaves 12 stars, and both
                // suffixes are "s".
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(false, true, false, false, false, false, false, false, false);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyObject003;
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyObject003.gameObject);
                uiBtnOKBuyObject003.Select();
                selectedButtonWeaponsPanel = null; //deselect on buy click
            }
            else
            {
                uiBtnBuyObject003.interactable = false;
            }
        }

        /// <summary>
        /// Cancel for Object003. It changes no stars or stock, hides the layouts and cart, and
        /// returns focus to uiBtnBuyObject003.
        /// </summary>
        private void uiBtnCancelBuyObject003_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject003.gameObject);
            uiBtnBuyObject003.Select();
            selectedButtonWeaponsPanel = uiBtnBuyObject003;
        }

        /// <summary>
        /// Confirms Object003 with a fresh clamp, adds xMultToBuy × 100 units, starts the save,
        /// then deducts xMultToBuy × 24 stars.
        /// </summary>
        private void BuyObject003()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT003_UNIT_PRICE) * (100), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions003);

            int xToBuy = 0;
            int xMultToBuy = 0;
            if (int.TryParse(uiTxtNbObject003ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 100;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit/100);
            }
            var xCurrentTotal = (xMultToBuy) * OBJECT003_UNIT_PRICE;

            Singleton<MunitionsManager>.Instance.AddMunitions(ArmeEnum.Arme_003, xMultToBuy * 100);
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true
            
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            // Focus goes back to the Buy button, and it is tracked again so Update's restore step
            // stays idle.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject003.gameObject);
            uiBtnBuyObject003.Select();

            selectedButtonWeaponsPanel = uiBtnBuyObject003;
        }

        #endregion

        #region OBJECT004

        /// <summary>
        /// 20-unit packs at 32 stars per pack. With 100 stars and nothing held, the limit is
        /// min((100 / 32) × 20, 999) = 60, so the amount steps 20, 40, 60 and stops.
        /// </summary>
        private void MoreObject004ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT004_UNIT_PRICE)*(20) , 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions004);
            
            int xToBuy = 0;
            int xMultToBuy = 0;
            if (int.TryParse(uiTxtNbObject004ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 20;
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit / 20);
            }
            uiTxtNbObject004ToBuy.text = (xMultToBuy*20).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT004_UNIT_PRICE;
            uiTxtPriceObject004ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject004.interactable = true;
            }
            else
            {
                uiBtnBuyObject004.interactable = false;
            }
        }
        /// <summary>
        /// Removes one 20-unit pack, floored at 0. The upper clamp also trims an amount the balance
        /// no longer covers.
        /// </summary>
        private void LessObject004ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT004_UNIT_PRICE) * (20), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions004);

            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject004ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 20;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit / 20);
            }
            uiTxtNbObject004ToBuy.text = (xMultToBuy*20).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT004_UNIT_PRICE;
            uiTxtPriceObject004ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject004.interactable = true;
            }
            else
            {
                uiBtnBuyObject004.interactable = false;
            }
        }

        /// <summary>
        /// Buy click for Object004: reclamps to whole 20-unit packs and opens the cart only when
        /// the total is positive and affordable.
        /// </summary>
        private void uiBtnBuyObject004_onClick()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT004_UNIT_PRICE)*(20), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions004);
            
            int xToBuy = 0;
            int xMultToBuy = 0;
            
            if (int.TryParse(uiTxtNbObject004ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 20;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit / 20);
            }
            uiTxtNbObject004ToBuy.text = (xMultToBuy * 20).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT004_UNIT_PRICE;
            uiTxtPriceObject004ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;

                //pluralize
                string xToBuyS = string.Empty;
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }

                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(false, false, true, false, false, false, false, false, false);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet 004 et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyObject004;
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyObject004.gameObject);
                uiBtnOKBuyObject004.Select();
                selectedButtonWeaponsPanel = null; //objet 004 deselect on buy click
            }
            else
            {
                uiBtnBuyObject004.interactable = false;
            }
        }

        /// <summary>
        /// Cancel for Object004, with the same focus handling as the other cancel handlers.
        /// </summary>
        private void uiBtnCancelBuyObject004_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject004.gameObject);
            uiBtnBuyObject004.Select();
            selectedButtonWeaponsPanel = uiBtnBuyObject004;
        }

        /// <summary>
        /// Confirms Object004: adds xMultToBuy × 20 units, starts the save, then deducts 32 stars
        /// per pack. SubstractStars refreshes the star labels itself.
        /// </summary>
        private void BuyObject004()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT004_UNIT_PRICE) * (20), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions004);
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject004ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 20;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit / 20);
            }
            var xCurrentTotal = (xMultToBuy) * OBJECT004_UNIT_PRICE;
            
            //update text stars?done automatically
            
            Singleton<MunitionsManager>.Instance.AddMunitions(ArmeEnum.Arme_004, xMultToBuy * 20);
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true
            
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject004.gameObject);
            uiBtnBuyObject004.Select();

            selectedButtonWeaponsPanel = uiBtnBuyObject004;
        }

        #endregion

        #region OBJECT005

        /// <summary>
        /// 5-unit packs at 24 stars. Example: 240 stars afford (240 / 24) × 5 = 50 units, or 10
        /// packs, provided at least 50 units of room remain under 999.
        /// </summary>
        private void MoreObject005ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT005_UNIT_PRICE) * (5), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions005);

            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject005ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 5;
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit/5);
            }
            uiTxtNbObject005ToBuy.text = (xMultToBuy*5).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT005_UNIT_PRICE;
            uiTxtPriceObject005ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject005.interactable = true;
            }
            else
            {
                uiBtnBuyObject005.interactable = false;
            }
        }
        /// <summary>
        /// Removes one 5-unit pack, floored at 0 and bounded by the same balance and stock limit.
        /// </summary>
        private void LessObject005ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT005_UNIT_PRICE) * (5), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions005);

            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject005ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 5;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit/5);
            }
            uiTxtNbObject005ToBuy.text = (xMultToBuy*5).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT005_UNIT_PRICE;
            uiTxtPriceObject005ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject005.interactable = true;
            }
            else
            {
                uiBtnBuyObject005.interactable = false;
            }
        }

        /// <summary>
        /// Buy click for Object005: reclamps to multiples of 5 and then shows the cart or disables
        /// the button.
        /// </summary>
        private void uiBtnBuyObject005_onClick()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT005_UNIT_PRICE) * (5), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions005);

            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject005ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 5;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit / 5);
            }
            uiTxtNbObject005ToBuy.text = (xMultToBuy*5).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT005_UNIT_PRICE;
            uiTxtPriceObject005ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;

                //pluralize
                string xToBuyS = string.Empty;
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }

                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, true, false, false, false, false, false);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyObject005;
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyObject005.gameObject);
                uiBtnOKBuyObject005.Select();
                selectedButtonWeaponsPanel = null; //deselect on buy click
            }
            else
            {
                uiBtnBuyObject005.interactable = false;
            }
        }

        /// <summary>
        /// Cancel for Object005, returning focus to uiBtnBuyObject005.
        /// </summary>
        private void uiBtnCancelBuyObject005_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject005.gameObject);
            uiBtnBuyObject005.Select();
            selectedButtonWeaponsPanel = uiBtnBuyObject005;
        }

        /// <summary>
        /// Confirms Object005: adds xMultToBuy × 5 units, starts the save, then deducts 24 stars
        /// per pack.
        /// </summary>
        private void BuyObject005()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT005_UNIT_PRICE) * (5), 0, 999 - Singleton<MunitionsManager>.Instance.nbMunitions005);

            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject005ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 5;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit / 5);
            }
            var xCurrentTotal = (xMultToBuy) * OBJECT005_UNIT_PRICE;

            Singleton<MunitionsManager>.Instance.AddMunitions(ArmeEnum.Arme_005, xMultToBuy * 5);
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true

            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject005.gameObject);
            uiBtnBuyObject005.Select();

            selectedButtonWeaponsPanel = uiBtnBuyObject005;
        }

        #endregion

        #region OBJECT006 (BOMBE PACKANTE)

        /// <summary>
        /// Same 5-unit packs and 24-star price as Object005, but the stock cap reads
        /// MunitionsManager.nbBombPackantes instead of an nbMunitions field.
        /// </summary>
        private void MoreObject006ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT006_UNIT_PRICE) * (5), 0, 999 - Singleton<MunitionsManager>.Instance.nbBombPackantes);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject006ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 5;
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit/5);
            }
            uiTxtNbObject006ToBuy.text = (xMultToBuy * 5).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT006_UNIT_PRICE;
            uiTxtPriceObject006ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject006.interactable = true;
            }
            else
            {
                uiBtnBuyObject006.interactable = false;
            }
        }
        /// <summary>
        /// Removes one 5-unit pack for Object006, clamped to 0 and to the limit from
        /// nbBombPackantes.
        /// </summary>
        private void LessObject006ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT006_UNIT_PRICE) * (5), 0, 999 - Singleton<MunitionsManager>.Instance.nbBombPackantes);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject006ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 5;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit/5);
            }
            uiTxtNbObject006ToBuy.text = (xMultToBuy*5).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT006_UNIT_PRICE;
            uiTxtPriceObject006ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyObject006.interactable = true;
            }
            else
            {
                uiBtnBuyObject006.interactable = false;
            }
        }

        /// <summary>
        /// Buy click for Object006: reclamps against the current balance and nbBombPackantes, then
        /// shows the cart with the bomb icon or disables the button.
        /// </summary>
        private void uiBtnBuyObject006_onClick()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT006_UNIT_PRICE) * (5), 0, 999 - Singleton<MunitionsManager>.Instance.nbBombPackantes);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject006ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 5;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit / 5);
            }
            uiTxtNbObject006ToBuy.text = (xMultToBuy * 5).ToString();
            var xCurrentTotal = (xMultToBuy) * OBJECT006_UNIT_PRICE;
            uiTxtPriceObject006ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;

                //pluralize
                string xToBuyS = string.Empty;
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }

                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, true, false, false, false, false);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyObject006;
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyObject006.gameObject);
                uiBtnOKBuyObject006.Select();
                selectedButtonWeaponsPanel = null; //deselect on buy click
            }
            else
            {
                uiBtnBuyObject006.interactable = false;
            }
        }

        /// <summary>
        /// Cancel for Object006, with the same focus handling as the other cancel handlers.
        /// </summary>
        private void uiBtnCancelBuyObject006_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject006.gameObject);
            uiBtnBuyObject006.Select();
            selectedButtonWeaponsPanel = uiBtnBuyObject006;
        }

        /// <summary>
        /// Confirms Object006 by adding xMultToBuy × 5 to ArmeEnum.Arme_BombPackante, starting the
        /// save and deducting 24 stars per pack.
        /// </summary>
        private void BuyObject006()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / OBJECT006_UNIT_PRICE) * (5), 0, 999 - Singleton<MunitionsManager>.Instance.nbBombPackantes);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbObject006ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy / 5;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit / 5);
            }
            var xCurrentTotal = (xMultToBuy) * OBJECT006_UNIT_PRICE;

            Singleton<MunitionsManager>.Instance.AddMunitions(ArmeEnum.Arme_BombPackante, xMultToBuy * 5);
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true

            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyObject006.gameObject);
            uiBtnBuyObject006.Select();

            selectedButtonWeaponsPanel = uiBtnBuyObject006;
        }

        #endregion

        #endregion

        #region events listeners TO BUY - BONUSES

        #region BONUS 001
        /// <summary>
        /// Bonuses step one unit at a time with no pack rounding. The limit is the smaller of
        /// balance / 8 and 99 minus the count Deroulement holds. Example: 30 stars and 97 held give
        /// min(3, 2) = 2.
        /// </summary>
        private void MoreBonus001ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS001_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus1);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus001ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit);
            }
            uiTxtNbBonus001ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS001_UNIT_PRICE;
            uiTxtPriceBonus001ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyBonus001.interactable = true;
            }
            else
            {
                uiBtnBuyBonus001.interactable = false;
            }
        }

        /// <summary>
        /// Removes one Bonus001, floored at 0. With 7 stars the limit is 0, so any amount becomes 0
        /// and Buy is disabled.
        /// </summary>
        private void LessBonus001ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS001_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus1);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus001ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit);
            }
            uiTxtNbBonus001ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS001_UNIT_PRICE;
            uiTxtPriceBonus001ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyBonus001.interactable = true;
            }
            else
            {
                uiBtnBuyBonus001.interactable = false;
            }
        }

        /// <summary>
        /// Buy click for Bonus001: reclamps the count, then shows the cart with focus on its OK
        /// button, or disables the Buy button for a zero total.
        /// </summary>
        private void uiBtnBuyBonus001_onClick()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS001_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus1);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus001ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit);
            }
            uiTxtNbBonus001ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS001_UNIT_PRICE;
            uiTxtPriceBonus001ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;

                //pluralize
                string xToBuyS = string.Empty;
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }

                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, true, false, false, false);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyBonus001;
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyBonus001.gameObject);
                uiBtnOKBuyBonus001.Select();
                // Clears the tracked bonuses button so Update can restore focus from
                // lastSelectedButtonBeforeShoppingCart if the cart closes without OK or Cancel.
                selectedButtonBonusesPanel = null;
            }
            else
            {
                uiBtnBuyBonus001.interactable = false;
            }
        }

        /// <summary>
        /// Cancel for Bonus001. It changes no stars or bonuses and tracks uiBtnBuyBonus001 as the
        /// selected bonuses button again.
        /// </summary>
        private void uiBtnCancelBuyBonus001_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyBonus001.gameObject);
            uiBtnBuyBonus001.Select();
            selectedButtonBonusesPanel = uiBtnBuyBonus001;
        }

        /// <summary>
        /// Hands the clamped count to Deroulement.AddBonus, starts the save, then deducts count × 8
        /// stars.
        /// </summary>
        private void BuyBonus001()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS001_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus1);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus001ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit);
            }
            var xCurrentTotal = (xMultToBuy) * BONUS001_UNIT_PRICE;

            Singleton<Deroulement>.Instance.AddBonus(BonusEnum.Bonus_001, xMultToBuy);
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true

            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyBonus001.gameObject);
            uiBtnBuyBonus001.Select();

            selectedButtonBonusesPanel = uiBtnBuyBonus001;
        }

        #endregion

        #region BONUS 002
        /// <summary>
        /// Bonus002 costs 40 each. With 100 stars the count stops at 100 / 40 = 2, or lower if
        /// fewer than 2 slots remain under 99.
        /// </summary>
        private void MoreBonus002ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS002_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus2);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus002ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit);
            }
            uiTxtNbBonus002ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS002_UNIT_PRICE;
            uiTxtPriceBonus002ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyBonus002.interactable = true;
            }
            else
            {
                uiBtnBuyBonus002.interactable = false;
            }
        }

        /// <summary>
        /// Removes one Bonus002, floored at 0 and bounded by the same limit.
        /// </summary>
        private void LessBonus002ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS002_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus2);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus002ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit);
            }
            uiTxtNbBonus002ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS002_UNIT_PRICE;
            uiTxtPriceBonus002ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyBonus002.interactable = true;
            }
            else
            {
                uiBtnBuyBonus002.interactable = false;
            }
        }

        /// <summary>
        /// Buy click for Bonus002, with the same reclamp, summary and focus steps as the other
        /// bonuses.
        /// </summary>
        private void uiBtnBuyBonus002_onClick()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS002_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus2);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus002ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit);
            }
            uiTxtNbBonus002ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS002_UNIT_PRICE;
            uiTxtPriceBonus002ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;

                //pluralize
                string xToBuyS = string.Empty;
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }

                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, true, false, false);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyBonus002;
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyBonus002.gameObject);
                uiBtnOKBuyBonus002.Select();
                selectedButtonBonusesPanel = null;
            }
            else
            {
                uiBtnBuyBonus002.interactable = false;
            }
        }

        /// <summary>
        /// Cancel for Bonus002, returning focus to uiBtnBuyBonus002.
        /// </summary>
        private void uiBtnCancelBuyBonus002_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyBonus002.gameObject);
            uiBtnBuyBonus002.Select();
            selectedButtonBonusesPanel = uiBtnBuyBonus002;
        }

        /// <summary>
        /// Confirms Bonus002: adds the clamped count through Deroulement, saves, and deducts count
        /// × 40 stars.
        /// </summary>
        private void BuyBonus002()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS002_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus2);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus002ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit);
            }
            var xCurrentTotal = (xMultToBuy) * BONUS002_UNIT_PRICE;

            Singleton<Deroulement>.Instance.AddBonus(BonusEnum.Bonus_002, xMultToBuy);
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true

            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyBonus002.gameObject);
            uiBtnBuyBonus002.Select();

            selectedButtonBonusesPanel = uiBtnBuyBonus002;
        }

        #endregion

        #region BONUS 003
        /// <summary>
        /// Bonus003 costs 32 each. Example: 70 stars and 0 held give min(2, 99) = 2, so the count
        /// steps 1 → 2 and stops.
        /// </summary>
        private void MoreBonus003ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS003_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus3);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus003ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit);
            }
            uiTxtNbBonus003ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS003_UNIT_PRICE;
            uiTxtPriceBonus003ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyBonus003.interactable = true;
            }
            else
            {
                uiBtnBuyBonus003.interactable = false;
            }
        }

        /// <summary>
        /// Removes one Bonus003, floored at 0.
        /// </summary>
        private void LessBonus003ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS003_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus3);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus003ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit);
            }
            uiTxtNbBonus003ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS003_UNIT_PRICE;
            uiTxtPriceBonus003ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyBonus003.interactable = true;
            }
            else
            {
                uiBtnBuyBonus003.interactable = false;
            }
        }

        /// <summary>
        /// Buy click for Bonus003: reclamps the count and opens the cart or disables the button.
        /// </summary>
        private void uiBtnBuyBonus003_onClick()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS003_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus3);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus003ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit);
            }
            uiTxtNbBonus003ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS003_UNIT_PRICE;
            uiTxtPriceBonus003ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;

                //pluralize
                string xToBuyS = string.Empty;
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }

                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, true, false);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyBonus003;
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyBonus003.gameObject);
                uiBtnOKBuyBonus003.Select();
                selectedButtonBonusesPanel = null;
            }
            else
            {
                uiBtnBuyBonus003.interactable = false;
            }
        }

        /// <summary>
        /// Cancel for Bonus003, with the same focus handling as the other cancel handlers.
        /// </summary>
        private void uiBtnCancelBuyBonus003_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyBonus003.gameObject);
            uiBtnBuyBonus003.Select();
            selectedButtonBonusesPanel = uiBtnBuyBonus003;
        }

        /// <summary>
        /// Confirms Bonus003: the clamped count goes to Deroulement, the save starts, and count ×
        /// 32 stars are deducted.
        /// </summary>
        private void BuyBonus003()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS003_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus3);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus003ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit);
            }
            var xCurrentTotal = (xMultToBuy) * BONUS003_UNIT_PRICE;

            Singleton<Deroulement>.Instance.AddBonus(BonusEnum.Bonus_003, xMultToBuy);
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true

            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyBonus003.gameObject);
            uiBtnBuyBonus003.Select();

            selectedButtonBonusesPanel = uiBtnBuyBonus003;
        }

        #endregion

        #region BONUS 004

        /// <summary>
        /// Bonus004 costs 24 each. With 100 stars the limit is 100 / 24 = 4, unless fewer than 4
        /// slots remain under 99.
        /// </summary>
        private void MoreBonus004ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS004_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus4);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus004ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy + 1, 0, xUsableLimit);
            }
            uiTxtNbBonus004ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS004_UNIT_PRICE;
            uiTxtPriceBonus004ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyBonus004.interactable = true;
            }
            else
            {
                uiBtnBuyBonus004.interactable = false;
            }
        }

        /// <summary>
        /// Removes one Bonus004, floored at 0.
        /// </summary>
        private void LessBonus004ToBuy()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS004_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus4);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus004ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy - 1, 0, xUsableLimit);
            }
            uiTxtNbBonus004ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS004_UNIT_PRICE;
            uiTxtPriceBonus004ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                uiBtnBuyBonus004.interactable = true;
            }
            else
            {
                uiBtnBuyBonus004.interactable = false;
            }
        }

        /// <summary>
        /// Buy click for Bonus004: reclamps the count and opens the cart or disables the button.
        /// </summary>
        private void uiBtnBuyBonus004_onClick()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS004_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus4);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus004ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit);
            }
            uiTxtNbBonus004ToBuy.text = (xMultToBuy).ToString();
            var xCurrentTotal = (xMultToBuy) * BONUS004_UNIT_PRICE;
            uiTxtPriceBonus004ToBuy.text = string.Format("{0}", xCurrentTotal);

            if (xCurrentTotal > 0 && nbStars >= xCurrentTotal)
            {
                //update stars leftover
                var leftStars = nbStars - xCurrentTotal;
                //pluralize
                string xToBuyS = string.Empty;
                if (xToBuy > 1)
                {
                    xToBuyS = "s";
                }
                string xleftStarsS = string.Empty;
                if (leftStars > 1)
                {
                    xleftStarsS = "s";
                }
                //update : shopping cart : set text
                string detailsText = string.Format(LocalizationManager.Instance.GetLocalizedValue("TXT_SHOPPING_CART_DETAILS"), xToBuy, xToBuyS, xCurrentTotal, leftStars, xleftStarsS);
                uiTxtShoppingCart.text = detailsText;
                //update layout
                DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, true);
                //show shopping cart
                uiShoppingCartPanel.gameObject.SetActive(true);
                //pour pas rester sur le bouton d'achat de l'objet et conserver l'affichage du shoppingcart quand on appuie en diagonale en double clic dessus (droite+bas)
                lastSelectedButtonBeforeShoppingCart = uiBtnBuyBonus004;
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(uiBtnOKBuyBonus004.gameObject);
                uiBtnOKBuyBonus004.Select();
                selectedButtonBonusesPanel = null;
            }
            else
            {
                uiBtnBuyBonus004.interactable = false;
            }
        }

        /// <summary>
        /// Cancel for Bonus004, returning focus to uiBtnBuyBonus004.
        /// </summary>
        private void uiBtnCancelBuyBonus004_onClick()
        {
            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyBonus004.gameObject);
            uiBtnBuyBonus004.Select();
            selectedButtonBonusesPanel = uiBtnBuyBonus004;
        }

        /// <summary>
        /// Confirms Bonus004: the clamped count goes to Deroulement, the save starts, and count ×
        /// 24 stars are deducted.
        /// </summary>
        private void BuyBonus004()
        {
            var xUsableLimit = Mathf.Clamp((nbStars / BONUS004_UNIT_PRICE), 0, 99 - Singleton<Deroulement>.Instance.nbBonus4);
            
            int xToBuy = 0;
            int xMultToBuy = 0;

            if (int.TryParse(uiTxtNbBonus004ToBuy.text, out xToBuy))
            {
                xMultToBuy = xToBuy;
                xMultToBuy = Mathf.Clamp(xMultToBuy, 0, xUsableLimit);
            }
            var xCurrentTotal = (xMultToBuy) * BONUS004_UNIT_PRICE;

            Singleton<Deroulement>.Instance.AddBonus(BonusEnum.Bonus_004, xMultToBuy);
            Singleton<SavedGameManager>.Instance.StartCoroutine(nameof(SavedGameManager.SaveAvancement));
            SubstractStars(xCurrentTotal);

            //MAJ: values
            ResetAllObjectsToBuyValues();//could just reset BTN values when interactable was deactivated to true

            DisplayCorrectBuyButtonsLayoutAndImage(false, false, false, false, false, false, false, false, false);
            //close shopping cart/hide shopping cart
            uiShoppingCartPanel.gameObject.SetActive(false);
            lastSelectedButtonBeforeShoppingCart = null;

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(uiBtnBuyBonus004.gameObject);
            uiBtnBuyBonus004.Select();

            selectedButtonBonusesPanel = uiBtnBuyBonus004;
        }

        #endregion

        #endregion

        #region scroll events

        /// <summary>
        /// Runs every frame but acts only while the arsenal is open and the cart hidden. It handles
        /// the bonuses panel when that panel is active and the weapons panel otherwise. Within one
        /// frame it may first restore focus, and it then stops after the first scroll snap or
        /// tracking change.
        /// </summary>
        private void Update()
        {
            #region scroll gestion

            //click on panel-> activation associated button + associated index, replace scroll position if out of range; hide prec layout
            //click on ok/cancel -> (scroll to the relevant position if out of range ?); hide ok/cancel

            #region arsenal panel + gestion shopping cart : si la detection d'un index din panel change, savoir si on force pos scroll ou non... si il reste dans notre index, ne pas forcer... si on sort, forcer la position.
            if (uiArsenalPanel.activeSelf && !uiShoppingCartPanel.activeSelf && uiBonusesPanel.activeSelf)
            {
                #region gestion shoppingcart : restore selectedButtonBonusesPanel (if null and shoppingCart has appearead and disapearead) or reselect manually btn precedemment selected before clicking ok/cancel for respecive good panel (no need for bonuses for exple)
                // Runs when the cart was closed without OK or Cancel, since those clear
                // lastSelectedButtonBeforeShoppingCart. Focus returns to the Buy button that
                // opened the cart, and that button becomes the tracked one again.
                if (lastSelectedButtonBeforeShoppingCart != null && selectedButtonBonusesPanel == null)
                {
                    //restore
                    selectedButtonBonusesPanel = lastSelectedButtonBeforeShoppingCart;
                    lastSelectedButtonBeforeShoppingCart = null;

                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(selectedButtonBonusesPanel.gameObject);
                    selectedButtonBonusesPanel.Select();
                }
                #endregion

                #region gestion scroll bonuses panel
                // Scrolling snaps only while the tracked button is still the EventSystem's
                // selection. The stored index stops the scrollbar from being set every frame, so a
                // manual scroll stays put until the selection moves to another row.
                if (EventSystem.current != null && selectedButtonBonusesPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonBonusesPanel.gameObject)
                {
                    if (selectedButtonBonusesPanel == uiBtnLessBonus001 || selectedButtonBonusesPanel == uiBtnMoreBonus001 || selectedButtonBonusesPanel == uiBtnBuyBonus001)
                    {
                        if (selectedIndexBonusesPanel != 0)
                        {
                            scrbarBonusesPanel.value = scrollvaluesBonusesPanel[0];
                            selectedIndexBonusesPanel = 0;
                            // Returning ends this frame's work, so tracking of a newly selected
                            // button waits for a later frame.
                            return;
                        }
                    }
                }
                
                // The Bonus002 row maps to scroll value 0.3, Bonus003 to 0.6 and Bonus004 to 1.
                if (EventSystem.current != null && selectedButtonBonusesPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonBonusesPanel.gameObject)
                {
                    if (selectedButtonBonusesPanel == uiBtnLessBonus002 || selectedButtonBonusesPanel == uiBtnMoreBonus002 || selectedButtonBonusesPanel == uiBtnBuyBonus002)
                    {
                        if (selectedIndexBonusesPanel != 1)
                        {
                            scrbarBonusesPanel.value = scrollvaluesBonusesPanel[1];
                            selectedIndexBonusesPanel = 1;
                            return;
                        }
                    }
                }
                    
                if (EventSystem.current != null && selectedButtonBonusesPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonBonusesPanel.gameObject)
                {
                    if (selectedButtonBonusesPanel == uiBtnLessBonus003 || selectedButtonBonusesPanel == uiBtnMoreBonus003 || selectedButtonBonusesPanel == uiBtnBuyBonus003)
                    {
                        if (selectedIndexBonusesPanel != 2)
                        {
                            scrbarBonusesPanel.value = scrollvaluesBonusesPanel[2];
                            selectedIndexBonusesPanel = 2;
                            return;
                        }
                    }
                }

                if (EventSystem.current != null && selectedButtonBonusesPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonBonusesPanel.gameObject)
                {
                    if (selectedButtonBonusesPanel == uiBtnLessBonus004 || selectedButtonBonusesPanel == uiBtnMoreBonus004 || selectedButtonBonusesPanel == uiBtnBuyBonus004)
                    {
                        if (selectedIndexBonusesPanel != 3)
                        {
                            scrbarBonusesPanel.value = scrollvaluesBonusesPanel[3];
                            selectedIndexBonusesPanel = 3;
                            return;
                        }
                    }
                }

                //detect selectedgamobject, to allow automatic changment/gestion of scroll for other input (mouse/direction keypad/etc)
                if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
                {
                    // GetComponent returns null when the selected object is not a Button.
                    var currentbutton = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
                    //check only if selectedButton is null or not (if test currentbutton null here, we wouldnt be able to keep trace of selected button, for scroll detection & for checking if reselection of previous button needed)//and if currentbutton is a button / not a visual gameobject
                    if (selectedButtonBonusesPanel == null || (currentbutton != null && currentbutton != selectedButtonBonusesPanel))
                    {
                        // A non-button selection replaces the tracked button only when nothing is
                        // tracked, and then the field becomes null, which keeps the restore step
                        // eligible. Otherwise the last Button stays tracked, so moving onto a
                        // non-button object does not lose the row.
                        selectedButtonBonusesPanel = currentbutton;
                        return;
                    }
                }
                #endregion
            }
            else if (uiArsenalPanel.activeSelf && !uiShoppingCartPanel.activeSelf && uiWeaponsPanel.activeSelf)
            {
                #region gestion shoppingcart : restore selectedButtonWeaponsPanel (if null and shoppingCart has appearead and disapearead) or reselect manually btn precedemment selected before clicking ok/cancel for respecive good panel (no need for bonuses for exple)
                // Same restore step for the weapons panel, using selectedButtonWeaponsPanel.
                if (lastSelectedButtonBeforeShoppingCart != null && selectedButtonWeaponsPanel == null)
                {
                    //restore
                    selectedButtonWeaponsPanel = lastSelectedButtonBeforeShoppingCart;
                    lastSelectedButtonBeforeShoppingCart = null;

                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(selectedButtonWeaponsPanel.gameObject);
                    selectedButtonWeaponsPanel.Select();
                }
                #endregion
                
                #region gestion scroll weapons panel
                // Weapon rows map to indices 0 to 4 and scroll values 0, 0.3, 0.5, 0.7 and 1 for
                // Object002 through Object006. Each check runs only if the tracked button is still
                // selected.
                if (EventSystem.current != null && selectedButtonWeaponsPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonWeaponsPanel.gameObject)
                {
                    if (selectedButtonWeaponsPanel == uiBtnLessObject002 || selectedButtonWeaponsPanel == uiBtnMoreObject002 || selectedButtonWeaponsPanel == uiBtnBuyObject002)
                    {
                        if (selectedIndexWeaponsPanel != 0)
                        {
                            scrbarWeaponsPanel.value = scrollvaluesWeaponsPanel[0];
                            selectedIndexWeaponsPanel = 0;
                            return;
                        }
                    }
                }
                    
                if (EventSystem.current != null && selectedButtonWeaponsPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonWeaponsPanel.gameObject)
                {
                    if (selectedButtonWeaponsPanel == uiBtnLessObject003 || selectedButtonWeaponsPanel == uiBtnMoreObject003 || selectedButtonWeaponsPanel == uiBtnBuyObject003)
                    {
                        if (selectedIndexWeaponsPanel != 1)
                        {
                            scrbarWeaponsPanel.value = scrollvaluesWeaponsPanel[1];
                            selectedIndexWeaponsPanel = 1;
                            return;
                        }
                    }
                }
                    
                if (EventSystem.current != null && selectedButtonWeaponsPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonWeaponsPanel.gameObject)
                {
                    if (selectedButtonWeaponsPanel == uiBtnLessObject004 || selectedButtonWeaponsPanel == uiBtnMoreObject004 || selectedButtonWeaponsPanel == uiBtnBuyObject004)
                    {
                        if (selectedIndexWeaponsPanel != 2)
                        {
                            scrbarWeaponsPanel.value = scrollvaluesWeaponsPanel[2];
                            selectedIndexWeaponsPanel = 2;
                            return;
                        }
                    }
                }

                if (EventSystem.current != null && selectedButtonWeaponsPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonWeaponsPanel.gameObject)
                {
                    if (selectedButtonWeaponsPanel == uiBtnLessObject005 || selectedButtonWeaponsPanel == uiBtnMoreObject005 || selectedButtonWeaponsPanel == uiBtnBuyObject005)
                    {
                        if (selectedIndexWeaponsPanel != 3)
                        {
                            scrbarWeaponsPanel.value = scrollvaluesWeaponsPanel[3];
                            selectedIndexWeaponsPanel = 3;
                            return;
                        }
                    }
                }

                if (EventSystem.current != null && selectedButtonWeaponsPanel != null && EventSystem.current.currentSelectedGameObject == selectedButtonWeaponsPanel.gameObject)
                {
                    if (selectedButtonWeaponsPanel == uiBtnLessObject006 || selectedButtonWeaponsPanel == uiBtnMoreObject006 || selectedButtonWeaponsPanel == uiBtnBuyObject006)
                    {
                        if (selectedIndexWeaponsPanel != 4)
                        {
                            scrbarWeaponsPanel.value = scrollvaluesWeaponsPanel[4];
                            selectedIndexWeaponsPanel = 4;
                            return;
                        }
                    }
                }
                
                //detect selectedgamobject, to allow automatic changment/gestion of scroll for other input (mouse/direction keypad/etc)
                if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
                {
                    // Same tracking rule as the bonuses panel. Because it is the last step, it
                    // needs no return.
                    var currentButton = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
                    //check only if selectedButton is null or not (if test currentbutton null here, we wouldnt be able to keep trace of selected button, for scroll detection & for checking if reselection of previous button needed)
                    //and if currentbutton is a button / not a visual gameobject
                    if (selectedButtonWeaponsPanel == null || (currentButton != null && currentButton != selectedButtonWeaponsPanel))
                    {
                        selectedButtonWeaponsPanel = currentButton;
                    }
                }
                #endregion
            }
            #endregion

            #endregion
        }

        #endregion

        #endregion

    }
}
