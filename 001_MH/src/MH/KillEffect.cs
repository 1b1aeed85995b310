/*
 * Plays a blood splatter kill effect. Each enable scatters _count randomly chosen blot sprites
 * under the blood canvas group, each at a random position, rotation and scale. It then fades the
 * group in from zero to its authored alpha using unscaled time. Disabling stops the fade and hides
 * the group. The placement area comes from the ModalCanvas size read in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class KillEffect : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] _blots;
        [SerializeField]
        private int _count;
        [SerializeField]
        private GameObject _blotPrefab;
        [SerializeField]
        private CanvasGroup _bloodEffect;
        [SerializeField]
        private float _bloodEffectSpeed;

        /// <summary>
        /// The fade loop's last step can overshoot this value, so Update clamps to it. With a max
        /// of 0.8, alpha 0.78 plus a step of 0.1 gives 0.88, which is capped to 0.8.
        /// </summary>
        private float _bloodMaxAlpha;

        [SerializeField]
        private float _maxScale = 2f;
        [SerializeField]
        private float _minScale = 1f;
        [SerializeField]
        private float _fillPercent = 1f;

        [SerializeField]
        private bool _vibrate = true;

        /// <summary>
        /// Half the canvas width; _fillOffsetX and _fillOffsetY are the widths of the edge bands. A
        /// width of 1000 and a _fillPercent of 0.3 give _halfX 500 and _fillOffsetX 150.
        /// </summary>
        private int _halfX;
        private int _halfY;
        private int _fillOffsetX;
        private int _fillOffsetY;

        private readonly List<GameObject> _spawnedBlots = new List<GameObject>();

       

        private void Awake()
        {
            _bloodMaxAlpha = _bloodEffect.alpha;

            var canvas = GameObject.FindGameObjectWithTag("ModalCanvas");
            var rectTransform = canvas.GetComponent<RectTransform>();
            // The cast applies before the division, so this is integer division and a width of
            // 1001 gives 500.
            _halfX = (int) rectTransform.GetWidth()/2;
            _halfY = (int) rectTransform.GetHeight()/2;
            _fillOffsetX = (int)(_halfX * _fillPercent);
            _fillOffsetY = (int)(_halfY * _fillPercent);
        }

        private void OnEnable()
        {
            _bloodMaxAlpha = _bloodEffect.alpha;

            ShowEffect();
        }

        private void OnDisable()
        {
            StopAllCoroutines();
            _bloodEffect.alpha = _bloodMaxAlpha;
            Reset();
        }

        public void ShowEffect()
        {
            _bloodEffect.gameObject.SetActive(true);
            var random = new System.Random();
            foreach (var old in _spawnedBlots)
                if (old != null) Destroy(old);
            _spawnedBlots.Clear();
            for (var i = 0; i < _count; i++)
            {
                var copy = Instantiate(_blotPrefab) as GameObject;
                _spawnedBlots.Add(copy);
                copy.transform.SetParent(_bloodEffect.transform, false);
                var image = copy.GetComponent<Image>();
                // Next's upper bound is exclusive, so any index of _blots can be picked.
                image.sprite = _blots[random.Next(0, _blots.Length)];
                image.SetNativeSize();
                image.transform.localPosition = RandomPosition(random);
                image.transform.localRotation = RandomRotation(random);
                image.transform.localScale = RandomScale(random);
            }
            if (_vibrate)
            {
            }
            StartCoroutine(DoShowEffect(_bloodEffect, _bloodEffectSpeed, _bloodMaxAlpha));
        }

        private Quaternion RandomRotation(System.Random rnd)
        {
            var rotation = Vector3.zero;
            rotation.z = rnd.Next(0, 360);

            return Quaternion.Euler(rotation);
        }

        /// <summary>
        /// x is drawn from [-_halfX, _halfX). When x falls in a left or right edge band, y may be
        /// anywhere. Otherwise y is drawn from the top band and flipped to the bottom on a coin
        /// toss, which keeps the centre clear. With _halfX 500 and _fillOffsetX 150, x = -400 lies
        /// past -350 and gets a free y, while x = 0 gets y near the top or bottom.
        /// </summary>
        private Vector3 RandomPosition(System.Random rnd)
        {
            var position = Vector3.zero;
            position.x = rnd.Next(-_halfX, _halfX);
            if ((position.x < _fillOffsetX - _halfX) || (position.x > _halfX - _fillOffsetX))
                position.y = rnd.Next(-_halfY, _halfY);
            else
            {
                position.y = rnd.Next(_halfY - _fillOffsetY , _halfY);
                if (rnd.Next(0, 2) == 1) position.y *= -1;
            }
            return position;
        }

        private Vector3 RandomScale(System.Random rnd)
        {
            var scale = Vector3.one;
            // A single uniform factor between _minScale and _maxScale scales x and y equally, and
            // z stays at 1.
            var f = Mathf.Lerp(_minScale, _maxScale, (float)rnd.NextDouble());
            scale.x = f;
            scale.y = f;
            return scale;
        }

        /// <summary>
        /// Steps once per frame until alpha reaches maxAlpha. With a speed of zero or below it
        /// keeps running until the object is disabled.
        /// </summary>
        private IEnumerator DoShowEffect(CanvasGroup canvasGroup, float speed, float maxAlpha)
        {
            canvasGroup.alpha = 0.0f;
            while (canvasGroup.alpha < maxAlpha)
            {
                canvasGroup.alpha += speed*Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
        }

        public void Reset()
        {
            _bloodEffect.gameObject.SetActive(false);
        }

        private void Update()
        {
            _bloodEffect.alpha = Math.Min(_bloodEffect.alpha, _bloodMaxAlpha);
        }
    }
}
