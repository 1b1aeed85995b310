/*
 * Drives the energy window: OnEnable injects dependencies, resyncs EnergyModel and hooks its
 * amount and timestamp handlers to shared-logic energy events, which OnDestroy unhooks. Every
 * frame Update refreshes which messages and buttons show and redraws the refill countdown. Refill
 * asks SpendResourcesTool to check the premium "hard" currency; the callback buys full energy and
 * sends a bought event when the balance is enough, and the window closes either way.
 */
using System.Globalization;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Evtedor.Gui;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;

namespace MH
{
    public class EnergyScreen : GuiController
    {
        [Dependency]  private GuiManager      _guiManager;
        [Dependency]  private ISharedLogic    _sharedLogic;
        [Dependency]  private EnergyModel     _model;

        [SerializeField] private Button             _waitButton;
        [SerializeField] private Button             _refillButton;
        [SerializeField] private Button             _okButton;
        [SerializeField] private Text               _noEnergyMessage;
        [SerializeField] private Text               _maxEnergyMessage;
        [SerializeField] private Text               _energyCountText;
        [SerializeField] private Text               _refillCostText;
        [SerializeField] private Text               _waitForSecondsText;

        private string                              _waitText;
        private float                               _energyCount;

        public void Update()
        {
            // Injection happens here when the model is still missing, since the rest of Update
            // dereferences it.
            if (_model == null)
            {
                ContainerHolder.Container.BuildUp(this);
            }
            
            UpdateVisibility();
            // Only the Minutes and Seconds components are shown, so a span of 1:02:05 reads 02:05.
            WaitForSeconds = string.Format("{0:D2}:{1:D2}", _model.SpanToNextRefill.Minutes, _model.SpanToNextRefill.Seconds);
        }

        void OnEnable()
        {

            ContainerHolder.Container.BuildUp(this);
            _model.UpdateData();
            _sharedLogic.Data.self.player.energy.amountChanged += _model.OnChangeEnergyAmount;
            _sharedLogic.Data.self.player.energy.lastSpentTimestampChanged += _model.OnLastSpentTimestampChanged;
            _refillCostText.text = _sharedLogic.Defs.energy.refillCost.ToString(CultureInfo.InvariantCulture);
            UpdateVisibility();
        }


        private string WaitForSeconds { set
        {
            // Skipping unchanged text avoids rewriting the label every frame; the countdown only
            // changes once a second.
            if (value == _waitText)
                return;
            _waitText = value; 
            _waitForSecondsText.text = string.Format("Ждать {0}", value);
        } }

        private int EnergyCount { set
        {
            // _energyCount is a float starting at 0, so a first value of 0 returns here and leaves
            // the label untouched. The early return also ends the recursion: UpdateVisibility sets
            // EnergyCount again, but with the same value.
            if (_energyCount == value)
            {
                return;
            }
            _energyCount = value;
            _energyCountText.text = string.Format("У вас {0} из {1} энергии.", value, _model.MaxEnergy);
            UpdateVisibility();
        } }
        
        void UpdateVisibility()
        {
            EnergyCount = _model.Amount;
            // Full energy shows only the max message and OK; otherwise wait and refill show, and
            // the count line appears only between empty and full.
            _noEnergyMessage.gameObject.SetActive(_model.IsNoAnyEnergy);
            _maxEnergyMessage.gameObject.SetActive(_model.IsFullEnergy);
            _okButton.gameObject.SetActive(_model.IsFullEnergy);
            _waitButton.gameObject.SetActive(!_model.IsFullEnergy);
            _refillButton.gameObject.SetActive(!_model.IsFullEnergy);
            _energyCountText.gameObject.SetActive(!_model.IsFullEnergy && !_model.IsNoAnyEnergy);
        }

        public void OnClickRefill()
        {
            SpendResourcesTool spendResourcesTool = ContainerHolder.Container.Resolve<SpendResourcesTool>();
            int amount = _sharedLogic.Defs.energy.refillCost;
            // ProcessPurchase is passed as the callback and receives whether the hard balance
            // covers the refill cost.
            spendResourcesTool.CheckResource(amount, "hard", ProcessPurchase);
        }

        private void ProcessPurchase(bool isEnough, string resourceId)
        {
            if (isEnough)
            {
                _sharedLogic.Commands.BuyFullEnergy();
                
                var energyBoughtEvent = MellanoStats.CreateEvent<PurchaseEnergyBoughtEvent>();
                energyBoughtEvent.Cost = _sharedLogic.Defs.energy.refillCost;
                energyBoughtEvent.WindowName = _guiManager.GetPrevWindowName();
                MellanoStats.SendEvent(energyBoughtEvent);
            }
            
            _guiManager.Close(_guiManager.TryGet<EnergyScreen>());
        }

        public void OnClickClose()
        {
            _guiManager.Close(_guiManager.TryGet<EnergyScreen>());
        }

        void OnDestroy()
        {
            _sharedLogic.Data.self.player.energy.amountChanged -= _model.OnChangeEnergyAmount;
            _sharedLogic.Data.self.player.energy.lastSpentTimestampChanged -= _model.OnLastSpentTimestampChanged;
        }
    }
}
