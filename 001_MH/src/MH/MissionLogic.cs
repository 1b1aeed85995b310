/*
 * Runs one mission on the client: it mirrors the mission state held by the shared logic, keeps a
 * countdown that can be paused and slowed, and forwards kills, escapes and deaths from the
 * GameController to shared-logic commands. Start injects dependencies and subscribes to controller
 * and state-change events. It then reads the initial state, body part, view limits, duration and
 * slow factor from the current mission definition. State changes coming back from the shared logic
 * pass through the State setter, which tells the GameController when a mission starts or ends and
 * raises OnMissionStateChanged. Listeners get OnMissionUpdate after each handled kill or escape,
 * and get OnMissionTargetFailed or OnMissionTimeElapsed with FailReason already set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MH.Achievements;
using MH.AI;
using MH.Trigger;
using MH.WeaponSystem;
using Elravan.SharedLogic;
using Evtedor;
using Evtedor.SharedLogic;
using evtedor.modules.util;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using UnityEngine;


namespace MH
{
	public class MissionLogic : MonoBehaviour
	{
		public const int _timeEndSoonSeconds = 15;

		[UnityDI.Dependency]
		private GameController _gameController;
		[UnityDI.Dependency]
		private RotationController _rotationController;
		[UnityDI.Dependency]
		private ISharedLogic _logic;
		[UnityDI.Dependency]
		private TimeProvider _timeProvider;
		[UnityDI.Dependency]
		private TriggerManager _triggerManager;
		[UnityDI.Dependency]
		private CameraStack _cameraStack;
		[UnityDI.Dependency]
		private GamePause _gamePause;
		[UnityDI.Dependency]
		private MissionAchievementManager _missionAchievementManager;
		private MissionState _state;
		/// <summary>
		/// Real time the countdown was last restarted from; elapsed time is measured against it,
		/// and Duration is reduced whenever it is reset.
		/// </summary>
		private DateTime _startTime;
		private bool _paused;
		public bool SlowUsed;
		/// <summary>
		/// Multiplier applied to elapsed time once SlowUsed is set, read from the time_slow
		/// consumable definition.
		/// </summary>
		private double _slowAmount;
		private List<GameObject> _monsters;

		public System.Action OnMissionUpdate = () => { };
		public System.Action OnMissionTimeElapsed = () => { };
		public System.Action OnMissionTargetFailed = () => { };
		public event System.Action<MissionState> OnMissionStateChanged = s => { };

		public int TimeEndSoonSeconds => _timeEndSoonSeconds;

		public string Description => CurrentMissionDef.description;

		public int KillsToComplete => CurrentMissionDef.killsToComplete;

        /// <summary>
        /// Holds the milliseconds left as of _startTime, not a fixed length: SetPause and
        /// SetSlowUsed subtract elapsed time from it.
        /// </summary>
        public double Duration { get; set; }
        public BodyPartType BodyPart { get; private set; }
        public int KillsCount => _logic.Queries.GetKillsCount();
        public int EarnedReward => _logic.Queries.GetEarnedReward();

	    public MissionFailReason FailReason { get; private set; }

		public bool HasTimer()
	    {
		    // A duration of 0 in the mission definition means the mission is untimed.
		    return CurrentMissionDef.duration != 0;
	    }

        public MissionPresetDef CurrentMissionDef
        {
            get
            {
                // Resolves the logic directly when the property is read before Start has injected
                // dependencies.
                if (_logic == null)
                {
                    _logic = ContainerHolder.Container.Resolve<ISharedLogic>();
                }
                var currMissionId = _logic.Data.self.currentMissionId;
                return _logic.Defs.missions[currMissionId];
            }
        }
		public GameObject[] Monsters => _monsters.ToArray();

		public MissionState State
		{
			get { return _state; }
			private set
			{
				// OnMissionStarted runs before the new value is stored, and only for the step from
				// Intro to InProgress.
				if (_state == MissionState.Intro && value == MissionState.InProgress)
				{
					_gameController.OnMissionStarted();
				}
				_state = value;
				OnMissionStateChanged(_state);
				// OnMissionEnded is called only after listeners have already seen the new state.
				if (_state == MissionState.Failed || _state == MissionState.Complete)
				{
					_gameController.OnMissionEnded();
				}
			}
		}

		private void Start()
		{
			// Injection must come first, because every later line uses injected fields.
			ContainerHolder.Container.BuildUp(this);
			_monsters = new List<GameObject>();
			_gameController.OnDeath += OnMonsterDeath;
			_gameController.OnMonsterEscaped += OnMonsterEscaped;
			_gameController.OnSpawn += OnMonsterSpawn;
			_gameController.OnPlayerDeath += OnPlayerDeath;
			_gameController.OnHostageDeath += OnHostageDeath;
			_gameController.OnMissionTimeElapsed += OnTimeElapsed;
			OnMissionUpdate();
			_logic.Data.self.currentMissionStateChanged += OncurrentMissionStateChanged;
			// Subscribes to the current state object; OncurrentMissionStateChanged adds the same
			// handler to any object that replaces it.
			_logic.Data.self.currentMissionState.stateChanged += CurrentMissionStateOnChanged;
			// Setting the saved state through the setter fires the same start and end
			// notifications as a live change.
			State = (MissionState) Enum.Parse(typeof (MissionState), _logic.Data.self.currentMissionState.state);
			BodyPart = (BodyPartType) Enum.Parse(typeof (BodyPartType), CurrentMissionDef.bodyPart);
            Duration = CurrentMissionDef.duration;
			_slowAmount = _logic.Defs.consumables["time_slow"].value;
		}

		/// <summary>
		/// The player's rig comes with the spawner, after Start: once it is built up again, the
		/// rig's view takes the mission's limits.
		/// </summary>
		public void SetRotationLimit()
		{
			_rotationController.SetRotationLimit(
				CurrentMissionDef.horizontalViewLimit.x,
				CurrentMissionDef.horizontalViewLimit.y,
				CurrentMissionDef.verticalViewLimit.x,
				CurrentMissionDef.verticalViewLimit.y);
		}

		private void OncurrentMissionStateChanged(evtedor.slapi.stateTypes.MissionState missionState)
		{
			missionState.stateChanged += CurrentMissionStateOnChanged;
		}

		public void SetPause(bool paused)
		{
			if (HasTimer())
			{
				if (paused)
				{
					// Banks the time used so far, scaled by the slow factor when it is active. For
					// example, 60000 ms with 10 s elapsed and no slow leaves 50000 ms. Resuming
					// restarts the clock from now.
					Duration = (TimeSpan.FromMilliseconds(Duration) -
                                TimeSpan.FromMilliseconds((TimeUtils.GetDotNetTime(_timeProvider) - _startTime).TotalMilliseconds * (SlowUsed ? _slowAmount : 1d))).TotalMilliseconds;
				}
				else
				{
					StartTimer();
				}
			}
			_paused = paused;

		}

		public void SetSlowUsed()
		{
			SlowUsed = true;
			// Time elapsed before the slow is charged at full rate and the clock is restarted, so
			// only later time is scaled. For example, 60000 ms minus 10 s gives 50000 ms; then 20
			// s at a factor of 0.5 leaves 40000 ms.
			Duration = (TimeSpan.FromMilliseconds(Duration) -
                        (TimeUtils.GetDotNetTime(_timeProvider) - _startTime)).TotalMilliseconds;
			_startTime = TimeUtils.GetDotNetTime(_timeProvider);
		}

		public bool IsPaused
		{
			get { return _paused; }
		}

		public void StartTimer()
		{
			_timeProvider = ContainerHolder.Container.Resolve<TimeProvider>();
			_startTime = TimeUtils.GetDotNetTime(_timeProvider);
		}

		public TimeSpan TimeRemaning
		{
			get
			{
				// While the game is paused, the banked Duration is frozen and returned unchanged.
				if (_gamePause.IsPaused)
				{
					return TimeSpan.FromMilliseconds(Duration);
				}

				var time =
					TimeSpan.FromMilliseconds(Duration - (TimeUtils.GetDotNetTime(_timeProvider) - _startTime).TotalMilliseconds * (SlowUsed ? _slowAmount : 1d));
				// Each read past zero on a timed mission raises the elapsed event again;
				// OnTimeElapsed acts only while the state is InProgress.
				if (time.TotalMilliseconds < 0 && CurrentMissionDef.duration != 0)
				{
                    _gameController.OnMissionTimeElapsed();
				}
				return time;
			}
		}

		public void SetSaveAndRestartState()
		{
			State = MissionState.Continue;
		}

		public void SetMissionDefeat()
		{
			State = MissionState.Defeat;
		}

		public void SetMissionWin()
		{
			State = MissionState.Win;
		}

		public static int CalculateBonus(DamageData data)
		{
			// The method is static, so it reads definitions through GameStateManager rather than
			// the injected logic; the reward is keyed by the body part's enum name.
			var def = GameStateManager._sharedLogic.Defs;
			var bodyPart = data.Detector.BodyPart.ToString();
			return def.monsterBodyPartValues.rewardForKill[bodyPart];
		}

		private void CurrentMissionStateOnChanged(string state)
		{
			State = (MissionState)Enum.Parse(typeof(MissionState), state);
		}

		private void OnDestroy()
		{
			// These null checks cover a component destroyed before Start injected its
			// dependencies.
			if (_gameController != null)
			{
				_gameController.OnDeath -= OnMonsterDeath;
				_gameController.OnMonsterEscaped -= OnMonsterEscaped;
				_gameController.OnSpawn -= OnMonsterSpawn;
				_gameController.OnPlayerDeath -= OnPlayerDeath;
				_gameController.OnHostageDeath -= OnHostageDeath;
			    _gameController.OnMissionTimeElapsed -= OnTimeElapsed;
			}
		    if (_logic != null)
		    {
		        _logic.Data.self.currentMissionStateChanged -= OncurrentMissionStateChanged;
		        _logic.Data.self.currentMissionState.stateChanged -= CurrentMissionStateOnChanged;
		    }
		}

		private void OnPlayerDeath()
		{
			FailReason = MissionFailReason.PlayerKilled;
			_logic.Commands.OnPlayerDeath();
		}

		private void OnHostageDeath()
		{
			FailReason = MissionFailReason.HostageKilled;
			// A hostage death is reported with the same command as a player death; only FailReason
			// tells them apart.
			_logic.Commands.OnPlayerDeath();
		}

	    private void OnTimeElapsed()
	    {
		    if (State == MissionState.InProgress)
		    {
				FailReason = MissionFailReason.TimeElapsed;
				_logic.Commands.OnTimeElapsed();
				OnMissionTimeElapsed();
			}
        }
       

	    private void OnMonsterSpawn(GameObject monster)
		{
			_monsters.Add(monster);
		}

		private void OnMonsterDeath(DamageData damageData)
		{
			// Kills after the mission has left InProgress are ignored.
			if (_state != MissionState.InProgress)
			{
				return;
			}
			_triggerManager.Trigger("Kill");

			string name = damageData.Target.name;
			var stats = _missionAchievementManager.MonsterMask(name, damageData.Detector.BodyPart);
			var preset = damageData.Target.GetComponent<CharacterStats>().CurrentPreset;

			_logic.Commands.OnMonsterDeath(
				name,
				preset.bundleName,
				damageData.Detector.BodyPart.ToString(),
				(int)stats,
				(int)preset.maxHealth);

			// _state is read again here because the command above can change it through the
			// stateChanged subscription before returning.
			if (_state == MissionState.Complete)
			{
				_gameController.OnMissionCompleted(damageData);
			}
			else if (_state == MissionState.Failed)
			{
				FailReason = MissionFailReason.TargetKilledInWrongWay;

				OnMissionTargetFailed();
			}
			OnMissionUpdate();
		}

		private void OnMonsterEscaped(GameObject monster)
		{
			if (_state != MissionState.InProgress)
			{
				return;
			}

			// Endless modes don't report escapes to the shared logic, but listeners are still
			// refreshed.
			if (MissionUtils.isEndless(CurrentMissionDef.mode))
			{
				OnMissionUpdate();
				return;
			}

			_logic.Commands.OnMonsterEscape(monster.name);
			if (_state == MissionState.Failed)
			{
				FailReason = MissionFailReason.TargetEscaped;
				OnMissionTargetFailed();
			}
			OnMissionUpdate();
		}
	}
}
