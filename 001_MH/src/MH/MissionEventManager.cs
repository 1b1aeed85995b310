/*
 * Gathers statistics for the current mission and sends a win or fail analytics event when it ends.
 * It watches shared-logic player data to learn when a mission enters InProgress. It then hooks
 * MissionLogic for outcome changes and GameController for shot counts. Counters and elapsed time
 * survive a Continue after defeat, so the next event includes the earlier attempt; they reset on
 * the next fresh start.
 */
using MH.Achievements;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;
using evtedor.slapi.defTypes;
using System.Collections.Generic;
using System.Text;
using UnityDI;
using UnityEngine;
using Elravan.SharedLogic;
using MH.WeaponSystem;
using evtedor.slapi.stateTypes;

namespace MH {
    public class MissionEventManager : MonoBehaviour {
        [Dependency]
        private ISharedLogic _sharedLogic;

        private float _startTime;
        private float _endTime;
        /// <summary>
        /// Seconds spent in earlier attempts of the same mission, added in on Continue and cleared
        /// by ClearStats.
        /// </summary>
        private float _lastTryTime;
        private MissionLogic _missionLogic;
        private GameController _gameController;
        /// <summary>
        /// Set by Continue so the next InProgress keeps the stats, and reported as IfProgressSaved;
        /// cleared after each sent event.
        /// </summary>
        private bool _isProgressSaved;

        /// <summary>
        /// Bit flags for the boosters used during the mission, accumulated by SetMissionStat.
        /// </summary>
        private MissionStatsMask _missionStats;

        private int _shootCount;
        private int _accurateShotCount;
        private int _sniperShotCount;

        private void Start() {
            ContainerHolder.Container.BuildUp(this);

            // Subscribing at three levels keeps OnStateChanged attached when either the whole
            // player data or just its current mission state object is replaced.
            _sharedLogic.Data.selfChanged += OnSelfChanged;
            _sharedLogic.Data.self.currentMissionStateChanged += OnCurrentMissionStateChanged;
            _sharedLogic.Data.self.currentMissionState.stateChanged += OnStateChanged;
        }

        private void OnStateChanged(string state)
        {
            if(state == MissionState.InProgress.ToString()) 
            {
                // Removing each handler before adding it keeps a single subscription when
                // InProgress is entered again, as after Continue.
                _missionLogic = ContainerHolder.Container.Resolve<MissionLogic>();
                _missionLogic.OnMissionStateChanged -= OnMissionStateChanged;
                _missionLogic.OnMissionStateChanged += OnMissionStateChanged;

                _gameController = ContainerHolder.Container.Resolve<GameController>();
                _gameController.OnShoot -= OnShoot;
                _gameController.OnShoot += OnShoot;

                _gameController.OnSniperShot -= OnSniperShot;
                _gameController.OnSniperShot += OnSniperShot;

                _gameController.OnAccurateShot -= OnAccurateShot;
                _gameController.OnAccurateShot += OnAccurateShot;

                _startTime = Time.time;

                if (!_isProgressSaved) {
                    ClearStats();
                }
            }
        }

        private void OnAccurateShot() 
        {
            ++_accurateShotCount;
        }

        private void OnSniperShot() 
        {
            ++_sniperShotCount;
        }

        private void OnShoot(WeaponDispatcher owner) {
            ++_shootCount;
        }

        private void SendEvent(MissionEvent missionEvent) {
            MellanoStats.SendEvent(missionEvent);
        }

        private void OnMissionStateChanged(MissionState missionState) {
            MissionEvent missionEvent;
            if (missionState == MissionState.Defeat) {
                _endTime = Time.time;

                // FailReason.None is reported as the lose reason Cancel.
                missionEvent = MellanoStats.CreateEvent<MissionFailEvent>(skipLogicdata: true);
                ((MissionFailEvent) missionEvent).LoseReason = _missionLogic.FailReason == MissionFailReason.None
                    ? "Cancel"
                    : _missionLogic.FailReason.ToString();
            } else if (missionState == MissionState.Win) {
                missionEvent = MellanoStats.CreateEvent<MissionWinEvent>(skipLogicdata: true);
            } else if (missionState == MissionState.Continue) {
                // Example: the first attempt starts at 10 s and is defeated at 50 s, so Continue
                // adds 40. The second starts at 60 s and is defeated at 90 s, giving MissionLength
                // 90 - 60 + 40 = 70 in its fail event.
                _lastTryTime += _endTime - _startTime;
                _isProgressSaved = true;
                return;
            } else if (missionState == MissionState.Complete || missionState == MissionState.Failed) 
            {
                // Complete and Failed only stamp the end time; no event is sent for them.
                _endTime = Time.time;
                return;
            } else {
                return;
            }

            FillMissionEvent(missionEvent);
            SendEvent(missionEvent);

           // The flag has already been reported in the sent event, so it is reset here; a
           // following Continue sets it again.
           _isProgressSaved = false;
        }

        /// <summary>
        /// Runs when the player's mission state object is replaced, attaching OnStateChanged to the
        /// new one.
        /// </summary>
        private void OnCurrentMissionStateChanged(evtedor.slapi.stateTypes.MissionState missionState) {
            missionState.stateChanged += OnStateChanged;
        }

        private void OnSelfChanged(PlayerData playerData) {
            _sharedLogic.Data.self.currentMissionStateChanged += OnCurrentMissionStateChanged;
            _sharedLogic.Data.self.currentMissionState.stateChanged += OnStateChanged;
        }

        private void OnDestroy() {
            _sharedLogic.Data.selfChanged -= OnSelfChanged;
            _sharedLogic.Data.self.currentMissionStateChanged -= OnCurrentMissionStateChanged;
            _sharedLogic.Data.self.currentMissionState.stateChanged -= OnStateChanged;

            if(_missionLogic != null) {
                _missionLogic.OnMissionStateChanged -= OnMissionStateChanged;
            }
            if(_gameController != null) {
                _gameController.OnShoot -= OnShoot;
                _gameController.OnSniperShot -= OnSniperShot;
                _gameController.OnAccurateShot -= OnAccurateShot;
            }
        }

        public void SetMissionStat(MissionStatsMask missionStats) {
            // Flags are OR-ed in, so a booster used at any point stays recorded until ClearStats.
            _missionStats |= missionStats;
        }

        private void ClearStats() {
            _missionStats = MissionStatsMask.None;
            _shootCount = 0;
            _sniperShotCount = 0;
            _accurateShotCount = 0;
            _lastTryTime = 0f;
        }

        private void FillMissionEvent(MissionEvent missionEvent) {
            var missionId = _sharedLogic.Data.self.currentMissionId;
            var missionPreset = _sharedLogic.Defs.missions[missionId];

            var weaponName = _sharedLogic.Data.self.player.primaryWeaponId;
            var weaponDef = _sharedLogic.Defs.weapons[weaponName];

            int passCount;
            if (!_sharedLogic.Data.self.missionPassCount.TryGetValue(missionId, out passCount)) {
                passCount = 1;
            }

            missionEvent.AttemptNum = passCount;
            // Each test masks a single bit, so other set flags don't affect it.
            missionEvent.IfDoubleDamage = (_missionStats & MissionStatsMask.UsedDamageBoost) == MissionStatsMask.UsedDamageBoost;
            missionEvent.IfElixir = (_missionStats & MissionStatsMask.UsedExtraVision) == MissionStatsMask.UsedExtraVision;
            missionEvent.IfSlowTime = (_missionStats & MissionStatsMask.UsedTimeSlow) == MissionStatsMask.UsedTimeSlow;

            missionEvent.IfProgressSaved = _isProgressSaved;

            missionEvent.MissionLength = _endTime - _startTime + _lastTryTime;
            missionEvent.MissionName = missionId;
            missionEvent.MissionReward = FormatRewardValue(missionPreset.reward, missionEvent is MissionWinEvent);
            missionEvent.MissionType = missionPreset.type;
            missionEvent.RecWeaponDamage = (float) missionPreset.maxWeaponParams["damage"];
            // A named required weapon takes precedence; when it is empty, the required weapon
            // group is reported.
            missionEvent.RecWeaponName = string.IsNullOrEmpty(missionPreset.requiredWeapon) ? missionPreset.requiredWeaponGroup : missionPreset.requiredWeapon;
            missionEvent.ShotsFired = _shootCount;
            missionEvent.SniperShots = _sniperShotCount;
            missionEvent.AccurateShots = _accurateShotCount;
            missionEvent.WeaponClass = weaponDef.group;
            missionEvent.WeaponDamage = (float) _sharedLogic.Queries.GetWeaponParameter(weaponName, "damage");
            missionEvent.WeaponGrade = FormatUpgrades(_sharedLogic.Data.self.player.ownedWeapons[weaponName].upgrades);
            missionEvent.WeaponName = weaponName;
        }

        /// <summary>
        /// Builds a JSON-like object mapping each owned upgrade key to its upgrade level, e.g.
        /// {"a":2,"b":1}; null upgrades give {}.
        /// </summary>
        private string FormatUpgrades(Dictionary<string, OwnedUpgrade> upgrades) {
            if(upgrades == null) {
                return "{}";
            }

            StringBuilder builder = new StringBuilder("{");
            foreach(var item in upgrades) {
                builder.Append("\"");
                builder.Append(item.Key);
                builder.Append("\":");
                WeaponUpgrade upgradeDef = _sharedLogic.Defs.weaponUpgrades[item.Value.upgradeId];
                builder.Append(upgradeDef.level);
                builder.Append(",");
            }

            // Drops the trailing comma left by the last entry; with no entries, the only character
            // is the opening brace, which must stay.
            if(upgrades.Count > 0) {
                builder.Remove(builder.Length - 1, 1);
            }

            builder.Append("}");
            return builder.ToString();
        }

        /// <summary>
        /// A win reports the preset's reward resources. Any other outcome reports only the souls
        /// earned so far, under soft: 15 earned gives soft 15, and none gives an empty set.
        /// </summary>
        private string FormatRewardValue(RewardValue rewardValue, bool isWin) {
            int souls = _sharedLogic.Queries.GetEarnedReward();
            var resources = rewardValue.resources;
            if(!isWin) {
                resources = new Dictionary<string, int>();
                if(souls > 0)
                    resources.Add("soft", souls);
            }

            return ResourceUtils.FormatResourcesValue(resources, isWin, souls);
        }
    }
}
