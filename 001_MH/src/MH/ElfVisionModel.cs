/*
 * Runs the time-limited special vision mode. A charge in _amount, from 0 to 1, drains only while
 * the mode is on, the scope is up and the mission is not paused. Reaching zero switches the mode
 * off and may fire ExtraVisionFinish. The Active property is the single switch that fires
 * StartInfravision, sets the drain rate and keeps the camera and toggle in step. GameController
 * mission events reset or stop the mode, and the weapon dispatcher's scope event keeps the camera
 * tied to the scope.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityDI;

namespace MH
{
	public class ElfVisionModel : MonoBehaviour {

		private bool _isActive;

		private float _amount;



		[SerializeField]
		private Toggle _elfvisionButton;

		[SerializeField]
		private Slider _elfvisionBar;

		[SerializeField]
		private GameObject _panelEffect;

		private bool _bottleUsed;

		private bool _isScope;

		private float _elfVisionTime;

		private float _spendingSpeed = 0.2f;

		[Dependency]
		private ElfVisionCamera _elfVisionCamera;

		[Dependency]
		private MH.WeaponSystem.WeaponDispatcher _weaponDispatcher;

		[Dependency]
		private GameInput _inputDispatcher;

		[Dependency]
		private GameController _gameController;

		[Dependency]
		private MH.Trigger.TriggerManager _triggerManager;

		[Dependency]
		private MissionLogic _missionLogic;

		public void NeedShow(bool _show)
		{
			// The button shows only when asked for and when the active weapon gives a positive
			// vision time.
			_elfvisionButton.gameObject.SetActive(_show && _elfVisionTime > 0);
		}

		public void Start()
		{
			ContainerHolder.Container.BuildUp(this);

			_elfVisionTime = this._weaponDispatcher.ActiveWeapon.Preset.ElfVisionTime;
			_elfvisionButton.interactable = _elfVisionTime > 0;

			_isActive = false;
			// A full charge is always 1, whatever the duration; the weapon's vision time only sets
			// how fast it drains.
			_amount = _elfVisionTime > 0 ? 1 : 0;

			NeedShow(false);

			_gameController.OnMissionEnded += OnMissionEnded;
			_gameController.OnMissionCompleted += OnMissionCompleted;
			_gameController.OnMissionStarted += OnMissionStarted;
			_gameController.OnPlayerDeath += OnPlayerDeath;
			_gameController.OnHostageDeath += OnHostageDeath;
			_weaponDispatcher.OnToggleScope += WeaponDispatcherOnOnToggleScope;
		}

		void OnMissionStarted()
		{
			_bottleUsed = false;
			_isActive = false;
			_elfVisionTime = _weaponDispatcher.ActiveWeapon.Preset.ElfVisionTime;
			_elfvisionButton.interactable = _elfVisionTime > 0;
			_amount = _elfVisionTime > 0 ? 1 : 0;
			NeedShow(false);
			_panelEffect.SetActive(false);
		}

		public void OnExtraVisionUsed()
		{
			_panelEffect.SetActive(true);
		}

		void OnMissionEnded()
		{
			Active = false;
		}

		void OnPlayerDeath()
		{
			Active = false;
		}

		void OnHostageDeath()
		{
			Active = false;
		}

		void OnMissionCompleted(MH.WeaponSystem.DamageData damageData)
		{
			Active = false;
		}

		public void Update()
		{	
			if (_isActive && _isScope && !_missionLogic.IsPaused)
			{
				// Unscaled time keeps slow motion from slowing the drain. With a vision time of 5,
				// the rate is 0.2 per second and a full charge lasts 5 real seconds of scoped use.
				_amount = Mathf.Clamp01(_amount - _spendingSpeed * Time.unscaledDeltaTime);
			}

			// Is out-vision ended
			if (_isActive && Mathf.Approximately(_amount, 0.0f))
			{
				// Approximately also catches tiny leftover values, and snapping to 0 keeps the bar
				// exactly empty.
				_amount = 0.0f;
				Active = false;
				// The finish trigger fires only while the mission is in progress and unpaused.
				if (!_missionLogic.IsPaused && _missionLogic.State == MissionState.InProgress)
				{
					_triggerManager.Trigger("ExtraVisionFinish");
				}
			}
		}

		private void LateUpdate()
		{
			_elfvisionBar.value = _amount;
			// The button becomes interactable again whenever charge remains, so ConsumableUsed
			// re-enables it on the next frame.
			_elfvisionButton.interactable = _amount > 0;
		}

		void OnPressHotkey()
		{
			if (_elfvisionButton.interactable)
			{
				SwitchActive();
			}
		}

		public void ToggleElfVision()
		{
			// The assignment happens only on a real change, because every set fires
			// StartInfravision when turning on and writes isOn again.
			if ((Active) != _elfvisionButton.isOn)
			{
				Active = _elfvisionButton.isOn;
			}
		}


		public void SwitchActive()
		{
			Active = !Active;
			_elfvisionButton.isOn = Active;
		}

		bool Active
		{
			get { return _isActive; }

			set
			{
				// Send trigger whenever extravision is turned on
				if (value)
				{
					_triggerManager.Trigger("StartInfravision");
				}

				// If bottle is not used start spending period
				if (!_bottleUsed)
				{
					// This runs on both on and off. The rate is 1 over the weapon's vision time,
					// but once ConsumableUsed has set the bottle flag the rate stays 0 until
					// OnMissionStarted clears it.
					this._spendingSpeed = 1.0f / _elfVisionTime;
				}

				_isActive = value;
				_elfVisionCamera.State = value;
				_elfvisionButton.isOn = value;
			}
		}

		public void ConsumableUsed()
		{
			// The bottle refills the charge to 1 and stops the drain for the rest of the mission,
			// since Active no longer resets the rate.
			_bottleUsed = true;
			this._spendingSpeed = 0.0f;
			_amount = 1.0f;
		}

		void OnDestroy()
		{
			// The fields stay null if the object is destroyed before Start has injected them.
			if (_gameController != null)
			{
				_gameController.OnMissionEnded -= OnMissionEnded;
				_gameController.OnMissionCompleted -= OnMissionCompleted;
				_gameController.OnPlayerDeath -= OnPlayerDeath;
				_gameController.OnHostageDeath -= OnHostageDeath;
				_gameController.OnMissionStarted -= OnMissionStarted;
			}

			if (_weaponDispatcher != null)
			{
				_weaponDispatcher.OnToggleScope -= WeaponDispatcherOnOnToggleScope;
			}
		}

		void WeaponDispatcherOnOnToggleScope(bool isScope)
		{
			_isScope = isScope;
			if (Active)
			{
				// While the mode is on, lowering the scope turns the camera off without ending the
				// mode, and raising it turns the camera back on.
				_elfVisionCamera.State = isScope;
			}
		}
	}
}
