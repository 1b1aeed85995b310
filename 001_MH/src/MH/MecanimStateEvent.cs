/*
 * Watches a monster's legacy Animation for one state: OnStart fires with the state's length when it
 * begins to play, OnEnd when it stops.
 */
using System;
using UnityEngine;

namespace MH
{
    public class MecanimStateEvent : MonoBehaviour
    {
        public Action<float> OnStart = t => { };
        public Action OnEnd = () => { };

        private string _stateName;
        private Animation _animation;
        private bool _playing;

        public MecanimStateEvent Init(string stateName)
        {
            _stateName = stateName;
            _animation = GetComponent<Animation>();
            return this;
        }

        private void Update()
        {
            if (_animation == null || _stateName == null)
            {
                return;
            }
            var playing = _animation.IsPlaying(_stateName);
            if (playing && !_playing)
            {
                var state = _animation[_stateName];
                OnStart(state != null ? state.length : 0f);
            }
            else if (!playing && _playing)
            {
                OnEnd();
            }
            _playing = playing;
        }
    }
}
