/*
 * Splits this rect's inner area into equal slots along the chosen orientation, one per active
 * direct child, and gives each child the full inner size on the other axis. Refresh runs whenever
 * this rect's own dimensions change. Adding or toggling children does not trigger it, so call
 * Refresh directly after such changes. Padding is read as x left, w right, z bottom and y top.
 */
namespace UnityEngine.UI
{
    using Assets.scripts.MH.GUI.UguiExtensions;
    using MH;
    using System.Collections.Generic;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(RectTransform))]
    [ExecuteInEditMode]
    public class FlexibleGroup : UIBehaviour 
    {
        [SerializeField]
        Orientation _orientation;

        [SerializeField]
        Vector2 _space;

        [SerializeField]
        Vector4 _padding;

        RectTransform _transform;

        protected override void OnRectTransformDimensionsChange()
        {
            Refresh();
        }

        public void Refresh()
        {
            if (_transform == null)
            {
                _transform = GetComponent<RectTransform>();
            }

            // Only children whose own activeSelf is true get a slot; inactive ones keep their old
            // size and position.
            var childs = new List<RectTransform>();
            for (int i = 0; i < _transform.childCount; i++)
            {
                var child = transform.GetChild(i).GetComponent<RectTransform>();
                if (child == null || !child.gameObject.activeSelf)
                {
                    continue;       
                }

                childs.Add(child);
            }

            float widthItem = 0;
            float heightItem = 0;

            Vector2 allSpaces = new Vector2(_space.x * (childs.Count - 1), _space.y * (childs.Count - 1));
            var width = _transform.GetWidth() - _padding.x - _padding.w;
            var height = _transform.GetHeight() - _padding.y - _padding.z;

            if (_orientation == Orientation.Horizontal)
            {
                // Example: width 300, padding 10 on each side, three children, space 5: (280 - 10)
                // / 3 = 90 each, placed at x 10, 105 and 200, and the last one ends at 290.
                widthItem = (width - allSpaces.x) / childs.Count;
                heightItem = height;
            }
            else
            {
                widthItem = width;
                heightItem = (height - allSpaces.y) / childs.Count;
            }

            Vector2 pos = new Vector2(_padding.x, _padding.z);
            Vector2 size = new Vector2(widthItem, heightItem);
            foreach (var child in childs)
            {
                child.SetSize(size);
                child.SetLeftBottomPosition(pos);

                if (_orientation == Orientation.Horizontal)
                {
                    pos.x += widthItem + _space.x;
                }
                else
                {
                    // Vertical layout stacks upward, so the first child sits at the bottom.
                    pos.y += heightItem + _space.y;
                }
            }
        }
    }
}
