/*
 * Makes a GridLayoutGroup's cells fill the rect along one axis, and recomputes this whenever the
 * RectTransform's dimensions change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MH;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(GridLayoutGroup))]
    public class AutoGridCellSize : UIBehaviour
    {
        [SerializeField]
        private Orientation _orientation;

        protected override void OnRectTransformDimensionsChange()
        {
            var grid = GetComponent<GridLayoutGroup>();
            var rect = GetComponent<RectTransform>();
            // Vertical sets the cell width to the rect width; any other orientation sets the cell
            // height to the rect height. The other cell dimension keeps its set size.
            if (_orientation == Orientation.Vertical)
            {
                grid.cellSize = new Vector2(rect.GetWidth(), grid.cellSize.y);
            }
            else
            {
                grid.cellSize = new Vector2(grid.cellSize.x, rect.GetHeight());
            }
        }
    }
}
