/*
 * Turns single-finger touches into swipe events. The first finger to begin a touch is tracked by
 * its id, with its start position and time recorded. When that finger lifts, the gesture is
 * reported through OnSwipe only if it was quick and long enough. Other fingers are ignored while
 * one is tracked, and a cancelled touch releases tracking.
 */
using System;
using UnityDI;
using UnityEngine;

namespace MH {
    public class SwipeInput : MonoBehaviour {
        [SerializeField] private float _minSwipeDist;
        [SerializeField] private float _maxSwipeTime;

        [Dependency]
        private GameInput _gameInput;

        [Dependency]
        private CameraStack _cameraStack;

        /// <summary>
        /// Starts as an empty delegate, so it can be invoked with no null check when nothing
        /// listens.
        /// </summary>
        public Action<SwipeData> OnSwipe = data => { };
        /// <summary>
        /// -1 means no finger is tracked; any other value locks input to that finger id.
        /// </summary>
        private int _swipeFingerId = -1;
        private Vector2 _beganPosition;
        private float _beganTime;

        private void Start() {
            ContainerHolder.Container.BuildUp(this);
        }

        private void Update() {
            if(Input.touchCount > 0) {
                foreach(var touch in Input.touches) {
                    if(_swipeFingerId != -1 && _swipeFingerId != touch.fingerId) {
                        continue;
                    }

                    switch(touch.phase) {
                        case TouchPhase.Began:
                            _swipeFingerId = touch.fingerId;
                            _beganPosition = touch.position;
                            _beganTime = Time.time;
                            break;
                        case TouchPhase.Moved:
                            break;
                        case TouchPhase.Stationary:
                            break;
                        case TouchPhase.Ended:
                            _swipeFingerId = -1;
                            var sinceBegan = Time.time - _beganTime;
                            if(sinceBegan > _maxSwipeTime) {
                                break;
                            }

                            var delta = touch.position - _beganPosition;
                            // Squared lengths avoid a square root. With _minSwipeDist 50, a move
                            // from (100,100) to (130,140) has sqrMagnitude 900 + 1600 = 2500,
                            // which is not below 2500, so it counts as a swipe.
                            if(delta.sqrMagnitude < _minSwipeDist* _minSwipeDist) {
                                break;
                            }

                            OnSwipe(new SwipeData(_beganPosition, touch.position, sinceBegan));
                            break;
                        case TouchPhase.Canceled:
                            _swipeFingerId = -1;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }
    }
}
