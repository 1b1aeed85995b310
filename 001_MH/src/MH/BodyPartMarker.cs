/*
 * Shows a marker over a hit body part. One coroutine plays a queue of particle systems in order,
 * and Update keeps the marker between the part and the main camera. SetTarget ends the current
 * marking by swapping the main effect for the end effect. It then queues the start effect, whose
 * action moves the marker to the new part, followed by the main effect. Entries with a duration
 * leave the queue after it elapses; an entry without one stays at the head until SetTarget removes
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MH
{
    public class BodyPartMarker : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem _startEffect;

        [SerializeField]
        private ParticleSystem _effect;

        [SerializeField]
        private ParticleSystem _endEffect;

        [SerializeField]
        private float billboardOffset = 0.5f;
        
        public Transform _target;
        public Vector3 _offset;

        private bool _isActive = true;
        
        private Transform _currentTrns;
        private Queue<EffectToDuration> _queue;

        private float colliderRadius;

        void Awake()
        {
            _currentTrns = GetComponent<Transform>();
            _queue = new Queue<EffectToDuration>();
        }

        void OnEnable()
        {
            StartCoroutine(EffectProcess());
        }

        void OnDisable()
        {
            StopAllCoroutines();
        }
        
        public void SetTarget(Transform target, Vector3 offset)
        {
            // A playing main effect is stopped and dropped. Unless the end effect is already next,
            // whatever remains is cleared and the end effect is queued, so repeated calls do not
            // queue it twice.
            if (_queue.Count > 0)
            {
                if (_queue.Peek().Effect == _effect)
                {
                    _effect.Stop(true);
                    _effect.Clear(true);
                    _queue.Dequeue();
                }
                if ((_queue.Count == 0) || (_queue.Peek().Effect != _endEffect))
                {
                    while (_queue.Count > 0)
                    {
                        var item = _queue.Dequeue();
                        var effect = item.Effect;
                        effect.Clear(true);
                        effect.Stop(true);
                    }
                    _queue.Enqueue(new EffectToDuration() { Duration = _endEffect.duration, Effect = _endEffect });
                }
            }

            // A null target plays only the end effect.
            if (target == null)
                return;

            // The part is found by name under the ragdoll root. A sphere collider there widens the
            // offset in Update by its radius; otherwise the radius of an earlier part is kept.
            var ragdollTarget = target.GetComponentInParentHierarchy<RagdollControl>().RagdollRoot.FindChildInHierarchy(target.name);

            if (ragdollTarget != null && ragdollTarget.collider is SphereCollider)
            {
                var sc = ragdollTarget.collider as SphereCollider;
                colliderRadius = sc.radius;
            }

            var targetPart = target;
            // _target and _offset change only when the start effect begins, so the marker stays on
            // the old part while the end effect plays.
            _queue.Enqueue(new EffectToDuration() { Duration = _startEffect.duration, Effect = _startEffect, Action = () => { _target = targetPart; _offset = offset; } });
            _queue.Enqueue(new EffectToDuration() { Effect = _effect});
            // Restarting resets the coroutine's current effect so the new queue is read at once.
            StopAllCoroutines();
            StartCoroutine(EffectProcess());
        }

        void Update()
        {
            if (_target)
            {
                var viewDirection = (Camera.main.transform.position - _target.position).normalized;
                // While the part is inactive in the hierarchy, _isActive pauses the queue.
                _isActive = _target.gameObject.activeInHierarchy || (_queue.Count > 0 && _queue.Peek().Effect != _effect);

                // With billboardOffset 0.5 and a radius of 0.2, the marker sits 0.7 units from the
                // part toward the camera.
                _currentTrns.position = _target.position + viewDirection * (billboardOffset + colliderRadius);
                _currentTrns.rotation = Quaternion.identity;
            }
            else
            {
                _isActive = true;
            }
        }

        private IEnumerator EffectProcess()
        {
            ParticleSystem effect = null;
            while (true)
            {
                if (_queue.Count > 0 && _isActive)
                {
                    var item = _queue.Peek();
                    if (effect != item.Effect)
                    {
                        if (effect != null)
                        {
                            effect.Clear(true);
                            effect.Stop(true);
                        }
                        effect = item.Effect;
                        if (item.Action != null)
                        {
                            item.Action();
                            // Waits to the end of the frame after the action, so the effect starts
                            // at the marker's new place.
                            yield return new WaitForEndOfFrame();
                        }
                        effect.Play();
                    }
                    // Duration only decides whether the entry expires; the wait uses the particle
                    // system's own duration.
                    if (item.Duration > 0.001f)
                    {
                        yield return new WaitForSeconds(effect.duration);
                        _queue.Dequeue();
                    }
                    else
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                else
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        class EffectToDuration
        {
            public ParticleSystem Effect;
            public float Duration;
            public Action Action;
        }
    }
}
