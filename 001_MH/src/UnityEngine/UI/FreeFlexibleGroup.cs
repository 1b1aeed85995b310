/*
 * Shares the main axis of this rect among its active direct children in proportion to their
 * current sizes on that axis, and stretches each child to the full inner size on the other axis. A
 * change to this rect's dimensions only sets _isDirty, and the layout is redone in LateUpdate, so
 * several changes in one frame cost one Refresh. The ratios are read from the sizes that Refresh
 * itself wrote, so repeated refreshes keep the same proportions. Padding is read as x left, w
 * right, z bottom and y top.
 */
namespace UnityEngine.UI
{
    using Assets.scripts.MH.GUI.UguiExtensions;
    using MH;
    using System.Collections.Generic;
    using UnityEngine.EventSystems;

    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class FreeFlexibleGroup : UIBehaviour 
    {
        [SerializeField]
        Orientation _orientation;

        [SerializeField]
        Vector2 _space;

        [SerializeField]
        Vector4 _padding;

        RectTransform _transform;

        /// <summary>
        /// Starts false, so nothing is laid out until the rect's dimensions change or Refresh is
        /// called.
        /// </summary>
        private bool _isDirty;

        protected override void OnRectTransformDimensionsChange()
        {
            _isDirty = true;
        }

        void LateUpdate()
        {
            if (_isDirty)
            {
                Refresh();

                _isDirty = false;
            }
        }

        public void Refresh()
        {
            if (_transform == null)
            {
                _transform = GetComponent<RectTransform>();
            }

            var childs = new List<RectTransform>();
            var childsSize = new Dictionary<RectTransform, float>();

            // Sum of all active children's sizes on the main axis; it is the denominator of each
            // child's share.
            float absAllWidh = 0;
            for (int i = 0; i < _transform.childCount; i++)
            {
                var child = transform.GetChild(i).GetComponent<RectTransform>();
                if (child == null || !child.gameObject.activeSelf)
                {
                    continue;       
                }
                childs.Add(child);
                if (_orientation == Orientation.Horizontal)
                {
                    absAllWidh += child.GetWidth();
                }
                else
                {
                    absAllWidh += child.GetHeight();
                }
            }

            foreach (var child in childs)
            {
                float percent = 0;

                if (absAllWidh == 0f)
                {
                    percent = 1f / childs.Count;
                }
                else if (_orientation == Orientation.Horizontal)
                {
                    percent = child.GetWidth() / absAllWidh;
                }
                else
                {
                    percent = child.GetHeight() / absAllWidh;
                }
                // Each child appears only once in the hierarchy, so Add never meets a duplicate
                // key.
                childsSize.Add(child, percent);
            }

            Vector2 allSpaces = new Vector2(_space.x * (childs.Count - 1), _space.y * (childs.Count - 1));
            var width = _transform.GetWidth() - _padding.x - _padding.w;
            var height = _transform.GetHeight() - _padding.y - _padding.z;

            Vector2 pos = new Vector2(_padding.x, _padding.z);
            // Space left for the children after padding and gaps; only the main-axis component is
            // used.
            Vector2 allSize = new Vector2(width - allSpaces.x, height - allSpaces.y);
            // The cross-axis component stays at the full inner size for every child.
            Vector2 size = new Vector2(width, height);
            foreach (var child in childs)
            {
                if (_orientation == Orientation.Horizontal)
                {
                    // Example: widths 50 and 150 give shares 0.25 and 0.75. With an inner width of
                    // 300 and space 20, allSize.x is 280, so the sizes become 70 and 210, placed
                    // at x 0 and 90.
                    size.x = allSize.x * childsSize[child];
                }
                else
                {
                    size.y = allSize.y * childsSize[child];
                }

                child.SetSize(size);
                child.SetLeftBottomPosition(pos);

                if (_orientation == Orientation.Horizontal)
                {
                    pos.x += size.x + _space.x;
                }
                else
                {
                    pos.y += size.y + _space.y;
                }
            }
        }
    }
}
