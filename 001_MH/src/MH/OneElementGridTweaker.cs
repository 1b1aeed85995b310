/*
 * Makes the grid's single cell fill the parent rect. Every frame, in edit mode too, the cell size
 * is set to the parent RectTransform's width and height, with the parent captured in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    [ExecuteInEditMode]
    public class OneElementGridTweaker : MonoBehaviour
    {
        [SerializeField]
        private GridLayoutGroup _grid;
        private RectTransform _parentRectTransform;

        private void Start()
        {
            var rt = GetComponent<RectTransform>();
            _parentRectTransform = rt.parent.GetComponent<RectTransform>();
        }

        // Update is called once per frame
        void Update()
        {
            _grid.cellSize = new Vector2(_parentRectTransform.rect.width, _parentRectTransform.rect.height);
        }
    }
}
