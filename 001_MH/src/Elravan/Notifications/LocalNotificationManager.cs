/*
 * Schedules local reminders while the app is paused and cancels them all when it starts or
 * resumes, so reminders only fire for a player who has left the game. The component lives across
 * scene loads. On pause it resolves the shared game logic from the container and stores it in
 * _sharedLogic; only then does it run the setup methods, which all read that field. Each reminder
 * is turned into a delay from now and handed to the Android alarm service.
 */
using UnityEngine;
using System;
using Elravan.SharedLogic;
using Elravan.Common;
using MH;
using evtedor.slapi.defTypes;
using Elravan.Locale;
using Evtedor.SharedLogic;

namespace Elravan.Notifications
{
    public class LocalNotificationManager : MonoBehaviour
    {
        ISharedLogic _sharedLogic;

        void Start()
        {
            this.ClearOthers();
            DontDestroyOnLoad(gameObject);

            // Removes alarms left over from an earlier session as soon as the game runs.
            CancelAllNotifications();
        }

        public void OnApplicationPause(bool pause)
        {
            if (!pause)
            {
                CancelAllNotifications();
            }
            else if(ContainerHolder.Container != null)
            {
                // Without a container nothing is scheduled on this pause; the logic is resolved
                // again on every pause, so the setups see current data.
                _sharedLogic = ContainerHolder.Container.Resolve<ISharedLogic>();
                SetupNotifications();
            }
        }

        private void AddNotification(string id, string title, string message, DateTime fireDate)
        {
            // Turns the absolute fire date back into a delay in milliseconds; the message text is
            // sent as both ticker and subtitle, with no repeat and no removal delay.
            TimeSpan t = fireDate - DateTime.Now;
            AndroidAlarmNotificationService.Instance.ScheduleNotification(id, message, title, message, (long)t.TotalMilliseconds, 0, 0);
        }

        private void SetupNotifications()
        {
            SetupEnergyRefiled();
            SetupWeaponUpgradeFinished();
            SetupNextDailyBonus();
            SetupMissingInAction();
        }

        private void CancelAllNotifications()
        {
            AndroidAlarmNotificationService.Instance.CancelAllAlarms();
        }

        private void SetupEnergyRefiled()
        {
            EnergyDef ed = _sharedLogic.Defs.energy;

            var timeProvider = ContainerHolder.Container.Resolve<TimeProvider>();
            int currentEnergy = _sharedLogic.Queries.GetEnergyAmountOnLastSpent(timeProvider.GetTime());
            // This is the time to refill from the energy at the last spend up to the maximum: with
            // maximum 10, energy 7 and a refill duration of 300000, it is 900000.
            long energyFullTimestamp = (long)((ed.maximumEnergy - currentEnergy) * ed.onePointRefillDuration);
            long lastSpentEnergyTimestamp = (long)_sharedLogic.Data.self.player.energy.lastSpentTimestamp;
            // The remaining delay is used as milliseconds: if the last spend was 200000 before
            // now, t is 900000 + (now - 200000) - now = 700000, about 11.7 minutes. A t of zero or
            // less means energy is already full, and no reminder is made.
            long t = energyFullTimestamp + lastSpentEnergyTimestamp - timeProvider.GetTime();
            if (t > 0)
            {
                DateTime fireDate = DateTime.Now.AddMilliseconds(t);
                AddNotification("notification_full_energy", Locale.Locale.TryGet("notification_title"), Locale.Locale.TryGet("notification_full_energy"), fireDate);
            }
        }

        private void SetupWeaponUpgradeFinished()
        {
            var timeProvider = ContainerHolder.Container.Resolve<TimeProvider>();
            int weaponIndex = 0;
            // Ids carry the position of the weapon and upgrade in enumeration order rather than
            // any key.
            foreach (var owpn in _sharedLogic.Data.self.player.ownedWeapons.Values)
            {
                int upgradeIndex = 0;
                foreach (var oupg in owpn.upgrades.Values)
                {
                    // The delay is the time left until endTime, counted from now, and a
                    // span of zero or less schedules nothing.
                    long t = (long)(oupg.state.endTime - timeProvider.GetTime());
                    if (t > 0)
                    {
                        DateTime fireDate = DateTime.Now.AddMilliseconds(t);
                        AddNotification("notification_upgrade_finished_" + weaponIndex + "_" + upgradeIndex, Locale.Locale.TryGet("notification_title"), Locale.Locale.TryGet("notification_upgrade_finished"), fireDate);
                    }
                    
                    ++upgradeIndex;
                }
                
                long wt = (long)(owpn.state.endTime - timeProvider.GetTime());
                if(wt > 0)
                {
                    DateTime fireDate = DateTime.Now.AddMilliseconds(wt);
                    AddNotification("notification_weapon_delivered_" + weaponIndex, Locale.Locale.TryGet("notification_title"), Locale.Locale.TryGet("notification_weapon_delivered"), fireDate);
                }
                ++weaponIndex;
            }
        }

        private void SetupNextDailyBonus()
        {
            TimeProvider time = ContainerHolder.Container.Resolve<TimeProvider>();
            double? nextDailyBonus = _sharedLogic.Data.self.nextDailyBonusTime;
            // Server time is the time provider's value plus the player's tzOffset, and it stays
            // null when tzOffset is null.
            long? serverTime = _sharedLogic.Data.self.tzOffset != null ? (long?)time.GetTime() + _sharedLogic.Data.self.tzOffset : null;

            if (nextDailyBonus != null && serverTime != null)
            {
                // With the next bonus at 1000000 and server time at 400000, the delay is 600000,
                // which is ten minutes; a bonus that is already due gives zero or less and is
                // skipped.
                double? nextDailyBonusOffset = nextDailyBonus.Value - serverTime;
                long nextDailyBonusTime = (long)nextDailyBonusOffset.Value;
                if (nextDailyBonusTime > 0)
                {
                    DateTime fireDate = DateTime.Now.AddMilliseconds(nextDailyBonusTime);
                    AddNotification("notification_next_dailybonus", Locale.Locale.TryGet("notification_title"), Locale.Locale.TryGet("notification_next_dailybonus"), fireDate);
                }
            }
        }

        private void SetupMissingInAction()
        {
            // Four inactivity reminders are set at 3, 7, 14 and 30 days from the pause; because
            // resuming cancels all alarms, each one fires only if the player stays away that long.
            DateTime fireDate = DateTime.Now.AddDays(3);
            AddNotification("notification_mia_3", Locale.Locale.TryGet("notification_title"), Locale.Locale.TryGet("notification_mia_3"), fireDate);
            fireDate = DateTime.Now.AddDays(7);
            AddNotification("notification_mia_7", Locale.Locale.TryGet("notification_title"), Locale.Locale.TryGet("notification_mia_7"), fireDate);
            fireDate = DateTime.Now.AddDays(14);
            AddNotification("notification_mia_14", Locale.Locale.TryGet("notification_title"), Locale.Locale.TryGet("notification_mia_14"), fireDate);
            fireDate = DateTime.Now.AddDays(30);
            AddNotification("notification_mia_30", Locale.Locale.TryGet("notification_title"), Locale.Locale.TryGet("notification_mia_30"), fireDate);
        }
    }
}
