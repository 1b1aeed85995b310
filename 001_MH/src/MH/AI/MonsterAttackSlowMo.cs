/*
 * Runs one monster attack at a time and the kill scene that follows. Monsters ask through
 * RequestAttack, and while an attack is in progress they are queued. An approved attack hooks the
 * monster's death and attack events, disables its grounders and starts the hostage cutscene when
 * the target is not the player. When slow motion stops, the death view replaces the game view with
 * a low-resolution level render on a quad. The monster's death starts the next queued monster,
 * while a landed attack offers a restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MH.AI.NodeCanvasActions;
using MH.Trigger;
using MH.WeaponSystem;
using RootMotion.FinalIK;
using UnityDI;
using UnityEngine;
using DamageController = MH.WeaponSystem.DamageController;

namespace MH.AI
{
	public class MonsterAttackSlowMo : MonoBehaviour
	{
		[Dependency]
		private GameController _gameController;
		[Dependency]
		private IngameHUD _hud;
		[Dependency]
		private MainContext _mainContext;
		[Dependency]
		private MissionLogic _missionLogic;
		[Dependency]
		private HostageDeathCutscene _hostageDeathCutscene;

		[Dependency]
		private DeathCameraSetup _deathCameraSetup;
		
		[Dependency]
		private TriggerManager _triggerManager;
		[Dependency("Player")]
		private Transform _player;

		/// <summary>
		/// Waiting monsters in request order; each appears at most once.
		/// </summary>
		List<BTMediator> _monstersQueue;
		[Range(0.1f, 5)]
		[SerializeField]
		float _slowmoLength;
		private DamageController _monsterDamageController;
		private MonsterAttack _monsterAttack;
		GameObject _attackTarget;
		Material _material;
		/// <summary>
		/// Set when mission time runs out; while set, no queued attack starts and no restart is
		/// offered.
		/// </summary>
		bool _timeElapsed;
		MonsterAttackState _state;
		private RenderTexture _levelRt;

		/// <summary>
		/// The empty default handler lets the event be raised with no subscribers.
		/// </summary>
		public event Action<MonsterAttackState> OnChangeState = state => { };

		public float SlowMoLength
		{
			get { return _slowmoLength; }
		}

		public bool IsInProgress
		{
			get;
			private set;
		}

		public MonsterAttackState State
		{
			get { return _state; }
			// Every assignment raises OnChangeState, even when the value is unchanged.
			private set
			{
				_state = value;
				OnChangeState(_state);
			}
		}

		void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			_monstersQueue = new List<BTMediator>();
			_gameController.OnMissionTimeElapsed += OnMissionTimeElapsed;
			_gameController.OnMissionStarted += ResetState;
			_triggerManager.OnTrigger += OnTrigger;

			// Sizes the quad to fill the main camera's view, using its local z as the distance:
			// height = 2·z·tan(fov/2). At z 1 and a 60 degree field of view that is about 1.155,
			// and the width is that times the aspect ratio.
			var height = 2f*_deathCameraSetup.LevelQuad.transform.localPosition.z*Mathf.Tan(_deathCameraSetup.MainCamera.GetComponent<Camera>().fieldOfView*0.5f*Mathf.Deg2Rad);
			var width = height*_deathCameraSetup.MainCamera.GetComponent<Camera>().aspect;

			_deathCameraSetup.LevelQuad.transform.localScale = new Vector3(width, height, 1f);
		}

		void OnDestroy()
		{
			ReleaseRenderTexture();
			if(_material != null) DestroyImmediate(_material);
		}

		void OnTrigger(string trigger)
		{
			if(trigger == "ReloadMission")
				ResetState();
		}

		void InitRenderTexture()
		{
			if(_levelRt == null)
			{
				// Created once at a quarter of the screen size and then reused; point filtering
				// keeps it blocky when stretched across the quad.
				_levelRt = new RenderTexture(Screen.width/4, Screen.height/4, 16);
			}
			_levelRt.filterMode = FilterMode.Point;
			_deathCameraSetup.LevelCamera.GetComponent<Camera>().targetTexture = _levelRt;
			if(_material == null) _material = new Material(Shader.Find("Unlit/Texture"));
			_material.mainTexture = _levelRt;
			_deathCameraSetup.LevelQuad.renderer.material = _material;
		}

		void ReleaseRenderTexture()
		{
			if(_levelRt != null)
			{
				_levelRt.Release();
				_levelRt = null;
			}
		}

		public void ResetState()
		{
			IsInProgress = false;
			_timeElapsed = false;
			_gameController.OnMissionTimeElapsed -= OnMissionTimeElapsed;
			_gameController.OnMissionTimeElapsed += OnMissionTimeElapsed;
			State = MonsterAttackState.NotDefined;
		}

		void OnMissionTimeElapsed()
		{
			_gameController.OnMissionTimeElapsed -= OnMissionTimeElapsed;
			_timeElapsed = true;
		}

		bool CanStartAttack()
		{
			// With 3 of 5 kills the check is 4 < 5, so another attack may start; at 4 of 5 none
			// does, and none does after time runs out.
			var currentKillsCount = _missionLogic.KillsCount;
			var necessaryKillsCount = _missionLogic.KillsToComplete;
			var beforeMonsterKillsCount = currentKillsCount + 1; // т.к. при вычислении OnMonsterDeath kills count инкрементится

			bool mustStartAttack = beforeMonsterKillsCount < necessaryKillsCount;

			return mustStartAttack && !_timeElapsed;
		}

		public bool RequestAttack(BTMediator monster)
		{
			// During an attack the monster is queued and refused; ActivateNextMonsterFromQueue
			// takes it up later.
			if(IsInProgress)
			{
				if(!_monstersQueue.Contains(monster))
					_monstersQueue.Add(monster);
				return false;
			}

			OnMonsterAttack(monster.gameObject);
			return true;
		}

		void OnMonsterAttack(GameObject monsterGameObject)
		{
			// A missing or dead monster, or one without a DamageController, is ignored, and
			// IsInProgress stays false.
			if(!monsterGameObject ||
				!monsterGameObject.GetComponent<DamageController>() ||
				!monsterGameObject.GetComponent<DamageController>().Alive)
				return;

			IsInProgress = true;
			var btMediator = monsterGameObject.GetComponent<BTMediator>();
			_attackTarget = btMediator.Target;

			_monsterDamageController = monsterGameObject.GetComponent<DamageController>();
			// Each hook is removed when its event fires, or all at once in OnMonsterDeath.
			_monsterDamageController.OnDeath += OnMonsterDeath;
			State = MonsterAttackState.StartAttack;
			_monsterAttack = monsterGameObject.GetComponentInChildren<MonsterAttack>();
			var monsterMesh = monsterGameObject.GetComponentInChildren<SkinnedMeshRenderer>();

			_monsterAttack.OnAttackHappened += OnAttackHappened;
			_monsterAttack.OnSlowmoStop += OnSlowmoStop;
			_monsterAttack.OnHostageDead += OnHostageDead;

			foreach(var grounder in btMediator.Grounders)
				grounder.SetEnabled(false);

			// Any target not tagged "Player" is treated as a hostage and gets the cutscene.
			if(_attackTarget.tag != "Player")
			{
				_hostageDeathCutscene.StartCutscene(monsterGameObject.transform);
			}
		}

		void OnSlowmoStop()
		{
			// The render texture is set up before the alive check, so it exists even when the
			// fatality is skipped.
			InitRenderTexture();

			_monsterAttack.OnSlowmoStop -= OnSlowmoStop;
			if(!_monsterDamageController.Alive) return;

			State = MonsterAttackState.Fatality;

			// Normal time is restored for the fatality so the slowdown does not carry into it.
			BulletTime.SetDefaultTimeScale(1f);
			BulletTime.ResetTimeScale();

			_hud.SetHudEnabled(false);
			_hud.SetHealthBarsEnabled(false);

			var wpnCamController = _player.GetComponentInChildren<WeaponCameraController>();
			wpnCamController.SetIronSightMode(false);

			// The queue is emptied here, so no waiting monster is started afterwards.
			_monstersQueue.Clear();

			if(_attackTarget.tag == "Player")
				_gameController.OnPlayerDeath.Invoke();

			_monsterDamageController.gameObject.SetLayerRecursively(14);
			_monsterDamageController.GetComponent<RagdollControl>().RagdollRoot.SetLayerRecursively(14);

			_deathCameraSetup.LevelCamera.gameObject.SetActive(true);
			_deathCameraSetup.CharachterCamera.gameObject.SetActive(true);
			_deathCameraSetup.MainCamera.GetComponent<Camera>().cullingMask = 2;
			_deathCameraSetup.WeaponCamera.gameObject.SetActive(false);

			var powerUpCamera = _player.GetComponentInChildren<PowerUpCamera>();
			if(powerUpCamera != null)
			{
				powerUpCamera.SetCameraState(false);
			}
		}

		static void SetPause()
		{
			BulletTime.IsPaused = true;
		}

		public void OnHostageDead()
		{
			_monsterAttack.OnHostageDead -= OnHostageDead;
			SetPause();

            if(!MonsterDamageController.Alive || _timeElapsed)
				return;
		}

		public void OnAttackHappened()
		{
			
			// The pause is set before the checks, so time stays paused even when the monster is
			// dead or time has run out.
			SetPause();
			_monsterAttack.OnAttackHappened -= OnAttackHappened;
			if(!MonsterDamageController.Alive || _timeElapsed)
				return;

			State = MonsterAttackState.NotDefined;

			ShowRestartWindow();
		}

		private void ShowRestartWindow()
		{

			if(_monsterAttack != null)
			{
				// The effect player sits on the parent of the MonsterAttack object.
				_monsterAttack.transform.parent.GetComponent<CharacterEffectPlayer>().Reset();
			}
			
			var missionModel = _mainContext.GetComponent<MissionModel>();
			missionModel.RestartProposition();
		}

		/// <summary>
		/// Raised by the monster's DamageController on death; it removes the attack hooks, clears
		/// the slowdown and passes CanStartAttack to the queue so the next monster attacks only
		/// when more kills are needed.
		/// </summary>
		public void OnMonsterDeath()
		{
			if(_monsterAttack)
			{
				_monsterAttack.OnAttackHappened -= OnAttackHappened;
				_monsterAttack.OnSlowmoStop -= OnSlowmoStop;
			}
			if(_monsterDamageController)
			{
				_monsterDamageController.OnDeath -= OnMonsterDeath;
			}

			StopAllCoroutines();
			BulletTime.ResetTimeScale();
			IsInProgress = false;
			State = MonsterAttackState.MonsterDeath;
			ActivateNextMonsterFromQueue(CanStartAttack());
		}

		void ActivateNextMonsterFromQueue(bool startAttack)
		{
			if(_monstersQueue.Count == 0) return;

			
			// The oldest request goes first; it is approved and removed from the queue even when
			// startAttack is false, in which case this class does not start its attack.
			var monster = _monstersQueue[0];
			monster.OnAttackApproved();
			_monstersQueue.Remove(monster.gameObject.GetComponent<BTMediator>());
			if(startAttack)
				OnMonsterAttack(monster.gameObject);
			
		}

		public DamageController MonsterDamageController
		{
			get
			{
				return _monsterDamageController;
			}
		}
		
		IEnumerator ProcessHostageAttack(Transform monster)
		{
			return null;
		}


	}
}
