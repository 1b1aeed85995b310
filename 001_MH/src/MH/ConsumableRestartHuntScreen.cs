/*
 * Shown after a failed mission, this screen restarts it from saved progress in one of three ways.
 * The player can use an owned save_progress consumable, buy one in the in-game shop, or watch a
 * video ad while the ReplayVideoAd counter is above zero. Closing declares the mission lost and
 * then raises OnCancel. The ad button follows ad availability and that counter through two events
 * that Start subscribes and OnDestroy removes.
 */
using UnityEngine;
using evtedor.slapi.stateTypes;
using Evtedor.SharedLogic;
using Evtedor.Gui;
using UnityDI;
using Evtedor.Gui.Controllers;
using Evtedor;
using UnityEngine.UI;
using MH;
using MH.SponsorPay;
using MH.Fortumo;
using MH.PeriodCounters;
using Elravan.Locale;

namespace MH
{
	using evtedor.slapi.defTypes;

    public class ConsumableRestartHuntScreen : GuiController
    {
        protected const string ConsumableId = "save_progress";

        [UnityEngine.SerializeField] private ConsumableItem _item;
        [UnityEngine.SerializeField] private Button _showAdbtn;
        [UnityEngine.SerializeField] private Text _progressDescription;
        [UnityEngine.SerializeField] private Text _progressAmount;

        [Dependency] protected ISharedLogic SharedLogic;
		[Dependency] protected GuiManager GuiManager;
        [Dependency] protected MissionLogic MissionLogic;
        [Dependency] protected SponsorPayManager _sponsorPayManager;
        [Dependency] protected PeriodCountersManager _periodCounterManager;

        public event System.Action OnCancel;

        protected ConsumableDef ActiveDef
        {
			get { return SharedLogic.Defs.consumables[ConsumableId]; }
        }

		protected virtual void Start () 
		{
            ContainerHolder.Container.BuildUp(this);

            _item.InitFromDef(ConsumableId, SharedLogic);

            _sponsorPayManager.OnAdsAvailableChanged += OnAdsAvailableChanged;
            _periodCounterManager.OnCounterChanged += OnCounterChanged;
            UpdateAdsState();

            _progressDescription.text = Locale.TryGet(MissionLogic.Description);
            // Shows kill progress; for example, 3 kills of 10 reads 3/10.
            _progressAmount.text = string.Format("{0}/{1}", MissionLogic.KillsCount, MissionLogic.KillsToComplete);
		}

        protected virtual void OnDestroy()
        {
            _sponsorPayManager.OnAdsAvailableChanged -= OnAdsAvailableChanged;
            _periodCounterManager.OnCounterChanged -= OnCounterChanged;
        }

        private void OnCounterChanged(string counterType, int amount)
        {
            if (counterType == "ReplayVideoAd") UpdateAdsState();
        }

        private void OnAdsAvailableChanged(bool isAvailable)
        {
            UpdateAdsState();
        }

        private void UpdateAdsState()
        {
            // Both must hold: with ads available but a ReplayVideoAd count of 0, the button stays
            // disabled.
            bool isAvailable = _sponsorPayManager.IsAdsAvailable && _periodCounterManager.GetCount("ReplayVideoAd") > 0;
            _showAdbtn.interactable = isAvailable;
        }

        public void OnClickClose() 
        {
            // OnCancel runs only after CloseSelfWindow, whatever a subclass does there.
            CloseSelfWindow();
            if (OnCancel != null)
            {
                OnCancel();
            }
        }

        public void OnUse()
        {
            var consumables = SharedLogic.Data.GetPlayer().consumables;
            // With none owned, the shop is opened and handed Execute as its callback.
            if (consumables.ContainsKey(ConsumableId) && consumables[ConsumableId].amount > 0) 
            {
                this.Execute();
            } 
            else
            {
                var screen = GuiManager.Show<ConsumableIngameShopScreen>();
                screen.GetComponent<ConsumableIngameShopScreen>().Init(_item, () => { this.Execute(); });
            }
        }

        protected void Execute()
        {
			// Sets the restart state before spending the consumable. Both steps are shared by
			// direct use, the shop path here and the offer screen.
			MissionLogic.SetSaveAndRestartState();
            SharedLogic.Commands.UseConsumable(ConsumableId);
        }

        protected virtual void CloseSelfWindow() 
        {
			GuiManager.Close(this);
            MissionLogic.SetMissionDefeat();
		}

        public override bool OnAndroidBackButton()
        {
            OnClickClose();
            return true;
        }

        public void RestartByAd()
        {
            // A finished ad spends one ReplayVideoAd count and restarts without using a
            // consumable. UpdateAdsState is passed as the second callback so the button is
            // re-evaluated.
            _sponsorPayManager.ShowAd(() =>
            {
                _periodCounterManager.Decrease("ReplayVideoAd");
                MissionLogic.SetSaveAndRestartState();
            }, UpdateAdsState);
        }
    }

}
