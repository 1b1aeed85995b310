/*
 * Sets this rect's height to the total vertical extent of its active direct children, taking each
 * child's z rotation into account. At Start it subscribes to OnChanged on each direct child's
 * IUIEvent; any change marks it dirty, and the next Update recomputes once. It starts dirty, so
 * the first Update always sizes it, and OnDestroy unsubscribes.
 */
namespace UnityEngine.UI
{
    using System.Collections.Generic;

    using UnityEngine.EventSystems;

    [ExecuteInEditMode]
    public class VerticalList : UIBehaviour
    {
        private List<IUIEvent> resizableChildren;

        private bool isDirty = true;

        protected override void Start()
        {
            base.Start();

            resizableChildren = new List<IUIEvent>();
            var transf = GetComponent<RectTransform>();
            // Only children present at Start are watched; children added later still count in the
            // sum but never mark it dirty.
            for (int i = 0; i < transf.childCount; i++)
            {
                var child = transf.GetChild(i);
                var resizeComponent = child.GetComponent(typeof(IUIEvent)) as IUIEvent;
                if (resizeComponent != null)
                {
                    resizableChildren.Add(resizeComponent);
                }
            }

            if (resizableChildren != null)
            {
                foreach (var child in resizableChildren)
                {
                    child.OnChanged += OnChildrenResize;
                }
            }
        }

        public void Update()
        {
            if (isDirty)
            {
                UpdateSize();
            }
        }

        protected override void OnDestroy()
        {
            if (resizableChildren != null)
            {
                foreach (var child in resizableChildren)
                {
                    child.OnChanged -= OnChildrenResize;
                }
            }
        }

        private void OnChildrenResize(UIBehaviour sender)
        {
            // Unlike FreeContentSizeFitter, it marks dirty even when the sender is inactive.
            isDirty = true;
        }

        RectTransform[] GetItems()
        {
            RectTransform transf = GetComponent<RectTransform>();

            RectTransform[] transforms = new RectTransform[transf.childCount];

            for (int i = 0; i < transf.childCount; i++)
            {
                transforms[i] = transf.GetChild(i).GetComponent<RectTransform>();
            }

            return transforms;
        }

        public void UpdateSize()
        {
            isDirty = false;

            RectTransform transf = GetComponent<RectTransform>();

            var childs = GetItems();
            float sumHeight = 0;
            foreach (var item in childs)
            {
                if (!item.gameObject.activeSelf)
                {
                    continue;
                }

                Rect itemRect = item.rect;
                float itemAngle = item.localEulerAngles.z * Mathf.Deg2Rad;
                // Example: a child 100 wide and 20 high rotated 90 degrees adds 0 * 20 + 1 * 100 =
                // 100; unrotated, it adds 20.
                sumHeight += Mathf.Abs(Mathf.Cos(itemAngle)) * itemRect.height + Mathf.Abs(Mathf.Sin(itemAngle)) * itemRect.width;
            }

            // Only sizeDelta.y changes, and it equals the height only when the top and bottom
            // anchors coincide; the width is left as it was.
            transf.sizeDelta = new Vector2(transf.sizeDelta.x, sumHeight);
        }
    }
}
