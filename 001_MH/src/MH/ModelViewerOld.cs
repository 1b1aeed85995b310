/*
 * Works as the same drag-to-spin model browser as ModelViewer, with two differences. It swaps the
 * scene's ambient light for its own while enabled. It also keeps no per-model angles, so after a
 * switch the shared tilt and spin carry over to the new model at its next rotation update. Input
 * sets a spin speed and a tilt, Update brakes the spin every frame, and ShowNext or ShowPrev slide
 * the model root by one cell. Subclasses append models and call InitModels.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace MH
{
    public class ModelViewerOld : MonoBehaviour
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
        [SerializeField]
        protected List<Transform> models;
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


        void Awake()
        {
            // Caches the scene ambient once, before OnEnable overrides it, so every restore
            // returns to the value seen at Awake.
            _defaultAmbientCache = RenderSettings.ambientLight;
        }

        void OnEnable()
        {
            // Each enable applies the serialized ambient; OnDisable and OnDestroy put the cached
            // value back.
            RenderSettings.ambientLight = ambient;
        }

        void OnDisable()
        {
            RestoreAmbient();
        }

        void RestoreAmbient()
        {
            RenderSettings.ambientLight = _defaultAmbientCache;
        }

        protected virtual void Start()
        {
            // Dependency injection must finish before _gameInput is read below.
            ContainerHolder.Container.BuildUp(this);

            if (Application.isMobilePlatform)
            {
                // Touch input gets an extra factor of touchSensivityMultipler; mouse input uses
                // the game's mouse setting alone.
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

            // With an empty list at Start, _currModel stays null and rotation input has no visible
            // effect until InitModels runs.
            if (models.Count > _currIndex)
            {
                _currModel = models[_currIndex];
            }
        }

        protected virtual void InitModels()
        {
            if (models.Count == 0) return;

            if (models.Count > _currIndex && _currIndex >= 0)
            {
                _currModel = models[_currIndex];
            }
        }

        protected virtual void Update()
        {
            if (Math.Abs(_speedX) > 0 && _currModel != null)
            {
                // Spin integrates with unscaled time, so a zero time scale does not freeze it.
                _angleY += _speedX * Time.unscaledDeltaTime;
                UpdateRotation();

                float freeMultipler = isDown ? _holdDecceleration : _freeDecceleration;

                // Braking is the hold or free rate plus (|speed| × _decelerationSpeedMultipler)²,
                // capped at _maxAcceleration. With the pointer held (500) and a spin of 100
                // degrees per second, this gives 500 + 36 = 536.
                _accelerateX = -(Mathf.Sign(_speedX) *
                                Mathf.Min(
                                    freeMultipler +
                                        Mathf.Pow(Mathf.Abs(_speedX) * _decelerationSpeedMultipler, 2),
                                    _maxAcceleration
                                )
                            );
                _speedX += _accelerateX * Time.unscaledDeltaTime;
                // Clamps to _maxSpeed, 1080 by default, and keeps the sign.
                _speedX = Mathf.Sign(_speedX) *
                          Mathf.Min(Mathf.Abs(_speedX), _maxSpeed);


                // A sign that now matches the braking means the speed crossed zero this frame, so
                // it is zeroed rather than reversed.
                if (Mathf.Sign(_speedX) == Mathf.Sign(_accelerateX))
                {
                    _speedX = 0;
                }
            }
        }

        public void OnInputDrag(Vector2 delta)
        {
            if (Math.Abs(delta.x) > 0)
            {
                // Dividing by frame time turns the per-frame drag into degrees per second, so a
                // quick flick gives a faster spin.
                _speedX = -delta.x * _sensX / Time.unscaledDeltaTime;
            }
            _angleX += delta.y * _sensY;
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

        /// <summary>
        /// Rebuilds the rotation from the stored angles on each call rather than adding to it, so
        /// repeated calls with unchanged angles change nothing.
        /// </summary>
        protected void UpdateRotation()
        {
            if (_currModel != null)
            {
                var modelRotX = Quaternion.AngleAxis(_angleX, _camera.transform.right);
                var modelRotY = Quaternion.AngleAxis(_angleY, Vector3.up);
                _currModel.transform.localRotation = modelRotX * modelRotY;
            }
        }

        public void OnInputDown()
        {
            isDown = true;
        }

        public void OnInputUp()
        {
            isDown = false;
        }

        public void ShowNext()
        {
            // Clamped at both ends, with no wrap-around.
            _currIndex = Math.Min(_currIndex + 1, models.Count - 1);

            ShowModel();
        }

        public void ShowPrev()
        {
            _currIndex = Math.Max(_currIndex - 1, 0);

            ShowModel();
        }

        private void ShowModel()
        {
            // Only the index, the current model and the root position change here; _angleX and
            // _angleY keep their values.
            _currModel = models[_currIndex];
            KillTweener();
            // Sends the root to -_currIndex × _cellSizeX, so the chosen model moves to the root's
            // starting spot. The true flag runs the tween regardless of time scale.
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

        protected virtual void OnDestroy()
        {
            // Restores the ambient even if OnDisable already did, and stops any slide still
            // running.
            RestoreAmbient();
            if (_hideMainCamera && _cameraStack != null)
            {
                _cameraStack.Pop();
            }

            KillTweener();
        }
    }
}
