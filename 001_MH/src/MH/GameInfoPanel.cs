/*
 * Runs the top status panel. Init must be called first: it injects dependencies, subscribes to
 * experience and resource changes, seeds level, currencies and energy from shared state and
 * initialises the child offer panel; OnDestroy unsubscribes. Experience drives the level text and
 * the level slider, while resource changes update the soft, hard and souls labels
 * and a local PlayerResources copy used by IsResourcesEnough. Energy, extra energy and the back
 * button are polled each frame, and clicks open the energy, energy-full or premium shop windows
 * unless one is already shown.
 */
using System.Collections.Generic;
using System.Globalization;
using Elravan.Common;
using Elravan.Resources;
using Evtedor.Models;
using UnityDI;
using UnityEngine;
using evtedor.slapi.stateTypes;
using UnityEngine.UI;
using Evtedor.SharedLogic;
using Evtedor.Gui;

namespace MH
{
    public class GameInfoPanel : GuiController
    {
        [SerializeField] private Slider     _levelSlider;
        [SerializeField] private Text       _levelText;
        [SerializeField] private Slider     _energySlider;
        [SerializeField] private Text       _hardText;
        [SerializeField] private Text       _softText;
        [SerializeField] private Text       _soulsText;
        [SerializeField] private Button     _backButton;
        
        [SerializeField] private GameObject _extraEnergyObj;
        [SerializeField] private Text _extraEnergyAmount;

        [Dependency] private ISharedLogic      _sharedLogic;
        [Dependency] private NewsModel         _newsModel;
        [Dependency] private GuiManager        _guiManager;
        [Dependency] private EnergyModel       EnergyModel;
        [Dependency] private PlayerModel       PlayerModel;

        /// <summary>
        /// Null until the first value arrives, which lets the setter tell the initial load from a
        /// real gain.
        /// </summary>
        private int? _exp;
        private int _level;
        private float _energy;
        /// <summary>
        /// Starts at -1 so the first assignment always differs, even for 0, and the badge is hidden
        /// or shown on the first pass.
        /// </summary>
        private float _extraEnergy = -1;

        private PlayerResources Resources { get; set; }

        public void Init()
        {
            ContainerHolder.Container.BuildUp(this);

            Resources = new PlayerResources();

            _sharedLogic.Data.self.player.expChanged += SetExp;
            _sharedLogic.Data.self.player.resources.ItemChanged += SetResource;

            Experience = _sharedLogic.Data.GetPlayer().exp;
            Level = GetLevelFromExp(Experience.Value);

            UpdateResources();

            EnergyAmount = EnergyModel.Amount;
            _backButton.gameObject.SetActive(_guiManager.CanGoBack());
            ExtraEnergyAmount = EnergyModel.ExtraAmount;

            OfferInfoController offerInfoController = GetComponentInChildren<OfferInfoController>();
            offerInfoController.Init();
        }

        void Update()
        {
            EnergyAmount = EnergyModel.Amount;
            _backButton.gameObject.SetActive(_guiManager.CanGoBack());
            ExtraEnergyAmount = EnergyModel.ExtraAmount;
        }

        public void OnShowEnergyClick()
        {
            // Both branches open the energy window, which shows its full layout when energy is
            // full; it is shown only if no instance exists yet, so repeated taps never stack copies.
            if (EnergyModel.IsFullEnergy)
            {
                if (_guiManager.TryGet<EnergyScreen>() != null)
                    return;

                _guiManager.Show<EnergyScreen>(Elravan.Gui.DisplayMode.LeaveCurrent);
            }
            else
            {
                if (_guiManager.TryGet<EnergyScreen>() != null)
                    return;

                _guiManager.Show<EnergyScreen>(Elravan.Gui.DisplayMode.LeaveCurrent);
            }
        }

        public void OnBack()
        {
            _guiManager.Back();
        }

        private int? Experience
        {
            get { return _exp; }
            set
            {
                // Only a changed, non-null value is applied; SetExp also drops nulls, so
                // experience is never cleared once known.
                if (_exp != value && value != null)
                {
                    // The level-up news is PlayerModel's, which follows the same exp change.
                    _exp = value;

                    if (!_exp.HasValue)
                        return;

                    Level = GetLevelFromExp(_exp.Value);
                    // Example: if playerLevelsTable[1].exp is 100 and [2].exp is 250, level 2
                    // gives a slider from 100 to 250; level 1 starts at 0.
                    _levelSlider.minValue = CurrentLevelExperience;
                    _levelSlider.maxValue = NextLevelExperience;
                    _levelSlider.value = _exp.Value;
                }
            }
        }

        private float EnergyAmount
        {
            set
            {
                // No change check here, so the slider is written every frame from Update.
                _energy = value;
                _energySlider.value = _energy;
            }
        }
        
        private float ExtraEnergyAmount
        {
            set
            {
                if (_extraEnergy != value)
                {
                    _extraEnergy = value;
                    _extraEnergyObj.SetActive(_extraEnergy > 0);
                    _extraEnergyAmount.text = _extraEnergy.ToString();
                }
            }
        }

        public int Level
        {
            get { return _level; }
            set
            {
                if (_level==value)
                    return;

                _level = value;
                _levelText.text = _level.ToString(CultureInfo.InvariantCulture);
            }
        }

        public int NextLevelExperience
        {
            // Returns -1 before dependencies are injected; afterwards playerLevelsTable is indexed
            // by the current level.
            get { if (_sharedLogic == null)  return -1; return _sharedLogic.Defs.playerLevelsTable[_level].exp; }
        }

        public int CurrentLevelExperience
        {
            get { return _level > 1 ? _sharedLogic.Defs.playerLevelsTable[_level - 1].exp : 0; }
        }

        void OnDestroy()
        {
            _sharedLogic.Data.self.player.expChanged -= SetExp;
            _sharedLogic.Data.self.player.resources.ItemChanged -= SetResource;
        }

        public bool IsResourcesEnough(PlayerResources requireResources, out PlayerResources deficitResources)
        {
            deficitResources = null;

            // Example: requiring 30 hard with 12 held records a deficit of 18 hard; the deficit
            // object is created only on the first shortfall, so an empty requirement returns true
            // with a null deficit.
            foreach (KeyValuePair<string, int> keyValuePair in requireResources)
            {
                // Reads the local copy filled by SetResource, not shared state directly.
                int count = Resources.GetResource(keyValuePair.Key);
                if (count < keyValuePair.Value)
                {
                    if (deficitResources == null)
                        deficitResources = new PlayerResources();

                    deficitResources.SetResource(keyValuePair.Key, keyValuePair.Value - count);
                }
            }

            return deficitResources == null;
        }

        public int GetResource(string resourceName)
        {
            return Resources.GetResource(resourceName);
        }

        public void UpdateResources()
        {
            // Removing before adding keeps exactly one subscription even though Init has already
            // subscribed and this method can be called again.
            _sharedLogic.Data.self.player.resources.ItemChanged -= SetResource;
            _sharedLogic.Data.self.player.resources.ItemChanged += SetResource;

            var resources = _sharedLogic.Data.GetPlayer().resources;

            // Feeding every stored resource through SetResource fills the local copy and all three
            // labels.
            foreach (var resourceName in resources.Keys)
            {
                SetResource(resourceName, resources[resourceName]);
            }
        }

        void SetResource(string resourceName, int? value)
        {
            // The local copy receives the value, null included, before the label update is
            // skipped.
            Resources.SetResource(resourceName, value);

            if (!value.HasValue)
                return;

            // Resource ids other than these three update only the local copy.
            switch (resourceName)
            {
                case "soft":
                    _softText.text = value.Value.ToString(CultureInfo.InvariantCulture);
                    break;
                case "hard":
                    _hardText.text = value.Value.ToString(CultureInfo.InvariantCulture);
                    break;
                case "souls":
                    _soulsText.text = value.Value.ToString(CultureInfo.InvariantCulture);
                    break;
            }
        }

        void SetExp(int? exp)
        {
            if (exp == null)
                return;

            Experience = exp;
        }

        int GetLevelFromExp(int exp)
        {
            return _sharedLogic.Queries.GetLevel(exp);
        }

        public void OnPurchaseClick()
        {
            // Returns early if the shop is already open, so a second tap does not open another.
            var existPremiumShopScreen = _guiManager.TryGet<PremiumShop.PremiumShopScreen>();
            if (existPremiumShopScreen != null)
                return;

            var screen = _guiManager.Show<PremiumShop.PremiumShopScreen>(Elravan.Gui.DisplayMode.MinimalTransition);
            screen.Init();
        }

        public override bool OnAndroidBackButton()
        {
            return false;
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
