/*
 * Tracks the player's energy for the UI by mirroring shared-logic state and turning time since the
 * last spend into refilled points. Start injects dependencies, reads the maximum and subscribes to
 * five state events whose handlers all funnel into the parameterless UpdateData; OnDestroy removes
 * the same five. UpdateData copies the stored amount, last-spent timestamp and extra energy, sets
 * the refill deadline and raises OnEnergyChanged, and Update polls that deadline each frame.
 */
using System;
using System.Linq;
using UnityDI;
using UnityEngine;
using evtedor.slapi.stateTypes;
using Evtedor.SharedLogic;
using Evtedor.Mellano;
using Elravan.Common;

namespace MH
{
    public class EnergyModel : MonoBehaviour
    {
        [Dependency] private ISharedLogic _sharedLogic;
        [Dependency] private TimeProvider _timeProvider;
        [Dependency] private Evtedor.Gui.GuiManager _guiManager;

        /// <summary>
        /// Starts with an empty handler, so raising it never needs a null check.
        /// </summary>
        public event Action OnEnergyChanged = () => { };

        /// <summary>
        /// Zero means no refill is pending and stops the polling in Update; UpdateData sets zero
        /// whenever IsFullEnergy holds.
        /// </summary>
        private long _nextRefillTime;
        private bool _skipUpdate;
        private int _amount;

        public DateTime LastSpentTimestamp { get; set; }


        void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            MaxEnergy = _sharedLogic.Defs.energy.maximumEnergy;
            _sharedLogic.Data.self.player.energy.amountChanged += UpdateData;
            _sharedLogic.Data.self.player.energyChanged += UpdateData;
            _sharedLogic.Data.self.playerChanged += UpdateData;
            _sharedLogic.Data.self.player.extraEnergyChanged += UpdateData;
            _sharedLogic.Data.self.player.energy.lastSpentTimestampChanged += UpdateData;
            UpdateData();
        }

        public void SetSkipUpdate(bool _skip)
        {
            _skipUpdate = _skip;
        }

        /// <summary>
        /// These typed overloads exist only to match the event signatures; each drops its argument
        /// and resyncs everything from shared state.
        /// </summary>
        void UpdateData(double lastSpentTime)
        {
            UpdateData();
        }
        
        void UpdateData(evtedor.slapi.stateTypes.Player obj)
        {
            UpdateData();
        }
        
        void UpdateData(evtedor.slapi.stateTypes.Energy obj)
        {
            UpdateData();
        }

        void OnDestroy()
        {
            _sharedLogic.Data.self.player.energy.amountChanged -= UpdateData;
            _sharedLogic.Data.self.player.energyChanged -= UpdateData;
            _sharedLogic.Data.self.playerChanged -= UpdateData;
            _sharedLogic.Data.self.player.extraEnergyChanged -= UpdateData;
            _sharedLogic.Data.self.player.energy.lastSpentTimestampChanged -= UpdateData;
        }
        
        void UpdateData(int obj)
        {
            UpdateData();
        }

        void Update()
        {
            if (_skipUpdate)
                return;

            if (_nextRefillTime > 0)
            {
                var currentTime = _timeProvider.GetTime();

                if (currentTime > _nextRefillTime)
                {
                    UpdateData();
                }
            }
        }

        public void UpdateData()
        {
            // LastSpentTimestamp must be set before SpanToNextRefill is read below, because that
            // span is measured from it.
            Amount = _sharedLogic.Queries.GetEnergyAmountOnLastSpent(_timeProvider.GetTime());
            LastSpentTimestamp = TimeUtils.ConvertFromUnixTimestamp(_sharedLogic.Data.GetPlayer().energy.lastSpentTimestamp);
            ExtraAmount = _sharedLogic.Data.self.player.extraEnergy;
            
            _nextRefillTime = IsFullEnergy ? 0 : (long)SpanToNextRefill.TotalMilliseconds;
            OnEnergyChanged();
        }

        public bool IsFullEnergy { get { return Amount >= MaxEnergy; } }
        public bool IsNoAnyEnergy { get { return Amount <= 0; } }

        public int MaxEnergyToPlay
        {
            get
            {
                // Only missions whose region is a key of the player's regions count; if none
                // match, Max throws InvalidOperationException.
                var processedRegions = _sharedLogic.Data.self.regions.Keys.ToArray();
                var missions = _sharedLogic.Defs.missions.Values.Where(m => processedRegions.Contains(m.region));
                return missions.Max(m => m.energyCost);
            }
        }


        public int RefillCost { get { return _sharedLogic.Defs.energy.refillCost; } }

        /// <summary>
        /// The regular energy now: the amount stored at the last spend (what UpdateData sets) with
        /// the refill since then.
        /// </summary>
        public int Amount
        {
            get { return _amount + AmountRestoredByTime; }
            set { _amount = value; }
        }

        public int ExtraAmount { get; private set; }

        /// <summary>
        /// Example: MaxEnergy 50, _amount 40, a 60000 ms refill step and 150000 ms since last spent
        /// give 2.5, truncated to 2 and capped by the 10 missing points; with 3 extra energy the
        /// total is 45.
        /// </summary>
        public int TotalAmount { get { return _amount + AmountRestoredByTime + ExtraAmount; } }

        public int MaxEnergy { get; private set; }

        private int EmptyEnergyAmount { get { return MaxEnergy - _amount; } }

        private int AmountRestoredByTime
        {
            // The cap keeps time-based refill from lifting the base amount above MaxEnergy; extra
            // energy is added separately.
            get { return Mathf.Min(EmptyEnergyAmount, (int)(DurationFromLastSpent.TotalMilliseconds / OnePointRefillDuration.TotalMilliseconds)); }
        }

        private TimeSpan OnePointRefillDuration
        {
            get { return TimeSpan.FromMilliseconds(_sharedLogic.Defs.energy.onePointRefillDuration); }
        }

        public TimeSpan SpanToNextRefill
        {
            get
            {
                // In the same example 150000 % 60000 leaves 30000 ms into the current point, so
                // 30000 ms remain until the next one.
                var timeOfIncompleteStroke = TimeSpan.FromMilliseconds(DurationFromLastSpent.TotalMilliseconds % OnePointRefillDuration.TotalMilliseconds);
                return OnePointRefillDuration - timeOfIncompleteStroke;
            }
        }

        public void SpendAllEnergy()
        {
            while (Amount > 0)
            {
                _sharedLogic.Commands.DebugSpendEnergy();
                UpdateData();
            }
        }

        public bool CheckEnoughEnergy(int requiredEnergy)
        {
            // TotalAmount is used, so time-refilled and extra energy count; on a shortfall the
            // energy window opens over the current one and a shown event records the refill cost
            // and the window the player came from.
            bool checkResult = TotalAmount >= requiredEnergy;
            if(!checkResult)
            {
                _guiManager.Show<EnergyScreen>(Elravan.Gui.DisplayMode.LeaveCurrent);
                var energyShownEvent = MellanoStats.CreateEvent<Evtedor.Mellano.Events.PurchaseEnergyShownEvent>();
                energyShownEvent.Cost = _sharedLogic.Defs.energy.refillCost;
                energyShownEvent.WindowName = _guiManager.GetPrevWindowName();
                MellanoStats.SendEvent(energyShownEvent);
            }
            return checkResult;
        }

        private TimeSpan DurationFromLastSpent
        {
            get { return _timeProvider.GetDotNetTime() - LastSpentTimestamp; }
        }

        public void OnLastSpentTimestampChanged(double d)
        {
            LastSpentTimestamp = TimeUtils.ConvertFromUnixTimestamp(d);
        }

        /// <summary>
        /// EnergyScreen wires this to amountChanged; it writes the base amount directly, bypassing
        /// the shared-logic query, then notifies listeners.
        /// </summary>
        public void OnChangeEnergyAmount(int i)
        {
            _amount = i;
            OnEnergyChanged();
        }
    }
}
