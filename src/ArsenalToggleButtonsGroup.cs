/*
 * Runs a three-tab arsenal screen (ammo, bonuses, labo) in which one tab is shown at a time. A tab
 * can be chosen by a click, by OnPanelOpen or by the Rewired previous/next category buttons. Each
 * of these goes through the same three steps: make that tab's button non-interactable, show only
 * its panel, and give focus to the panel's first active button. selectedButton records the current
 * tab and is what pad or keyboard navigation steps from, in the fixed order ammo, bonuses, labo,
 * with no wrap-around.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Unity adds a CharacterController to the object when this component is added.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class ArsenalToggleButtonsGroup : MonoBehaviour
    {
        /// <summary>
        /// Rewired player index whose input drives category switching.
        /// </summary>
        public int playerId = 0;

        public Button uiBtnArsenalAmmo = null;
        public Button uiBtnArsenalBonuses = null;
        public Button uiBtnArsenalLabo = null;

        public GameObject uiArsenalAmmoPanel = null;
        public GameObject uiArsenalBonusesPanel = null;
        public GameObject uiArsenalLaboPanel = null;

        Player player;
        /// <summary>
        /// Null until a tab is chosen, so Next/PreviousCategory do nothing before the first click
        /// or OnPanelOpen.
        /// </summary>
        Button selectedButton = null;

        void Awake()
        {
            // Fetched in Awake so it is ready before the first Update.
            player = ReInput.players.GetPlayer(playerId);
        }

        void Start()
        {
            // Each button gets three listeners, added in this order: button state, panel, then
            // focus. They run in the order added, so the panel is already active when its first
            // button is searched for; the search skips inactive objects and would otherwise find
            // nothing.
            uiBtnArsenalAmmo.onClick.AddListener(() =>
            {
                DisableAllButThisButton(uiBtnArsenalAmmo);
            });

            uiBtnArsenalBonuses.onClick.AddListener(() =>
            {
                DisableAllButThisButton(uiBtnArsenalBonuses);
            });

            uiBtnArsenalLabo.onClick.AddListener(() =>
            {
                DisableAllButThisButton(uiBtnArsenalLabo);
            });

            uiBtnArsenalAmmo.onClick.AddListener(() =>
            {
                DisableAllButThisPanel(uiBtnArsenalAmmo);
            });

            uiBtnArsenalBonuses.onClick.AddListener(() =>
            {
                DisableAllButThisPanel(uiBtnArsenalBonuses);
            });

            uiBtnArsenalLabo.onClick.AddListener(() =>
            {
                DisableAllButThisPanel(uiBtnArsenalLabo);
            });


            uiBtnArsenalAmmo.onClick.AddListener(() =>
            {
                SelectThePanelFirstButton(uiArsenalAmmoPanel);
            });

            uiBtnArsenalBonuses.onClick.AddListener(() =>
            {
                SelectThePanelFirstButton(uiArsenalBonusesPanel);
            });

            uiBtnArsenalLabo.onClick.AddListener(() =>
            {
                SelectThePanelFirstButton(uiArsenalLaboPanel);
            });
        }

        /// <summary>
        /// Resets the screen to the ammo tab each time the arsenal is opened, whatever tab was
        /// shown last.
        /// </summary>
        internal void OnPanelOpen()
        {
            DisableAllButThisButton(uiBtnArsenalAmmo);
            DisableAllButThisPanel(uiBtnArsenalAmmo);
            SelectThePanelFirstButton(uiArsenalAmmoPanel);
        }


        private void SelectThePanelFirstButton(GameObject panelContent)
        {
            // Passing false excludes inactive objects; the search includes panelContent itself and
            // goes depth-first, and the first active Button found receives focus.
            Button firstButton = panelContent.GetComponentInChildren<Button>(false);
            if (firstButton != null)
            {
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(firstButton.gameObject);
                firstButton.Select();
            }
            else
            {
                // Clears focus when the panel has no active button, so nothing in a hidden panel
                // stays selected.
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
            }
        }

        /// <summary>
        /// Only the current tab's button is non-interactable, which also marks it as the active
        /// tab; a button outside the group changes nothing.
        /// </summary>
        private void DisableAllButThisButton(Button button)
        {
            if (button == uiBtnArsenalAmmo)
            {
                uiBtnArsenalAmmo.interactable = false;
                uiBtnArsenalBonuses.interactable = true;
                uiBtnArsenalLabo.interactable = true;
                selectedButton = uiBtnArsenalAmmo;
            }

            if (button == uiBtnArsenalBonuses)
            {
                uiBtnArsenalAmmo.interactable = true;
                uiBtnArsenalBonuses.interactable = false;
                uiBtnArsenalLabo.interactable = true;
                selectedButton = uiBtnArsenalBonuses;
            }

            if (button == uiBtnArsenalLabo)
            {
                uiBtnArsenalAmmo.interactable = true;
                uiBtnArsenalBonuses.interactable = true;
                uiBtnArsenalLabo.interactable = false;
                selectedButton = uiBtnArsenalLabo;
            }
        }

        private void DisableAllButThisPanel(Button button)
        {
            if (button == uiBtnArsenalAmmo)
            {
                uiArsenalAmmoPanel.SetActive(true);
                uiArsenalBonusesPanel.SetActive(false);
                uiArsenalLaboPanel.SetActive(false);
                // The ammo and bonuses tabs reset StarsManager's to-buy values on every switch;
                // the labo tab does not.
                StarsManager.Instance.ResetAllObjectsToBuyValues();
            }

            if (button == uiBtnArsenalBonuses)
            {
                uiArsenalAmmoPanel.SetActive(false);
                uiArsenalBonusesPanel.SetActive(true);
                uiArsenalLaboPanel.SetActive(false);
                StarsManager.Instance.ResetAllObjectsToBuyValues();
            }

            if (button == uiBtnArsenalLabo)
            {
                uiArsenalAmmoPanel.SetActive(false);
                uiArsenalBonusesPanel.SetActive(false);
                uiArsenalLaboPanel.SetActive(true);
            }
        }

        void Update()
        {
            // Previous is checked first and each branch returns, so at most one move happens per
            // frame even if both buttons are pressed.
            if (player.GetButtonDown("UIPreviousCategory"))
            {
                PreviousCategory();
                return;
            }
            if (player.GetButtonDown("UINextCategory"))
            {
                NextCategory();
                return;
            }
        }

        /// <summary>
        /// From labo there is no next tab, so nothing happens.
        /// </summary>
        internal void NextCategory()
        {
            if (selectedButton == uiBtnArsenalAmmo)
            {
                DisableAllButThisButton(uiBtnArsenalBonuses);
                DisableAllButThisPanel(uiBtnArsenalBonuses);
                SelectThePanelFirstButton(uiArsenalBonusesPanel);
            }
            else if (selectedButton == uiBtnArsenalBonuses)
            {
                DisableAllButThisButton(uiBtnArsenalLabo);
                DisableAllButThisPanel(uiBtnArsenalLabo);
                SelectThePanelFirstButton(uiArsenalLaboPanel);
            }
        }

        internal void PreviousCategory()
        {
            // Ammo is the first tab, so going back from it does nothing.
            if (selectedButton == uiBtnArsenalAmmo)
            {

            }
            else if (selectedButton == uiBtnArsenalBonuses)
            {
                DisableAllButThisButton(uiBtnArsenalAmmo);
                DisableAllButThisPanel(uiBtnArsenalAmmo);
                SelectThePanelFirstButton(uiArsenalAmmoPanel);
            }
            else if (selectedButton == uiBtnArsenalLabo)
            {
                DisableAllButThisButton(uiBtnArsenalBonuses);
                DisableAllButThisPanel(uiBtnArsenalBonuses);
                SelectThePanelFirstButton(uiArsenalBonusesPanel);
            }
        }
    }
}
