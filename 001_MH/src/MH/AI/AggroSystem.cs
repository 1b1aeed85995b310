/*
 * A monster's alertness, from 0 to AggroMax. It grows by AggroPerSecond while the mission runs, by
 * AggroPerDamage for every hit taken and by a share of the maximum for each player shot when the
 * weapon sets shots_to_full_aggro. The first time it reaches the maximum it raises OnReachMaxAgro
 * (the AI leaves patrol) and OnBattleCry, and lets the monster go on to attack (BTMediator.Go).
 */
using System;
using MH.WeaponSystem;
using UnityEngine;

namespace MH.AI
{
    public class AggroSystem : MonoBehaviour, IReusable
    {
        public float AggroPerSecond;
        public float AggroPerDamage;
        public float AggroMax = 100f;

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action<AggroSystem> OnReachMaxAgro = a => { };
        public event Action OnBattleCry = () => { };

        private DamageController _damageController;
        private GameController _gameController;
        private MissionLogic _missionLogic;
        /// <summary>
        /// Latches once aggro reaches AggroMax. AddAggro then ignores every gain until Reset, so
        /// the max-aggro events fire only once per cycle.
        /// </summary>
        private bool _maxReached;

        public float CurrentAggro { get; private set; }

        public float AggroNormalized
        {
            // For example, 25 of 100 gives 0.25. An AggroMax of zero or below gives 0 instead of
            // dividing by it.
            get { return AggroMax > 0 ? CurrentAggro / AggroMax : 0f; }
        }

        public DamageController DamageController
        {
            // Moves the damage subscription from the old controller to the new one, so only one
            // controller feeds this system. Setting null only unsubscribes, which OnDestroy relies
            // on.
            set
            {
                if (_damageController != null)
                {
                    _damageController.OnReceiveDamage -= OnReceiveDamage;
                }
                _damageController = value;
                if (_damageController != null)
                {
                    _damageController.OnReceiveDamage += OnReceiveDamage;
                }
            }
        }

        private void Start()
        {
            // If either lookup returns null, growth from that source is skipped: shots for
            // GameController, time for MissionLogic.
            _gameController = ContainerHolder.Container.Resolve<GameController>();
            _missionLogic = ContainerHolder.Container.Resolve<MissionLogic>();
            if (_gameController != null)
            {
                _gameController.OnShoot += OnPlayerShoot;
            }
        }

        private void OnDestroy()
        {
            DamageController = null;
            if (_gameController != null)
            {
                _gameController.OnShoot -= OnPlayerShoot;
            }
        }

        private void Update()
        {
            // Time growth is scaled by frame time. For example, AggroPerSecond 10 at a 0.02 s
            // frame adds 0.2.
            if (_missionLogic != null && _missionLogic.State == MissionState.InProgress && !_missionLogic.IsPaused)
            {
                AddAggro(AggroPerSecond * Time.deltaTime);
            }
        }

        public void ForceAggro()
        {
            // A full AggroMax reaches the maximum from any current level, unless the maximum was
            // already reached.
            AddAggro(AggroMax);
        }

        public void Reset()
        {
            // Clearing the latch as well lets the events fire again when the object is reused.
            // Subscriptions are left as they are.
            CurrentAggro = 0f;
            _maxReached = false;
        }

        private void OnReceiveDamage(float amount)
        {
            // The damage amount is ignored: every hit adds the same AggroPerDamage.
            AddAggro(AggroPerDamage);
        }

        private void OnPlayerShoot(WeaponDispatcher shooter)
        {
            if (shooter == null || shooter.ActiveWeapon == null || shooter.ActiveWeapon.Preset == null)
            {
                return;
            }
            var shotsToFullAggro = shooter.ActiveWeapon.Preset.GetValue(WeaponParam.ShotsToFullAggro);
            if (shotsToFullAggro > 0)
            {
                // For example, 4 shots to full aggro with AggroMax 100 adds 25 per shot. A value
                // of zero or below adds nothing.
                AddAggro(AggroMax / (float)shotsToFullAggro);
            }
        }

        private void AddAggro(float amount)
        {
            if (_maxReached || amount <= 0f)
            {
                return;
            }
            // The gain is clamped to the maximum: 90 + 25 gives 100.
            CurrentAggro = Mathf.Min(AggroMax, CurrentAggro + amount);
            if (CurrentAggro >= AggroMax)
            {
                _maxReached = true;
                // Go is set before the events are raised. A monster without a BTMediator still
                // raises both events.
                var mediator = GetComponent<BTMediator>();
                if (mediator != null)
                {
                    mediator.Go = true;
                }
                OnReachMaxAgro(this);
                OnBattleCry();
            }
        }
    }
}
