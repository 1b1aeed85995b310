/*
 * Drives the player HUD. Each frame it takes the highest normalized aggro among registered
 * monsters as AlertLevel and copies the movement flags from the movement controller. LateUpdate
 * then pushes these values to the alert bars, glows and move buttons. Monsters register through
 * the spawn event, and the list is cleared on mission start, when AlertLevel is reset from the
 * mission's initialAggro. The move button methods forward press and release to the movement
 * controller.
 */
using System.Collections.Generic;
using DG.Tweening;
using MH.AI;
using MH.WeaponSystem;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
	public class GUIPlayerModel : MonoBehaviour
	{
		public bool IsAttacked { get; private set; }
		public bool IsMoving { get; private set; }
		public bool CanMoveRight { get; private set; }
		public bool CanMoveLeft { get; private set; }
		public float AlertLevel { get; private set; }

		[SerializeField]
		private GameObject _moveButtons;

		[SerializeField]
		private Slider _aggroBarLeft;

		[SerializeField]
		private Slider _aggroBarRight;

		[SerializeField]
		private CanvasGroup _aggroProgressGlow;

		[SerializeField]
		private CanvasGroup _aggroFinalGlow;

		[SerializeField]
		private Image _moveRightButton;

		[SerializeField]
		private Image _moveLeftButton;

	    [Dependency]
		private GameController _gameController;

	    [Dependency("Player")]
		private DamageController _playerDamageController;

	    [Dependency]
		private MovementController _playerMovementController;

	    [Dependency]
		private MonsterAttackSlowMo _monsterAttackSlowMo;

	    [Dependency]
		private IngameHUD _hud;

	    [Dependency]
		private ISharedLogic _sharedLogic;

	    [Dependency]
		private evtedor.slapi.defTypes.DefData _defData;

		private List<AggroSystem> _aggroCharacters;

		private bool isAggroProgress;

		private bool isAggroFinal;

		public void Start()
		{
			ContainerHolder.Container.BuildUp(this);

			_aggroCharacters = new List<AggroSystem>();
			_gameController.OnSpawn += OnMonsterSpawned;
			_gameController.OnMissionStarted += OnMissionStarted;
			_monsterAttackSlowMo.OnChangeState += OnMonsterAttackStateChanged;
		}

		void OnMissionStarted()
		{
			isAggroFinal = false;
			_aggroFinalGlow.alpha = 0;
			isAggroProgress = false;
			_aggroProgressGlow.alpha = 0;
			_aggroCharacters.Clear();
			string missionId = _sharedLogic.Data.self.currentMissionId;
			// initialAggro is read as a percentage; for example, 25 gives an AlertLevel of 0.25
			// until a monster is registered.
			AlertLevel = (float) (_defData.missions[missionId].initialAggro / 100d);
		}

		void OnMonsterAttackStateChanged(MonsterAttackState state)
		{
			// The state argument is ignored, and the slow motion's IsInProgress flag alone decides
			// the attack state; LateUpdate hides the move buttons while that flag is true.
			IsAttacked = _monsterAttackSlowMo.IsInProgress;
		}

		[BindableMethod]
		public void OnMoveLeftStart()
		{
			_playerMovementController.OnLeft(true);
		}

		[BindableMethod]
		public void OnMoveLeftStop()
		{
			_playerMovementController.OnLeft(false);
		}

		[BindableMethod]
		public void OnMoveRightStart()
		{
			_playerMovementController.OnRight(true);
		}

		[BindableMethod]
		public void OnMoveRightStop()
		{
			_playerMovementController.OnRight(false);
		}

		void Update()
		{
			UpdateAggroData();
			UpdatePlayerMoveData();
		}

		void LateUpdate()
		{
			_moveButtons.SetActive(!IsAttacked);
			_aggroBarLeft.value = AlertLevel;
			_aggroBarRight.value = AlertLevel;
			// The flag makes the progress glow fade start once, instead of restarting a tween
			// every frame.
			if (AlertLevel >= 0.12f && !isAggroProgress)
			{
				isAggroProgress = true;
				_aggroProgressGlow.DOFade(1.0f, 0.2f);
			}

			// At full alert, the progress glow fades out and the final glow fades in. This happens
			// once per mission, because OnMissionStarted clears isAggroFinal.
			if (AlertLevel >= 1f && !isAggroFinal)
			{
				isAggroFinal = true;
				_aggroProgressGlow.DOFade(0.0f, 0.2f);
				_aggroFinalGlow.DOFade(1.0f, 0.2f);
			}
		}

		/// <summary>
		/// Both flags start true, so a button is first recolored the first time its direction reads
		/// as blocked.
		/// </summary>
		private bool CanMoveRightOld = true;
		private bool CanMoveLeftOld = true;

		void OnDestroy()
		{
			// Unity's bool check on objects is false for destroyed or null ones, so unsubscribing
			// is skipped in those cases.
			if (_gameController)
			{
				_gameController.OnSpawn -= OnMonsterSpawned;
				_gameController.OnMissionStarted -= OnMissionStarted;
			}

			if (_monsterAttackSlowMo)
			{
				_monsterAttackSlowMo.OnChangeState -= OnMonsterAttackStateChanged;
			}
		}

		void OnMonsterSpawned(GameObject monster)
		{
			AggroSystem aggro = monster.GetComponent<AggroSystem>();
			// A monster without an AggroSystem is logged and left out of the alert level.
			if (aggro == null)
			{
				Debug.LogError("Monster " + monster + " doesn't have aggro system");
				return;
			}

			_aggroCharacters.Add(aggro);
		}

		void UpdateAggroData()
		{
			// With no monsters registered, AlertLevel keeps its last value, such as the mission's
			// initial aggro.
			if (_aggroCharacters.Count > 0)
			{
				// The maximum starts at 0, so monsters at 0.3 and 0.7 give 0.7, and values at or
				// below 0 give 0.
				float maxAggro = 0;
				for (int i = 0; i < _aggroCharacters.Count; i++)
				{
					if (_aggroCharacters[i].AggroNormalized > maxAggro)
					{
						maxAggro = _aggroCharacters[i].AggroNormalized;
					}
				}
				AlertLevel = maxAggro;
			}
		}

		void UpdatePlayerMoveData()
		{
			IsMoving = _playerMovementController.IsMoving;
			CanMoveRight = _playerMovementController.CanMoveRight;
			CanMoveLeft = _playerMovementController.CanMoveLeft;

			if (CanMoveRight != CanMoveRightOld)
			{
				CanMoveRightOld = CanMoveRight;
				// A blocked direction keeps its white tint at quarter alpha, and colors change
				// only when the flag flips.
				_moveRightButton.color = CanMoveRight ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.25f);
			}

			if (CanMoveLeft != CanMoveLeftOld)
			{
				CanMoveLeftOld = CanMoveLeft;
				_moveLeftButton.color = CanMoveLeft ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.25f);
			}
		}
	}
}
