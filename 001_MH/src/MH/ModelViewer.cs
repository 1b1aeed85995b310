/*
 * Turns one model at a time, from a row of models under a shared root, in response to drag input,
 * and slides that root to switch between models. A drag sets a horizontal spin speed and a tilt
 * angle. Update then keeps spinning the current model and brakes the speed each frame, harder
 * while the pointer is held. ShowNext, ShowPrev and Show change the index, save the angles of the
 * model being left, restore any angles saved for the new one, then tween the root so the chosen
 * model is centred. Subclasses fill the model list and call InitModels.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;
using DG.Tweening;

namespace MH
{
    public class ModelViewer : MonoBehaviour
    {
        protected const float touchSensivityMultipler = 5;

        [SerializeField]
        protected Camera _camera;
        [SerializeField]
        private bool _FitCameraToWidth;
        private bool _hideMainCamera;
        [SerializeField]
        protected Transform _viewRoot;
        [SerializeField]
        protected Transform _modelsRoot;
        [FormerlySerializedAs("models")]
        [SerializeField]
        protected List<Transform> _models;
        [SerializeField]
        private float _sensivityX = 0.2f;
        [SerializeField]
        private float _sensivityY = 0.1f;

        [SerializeField]
        private float _minDeltaAngleY = -15.0f;
        [SerializeField]
        private float _maxDeltaAngleY = 25.0f;

        [SerializeField]
        private float _freeDecceleration = 90; // 360° при отпущенном экране
        [SerializeField]
        private float _holdDecceleration = 500; // 360° При нажатом экране
        [SerializeField]
        private float _decelerationSpeedMultipler = 0.06f;

        // Предельные значения ускорения и скорости на случай, если используется ускорение
        [SerializeField]
        private float _maxAcceleration = 360e3f;
        [SerializeField]
        private float _maxSpeed = 360 * 3;

        [SerializeField]
        private Color ambient;
        private Color _defaultAmbientCache;

        [SerializeField]
        private float _moveTime = 0.8f;

        [UnityDI.Dependency]
        private GameInput _gameInput;
        [UnityDI.Dependency]
        private CameraStack _cameraStack;

        [SerializeField]
        protected float _cellSizeX = 2f;

        public Camera Camera
        {
            get { return _camera; }
        }

        protected Transform _currModel;
        protected int _currIndex;
        protected Tweener _tweener;

        protected float _speedX;
        protected float _accelerateX;
        protected float _angleX;
        protected float _angleY;
        protected bool isDown;

        protected float _sensX;
        protected float _sensY;

        /// <summary>
        /// Per-model memory of tilt and spin angles, keyed by the model transform and written when
        /// the viewer moves away from a model.
        /// </summary>
        private Dictionary<Transform, float> _lastRotationX;
        private Dictionary<Transform, float> _lastRotationY;


        /// <summary>
        /// Creates the angle dictionaries before any ShowModel call can read or write them.
        /// </summary>
        void Awake()
        {
            _lastRotationX = new Dictionary<Transform, float>();
            _lastRotationY = new Dictionary<Transform, float>();
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
            RestoreAmbient();
        }

        void RestoreAmbient()
        {
        }

        protected virtual void Start()
        {
            // BuildUp fills the fields marked UnityDI.Dependency, so it must come before
            // _gameInput is read below.
            ContainerHolder.Container.BuildUp(this);

            if (Application.isMobilePlatform)
            {
                // On mobile the touch setting is also multiplied by touchSensivityMultipler. With
                // the default 0.2 and a touch setting of 1, _sensX becomes 1 degree of turn per
                // unit of drag.
                _sensX = _sensivityX * _gameInput.TouchSensivityX * touchSensivityMultipler;
                _sensY = _sensivityY * _gameInput.TouchSensivityY * touchSensivityMultipler;
            }
            else
            {
                _sensX = _sensivityX * _gameInput.MouseSensivityX;
                _sensY = _sensivityY * _gameInput.MouseSensivityY;
            }

            if (_hideMainCamera)
            {
                _cameraStack.Push(_camera);
            }


            //Изза того, что камера висит под рутами боссов, повернутая на 180 по y, угол обзора расходился с заявленным в 30 градусов.
            //       Чтобы изменить ширину обзора, модифицируем поле обзора вот таким образом.
            //       Происходит это из-за того, что поле обзора в Инспекторе задаётся по вертикали, а по горизонтали оно расчитывается
            //       исходя из коэффициента пропорции и вертикального поля обзора.
            if (_FitCameraToWidth)
            {
                _camera.fieldOfView *= 1.7777778f / ((float)_camera.pixelWidth / _camera.pixelHeight);
            }

            // Selects the starting model only when the list already reaches _currIndex. Otherwise
            // _currModel stays null, and Update and UpdateRotation do nothing until InitModels
            // sets it.
            if (_models.Count > _currIndex)
            {
                _currModel = _models[_currIndex];
            }
        }

        /// <summary>
        /// Called by subclasses after they append models. It does nothing on an empty list or an
        /// out-of-range index.
        /// </summary>
        protected virtual void InitModels()
        {
            if (_models.Count == 0) return;

            if (_models.Count > _currIndex && _currIndex >= 0)
            {
                _currModel = _models[_currIndex];
            }
        }

        protected virtual void Update()
        {
            if (Math.Abs(_speedX) > 0 && _currModel != null)
            {
                // Speed is in degrees per second of unscaled time, so the spin is unaffected by
                // Time.timeScale.
                _angleY += _speedX * Time.unscaledDeltaTime;
                UpdateRotation();

                float freeMultipler = isDown ? _holdDecceleration : _freeDecceleration;

                // Braking grows with the square of speed and is capped at _maxAcceleration. At 360
                // degrees per second with the pointer released it is 90 + (360 × 0.06)² = 556.56,
                // so a 0.02 s frame drops the speed to about 348.9.
                _accelerateX = -(Mathf.Sign(_speedX) *
                                Mathf.Min(
                                    freeMultipler +
                                        Mathf.Pow(Mathf.Abs(_speedX) * _decelerationSpeedMultipler, 2),
                                    _maxAcceleration
                                )
                            );
                _speedX += _accelerateX * Time.unscaledDeltaTime;
                _speedX = Mathf.Sign(_speedX) *
                          Mathf.Min(Mathf.Abs(_speedX), _maxSpeed);


                // If braking pushed the speed past zero, its sign now matches the braking sign, so
                // the spin stops here instead of reversing.
                if (Mathf.Sign(_speedX) == Mathf.Sign(_accelerateX))
                {
                    _speedX = 0;
                }
            }
        }

        /// <summary>
        /// A horizontal drag sets the spin speed outright from one frame's movement. For example,
        /// delta.x of 10 with _sensX of 0.2 over a 0.02 s frame gives -100 degrees per second. A
        /// vertical drag adds to the tilt directly.
        /// </summary>
        public void OnInputDrag(Vector2 delta)
        {
            if (Math.Abs(delta.x) > 0)
            {
                _speedX = -delta.x * _sensX / Time.unscaledDeltaTime;
            }
            _angleX += delta.y * _sensY;
            // The Y-named limits bound _angleX, the tilt; by default the range is -15 to 25
            // degrees.
            if (_angleX > _maxDeltaAngleY)
            {
                _angleX = _maxDeltaAngleY;
            }
            if (_angleX < _minDeltaAngleY)
            {
                _angleX = _minDeltaAngleY;
            }

            UpdateRotation();
        }

        protected void UpdateRotation()
        {
            if (_currModel != null)
            {
                // Tilt turns about the camera's right axis and spin turns about world up. The tilt
                // quaternion is applied after the spin, so the tilt axis stays tied to the camera
                // whatever the spin.
                var modelRotX = Quaternion.AngleAxis(_angleX, _camera.transform.right);
                var modelRotY = Quaternion.AngleAxis(_angleY, Vector3.up);
                _currModel.transform.localRotation = modelRotX * modelRotY;
            }
        }

        public void OnInputDown()
        {
            // Only changes which braking rate Update picks.
            isDown = true;
        }

        public void OnInputUp()
        {
            isDown = false;
        }

        public void ShowNext()
        {
            // Stops at the last model without wrapping; ShowPrev likewise stops at index 0.
            _currIndex = Math.Min(_currIndex + 1, _models.Count - 1);

            ShowModel();
        }

        public void ShowPrev()
        {
            _currIndex = Math.Max(_currIndex - 1, 0);

            ShowModel();
        }

        private void ShowModel()
        {
            // Saves the angles of the model being left, so returning to it restores its pose. A
            // model never visited starts at 0 and 0, because TryGetValue writes the default when
            // the key is absent.
            if (_currModel != null)
            {
                if (!_lastRotationX.ContainsKey(_currModel))
                {
                    _lastRotationX.Add(_currModel, _angleX);
                }
                else
                {
                    _lastRotationX[_currModel] = _angleX;
                }

                if (!_lastRotationY.ContainsKey(_currModel))
                {
                    _lastRotationY.Add(_currModel, _angleY);
                }
                else
                {
                    _lastRotationY[_currModel] = _angleY;
                }
            }

            _currModel = _models[_currIndex];
            _angleX = 0;
            _lastRotationX.TryGetValue(_currModel, out _angleX);
            _angleY = 0;
            _lastRotationY.TryGetValue(_currModel, out _angleY);
            // Kills the running slide first, so two tweens never drive the root's position at
            // once.
            KillTweener();
            // Moving the root to -index × _cellSizeX shifts the chosen model to the root's
            // starting spot, given models laid out at index × cell size. The true flag makes the
            // tween ignore time scale.
            _tweener = _modelsRoot.DOLocalMoveX(_currIndex * -_cellSizeX, _moveTime)
                                 .SetEase(Ease.InOutQuart)
                                 .SetUpdate(UpdateType.Normal, true);
        }

        private void KillTweener()
        {
            if (_tweener != null)
            {
                _tweener.Kill();
                _tweener = null;
            }
        }

        /// <summary>
        /// RestoreAmbient does nothing in this class. The Pop is guarded by the same flag as the
        /// Push in Start.
        /// </summary>
        protected virtual void OnDestroy()
        {
            RestoreAmbient();
            if (_hideMainCamera && _cameraStack != null)
            {
                _cameraStack.Pop();
            }

            KillTweener();
        }

        public void Show(string bundleName)
        {
            // Compares model names ignoring case and shows the first match; an unknown name leaves
            // the view unchanged.
            for (var i = 0; i < _models.Count; i++)
            {
                if (string.Compare(_models[i].name, bundleName, StringComparison.OrdinalIgnoreCase) != 0)
                    continue;

                _currIndex = i;
                ShowModel();
                return;
            }
        }
    }
}
