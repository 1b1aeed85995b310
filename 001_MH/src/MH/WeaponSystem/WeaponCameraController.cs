/*
 * Drives the main, weapon and power-up cameras for aiming. Start captures the main camera's field
 * of view, near clip plane and position. SetScopeParameters turns weapon zoom and stability into a
 * minimum FOV, a zoom range and a shake strength, and SetScopeMode or SetIronSightMode then
 * switches to those values. While the scope is on, UpdateZoom moves within the range.
 */
using System;
using DG.Tweening;
using Evtedor;
using Evtedor.GameMode;
using Evtedor.UI;
using UnityDI;
using UnityEngine;

namespace MH.WeaponSystem
{
	public class WeaponCameraController : MonoBehaviour
	{
		private const string DofCoeffName = "CameraDOF";

		private const float ScopeNearClipPlane = 1f;

		[Dependency]
		private RotationController _cameraController;

		[Dependency]
		private ShakeScope _shakeScope;

		[Dependency]
		private GameController _gameController;

		[Dependency]
		private GamePause _gamePause;

		[SerializeField]
		private float _minZoomSensivity = 0.5f;

		[SerializeField]
		private float _maxZoomSensivity = 0.25f;

		[SerializeField]
		private Camera _mainCamera;

		[SerializeField]
		private Camera _weaponCamera;

		[SerializeField]
		private Camera _powerUpCamera;

		private const float _zoomPower = 1.8f;

		private float _minFov = 45f;

		private float _currentZoomValue;

		private float _initialFov;

		private float _initialNearClipPlane;

		private float _minZoom = 1f;

		private float _maxZoom = 2f;

		private Vector3 _initialCamPosition;

		private bool _isInScopeMode;

		private DG.Tweening.Tweener _currentTween;

		public Transform CameraPoint { get; set; }

		public Transform CameraAnimator { get; set; }

		public float CurrentZoomValue
		{
			get
			{
				return _currentZoomValue;
			}
		}

		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			_initialFov = _mainCamera.fieldOfView;
			_initialNearClipPlane = _mainCamera.nearClipPlane;
			_initialCamPosition = _mainCamera.transform.localPosition;
			_gameController.OnMissionStarted += OnMissionStarted;
			_gamePause.OnPauseToggled += OnPause;
		}

		/// <summary>
		/// While paused the weapon camera stops rendering, so the WeaponIngame layer is added to
		/// the main camera's culling mask to keep the weapon visible. The &amp; 0x1F keeps the
		/// shift within the 32 mask bits.
		/// </summary>
		private void OnPause(bool pause)
		{
			_weaponCamera.enabled = !pause;
			int layer = LayerMask.NameToLayer("WeaponIngame");
			if (pause)
			{
				_mainCamera.cullingMask |= 1 << (layer & 0x1F);
			}
			else
			{
				_mainCamera.cullingMask &= ~(1 << (layer & 0x1F));
			}
		}

		private void OnMissionStarted()
		{
			_mainCamera.transform.localPosition = _initialCamPosition;
		}

		private void OnDestroy()
		{
			KillTweener();
			_gamePause.OnPauseToggled -= OnPause;
			if (_gameController != null)
			{
				_gameController.OnMissionStarted -= OnMissionStarted;
			}
		}

		public void Init()
		{
			_mainCamera.transform.position = CameraPoint.position;
		}

		public void SetScopeParameters(float defaultZoom, float maxZoom, float stability)
		{
			ContainerHolder.Container.BuildUp(this);
			// Relies on _initialFov captured in Start. Example: an initial FOV of 60 with
			// defaultZoom 3 and maxZoom 6 gives zoom 3, _minFov 20 and a starting zoom of 3, since
			// the curve at 0 is 0. A stability of 40 gives a shake multiplier of 0.6.
			float zoom = Mathf.Min(defaultZoom, maxZoom);
			_minFov = _initialFov / zoom;
			_minZoom = zoom;
			_maxZoom = maxZoom;
			_currentZoomValue = Mathf.Lerp(_minZoom, _maxZoom, Mathf.Pow(Mathf.Clamp01(0f), _zoomPower));
			_shakeScope.ShakeMultiplier = 1f - stability / 100f;
		}

		public void OnAimRequest()
		{
			_powerUpCamera.nearClipPlane = 0.01f;
		}

		public void SetScopeMode(bool isOn)
		{
			_isInScopeMode = isOn;
			_shakeScope.ShakeEnabled = isOn;
			_mainCamera.fieldOfView = (isOn ? _minFov : _initialFov);
			_weaponCamera.fieldOfView = (isOn ? _minFov : _initialFov);
			// Sensitivity is divided by the zoom, e.g. 0.5 / 3 is about 0.167, so aiming feels the
			// same at higher magnification.
			_cameraController.SensitivityModifier = (isOn ? (_minZoomSensivity / _minZoom) : 1f);
			Shader.SetGlobalFloat(DofCoeffName, (!isOn) ? 0f : 1f);
			_mainCamera.nearClipPlane = ((!isOn) ? _initialNearClipPlane : ScopeNearClipPlane);
			_powerUpCamera.nearClipPlane = ((!isOn) ? _initialNearClipPlane : ScopeNearClipPlane);
		}

		/// <summary>
		/// Unlike scope mode, this leaves _isInScopeMode, depth of field and clip planes unchanged,
		/// so UpdateZoom has no effect. It also eases the FOV over 0.3 s instead of setting it at
		/// once.
		/// </summary>
		public void SetIronSightMode(bool isOn)
		{
			_shakeScope.ShakeEnabled = isOn;
			SetCameraFov(isOn ? _minFov : _initialFov);
			_cameraController.SensitivityModifier = (isOn ? (_minZoomSensivity / _minZoom) : 1f);
		}

		public void UpdateZoom(float value)
		{
			if (_isInScopeMode && !(Math.Abs(_currentZoomValue - value) < 0.001f))
			{
				// The power of 1.8 makes zoom grow slowly at first. With a range of 3 to 6, a
				// value of 0.5 gives about 3.86 and a FOV of about 15.5 from 60, and sensitivity
				// becomes 0.375 / 3.86, about 0.1.
				_currentZoomValue = Mathf.Lerp(_minZoom, _maxZoom, Mathf.Pow(Mathf.Clamp01(value), _zoomPower));
				_mainCamera.fieldOfView = _initialFov / _currentZoomValue;
				_weaponCamera.fieldOfView = _initialFov / _currentZoomValue;
				_cameraController.SensitivityModifier = Mathf.Lerp(_minZoomSensivity, _maxZoomSensivity, value) / _currentZoomValue;
			}
		}

		private void SetCameraFov(float to)
		{
			KillTweener();
			// SetUpdate(true) runs the tween on unscaled time, so it ignores Time.timeScale. Any
			// earlier tween is killed first so that two tweens never drive the FOV at once.
			_currentTween = DOTween.To(() => _mainCamera.fieldOfView, delegate(float x)
			{
				_mainCamera.fieldOfView = x;
				_weaponCamera.fieldOfView = x;
			}, to, 0.3f).SetUpdate(true);
		}

		private void KillTweener()
		{
			if (_currentTween != null)
			{
				_currentTween.Kill();
				_currentTween = null;
			}
		}
	}
}
