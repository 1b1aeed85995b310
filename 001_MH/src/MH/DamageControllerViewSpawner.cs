/*
 * Creates and owns the health bar and the kill reward label for the monster this component sits
 * on. Start injects dependencies and loads the shared reward prefab once. It then instantiates a
 * HealthBar prefab, points that bar at this DamageController and this transform, lifts it by the
 * mesh height, and parents it to the world HUD canvas. Death or escape of this monster destroys
 * the bar at once, while mission completion destroys it after DestroyDelay. The death impact
 * spawns a reward label. _isDestroying makes removal happen only once.
 */
using System.Collections;
using MH.WeaponSystem;
using UnityDI;
using UnityEngine;

namespace MH
{
    public class DamageControllerViewSpawner : MonoBehaviour
    {
        public DamageController DamageController;
        [Dependency]
        private GameController _gameController;
		
        private GameObject _healthBarInstance;
        [SerializeField]
        private GameObject _rewardInstance;
        [Dependency("HudWorldCanvas")]
        private Transform _hudWorldCanvas;
        /// <summary>
        /// Static, so all spawners share a single reward prefab loaded from Resources.
        /// </summary>
        private static GameObject _rewardPrefab = null;
		
        private bool _isDestroying;


        public float DestroyDelay = 1.0f;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            if (_rewardPrefab == null)
            {
                _rewardPrefab = (GameObject) Resources.Load("RewardLabel");
            }
            _healthBarInstance = (GameObject)Instantiate(Resources.Load("HealthBar"));

            var cvs = _healthBarInstance.GetComponent<DamageControllerView>();
            cvs.Target = DamageController;

            var hb = _healthBarInstance.GetComponent<HealthBar>();
            hb.Target = transform;
            var sm = transform.GetComponentInChildren<SkinnedMeshRenderer>();

            // Without a skinned mesh no offset is set, and the bar keeps its default WorldOffset.
            if (sm)
            {
                hb.SetupOffset(sm);
            }
            _healthBarInstance.transform.SetParent(_hudWorldCanvas, false);

            // The game controller's events fire for every monster, so the handlers compare against
            // this object. All three are removed again in OnDestroy.
            _gameController.OnDeath += DamageControllerOnOnDeath;
            _gameController.OnMonsterEscaped += OnMonsterEscaped;
            _gameController.OnMissionCompleted += OnMissionCompleted;
            DamageController.OnDeathImpact += DamageControllerOnImpact;
        }

        /// <summary>
        /// Mission completion schedules removal whichever monster it concerns.
        /// </summary>
        private void OnMissionCompleted(DamageData damageData)
        {
            DestroyHealthBar();
        }

        private void OnDestroy()
        {
            UnsubscribeEvents();

            if (DamageController != null)
            {
                DamageController.OnDeathImpact -= DamageControllerOnImpact;
            }

            if (_healthBarInstance != null)
            {
                Destroy(_healthBarInstance);
            }
        }

        private void UnsubscribeEvents()
        {
            if (_gameController != null)
            {
                _gameController.OnDeath -= DamageControllerOnOnDeath;
                _gameController.OnMissionCompleted -= OnMissionCompleted;
                _gameController.OnMonsterEscaped -= OnMonsterEscaped;
            }
        }

        /// <summary>
        /// The label follows the ragdoll pelvis, which requires a RagdollControl on this object.
        /// SetInfo fills the text before the label's own Start runs. Each call overwrites the
        /// stored reference.
        /// </summary>
        private void NotifyReward(DamageData damageData, int rewardBonus)
        {
            _rewardInstance = (GameObject)Instantiate(_rewardPrefab);
            var awo = _rewardInstance.GetComponent<AlignToWorldObject>();
            awo.Target = GetComponent<RagdollControl>().Pelvis;
            _rewardInstance.transform.SetParent(_hudWorldCanvas, false);
            _rewardInstance.GetComponent<RewardInfoWidget>().SetInfo(damageData, rewardBonus);
        }

        private void DamageControllerOnImpact()
        {
            NotifyReward(DamageController.DeathDamageData, MissionLogic.CalculateBonus(DamageController.DeathDamageData));
        }

        private void DestroyHealthBar()
        {
            // Coroutines cannot start on an inactive object, so an inactive monster skips the
            // delayed removal.
            if (gameObject != null && gameObject.activeInHierarchy)
            {
                StartCoroutine(DestroyView());
            }
        }
        
        private void DamageControllerOnOnDeath(DamageData damageData)
        {
            // Death goes through the escape handler to share its monster check and its
            // single-destroy guard.
            OnMonsterEscaped(damageData.Target);
        }

        private void OnMonsterEscaped(GameObject monster)
        {
            if (monster != gameObject) return;
            if (_isDestroying) return;
            _isDestroying = true;
            Destroy(_healthBarInstance);
        }

        private IEnumerator DestroyView()
        {
            // The flag is set before the wait, so a death or escape during DestroyDelay returns
            // early and the bar is destroyed only here.
            if (_isDestroying || _healthBarInstance == null)
            {
                yield break;
            }

            _isDestroying = true;

            yield return new WaitForSeconds(DestroyDelay);

            Destroy(_healthBarInstance);

            
        }

        /// <summary>
        /// Hides the bar and the label without destroying them, and nothing in this class
        /// reactivates them.
        /// </summary>
        private void OnDisable()
        {
            if (_healthBarInstance != null)
            {
                _healthBarInstance.SetActive(false);
            }

            if (_rewardInstance != null)
            {
                _rewardInstance.SetActive(false);
            }
        }
    }
}
