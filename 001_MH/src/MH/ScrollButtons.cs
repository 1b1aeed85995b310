/*
 * Adds step buttons to a scrollbar. Each click shifts the scrollbar value by a fixed fraction.
 * Every frame, the buttons and the scrollbar itself can be hidden when the handle fills the whole
 * track.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class ScrollButtons : MonoBehaviour
    {
        [SerializeField]
        private Scrollbar _scrollbar;
        [SerializeField]
        private Button _backward;
        [SerializeField]
        private Button _forward;
        [SerializeField]
        [Range(0, 1)]
        private float _percentPerClick;
        [SerializeField]
        private bool _hideButtonsOnFull;
        [SerializeField]
        private bool _hideScrollbarOnFull;

        private Button[] _buttons;

        #region System
        private void Awake()
        {
            _buttons = new[] { _backward, _forward };
            for (var i = 0; i < _buttons.Length; i++)
            {
                // Copied per iteration so each lambda keeps its own index. Index 0 (backward) adds
                // _percentPerClick and index 1 (forward) subtracts it, e.g. 0.5 with 0.1 per click
                // becomes 0.6 or 0.4.
                var index = i;
                _buttons[i].onClick.AddListener(() => { _scrollbar.value += (index % 2 == 0 ? 1 : -1) * _percentPerClick; });
            }
        }

        /// <summary>
        /// True while the handle is smaller than the track, i.e. while there is something to
        /// scroll.
        /// </summary>
        private bool Full { get { return !Mathf.Approximately(_scrollbar.size, 1); } }

        private void Update()
        {
            if (_hideButtonsOnFull)
                foreach (var button in _buttons)
                    button.gameObject.SetActive(Full);

            if (_hideScrollbarOnFull)
                _scrollbar.gameObject.SetActive(Full);
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
            foreach (var button in _buttons)
                button.onClick.RemoveAllListeners();
        }
        #endregion
    }
}
