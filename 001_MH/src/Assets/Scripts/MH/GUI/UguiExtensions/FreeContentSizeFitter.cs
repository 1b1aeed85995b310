/*
 * Resizes this rect to the summed size of its active descendants that carry an IUIEvent, plus a
 * margin on each side. At Start it subscribes to OnChanged on the IUIEvent of each direct child,
 * and a change from any active child marks the component dirty. Update then recomputes the size
 * once and clears the flag. It starts dirty, so the first Update always sizes it, and OnDestroy
 * removes the subscriptions.
 */
namespace Assets.scripts.MH.GUI.UguiExtensions
{
    using System.Linq;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    using System.Collections;
    using System.Collections.Generic;

    using global::MH;

    [ExecuteInEditMode]
    public class FreeContentSizeFitter : UIBehaviour
    {
        [SerializeField]
        bool _resizeHeight;

        [SerializeField]
        bool _resizeWidth;

        [SerializeField]
        Vector2 _margin;

        private List<IUIEvent> resizableChildren;
        private bool isDirty = true;

        protected override void Start()
        {
            base.Start();

            resizableChildren = new List<IUIEvent>();
            var transf = GetComponent<RectTransform>();
            // Only direct children present at Start are watched; children added later never mark
            // it dirty.
            for (int i = 0; i < transf.childCount; i++)
            {
                var child = transf.GetChild(i);
                var resizeComponent = child.GetComponent(typeof(IUIEvent)) as IUIEvent;
                if (resizeComponent != null)
                {
                    resizableChildren.Add(resizeComponent);
                }
            }

            foreach (var child in resizableChildren)
            {
                child.OnChanged += OnChildrenResize;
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
            // Changes reported by inactive or disabled senders are ignored.
            if (sender.IsActive())
            {
                isDirty = true;
            }
        }

        IEnumerable<RectTransform> GetItems()
        {
            var transf = GetComponent<RectTransform>();
            // GetComponentsInChildren searches at any depth and includes this object itself, so
            // nested items, and an IUIEvent on this object, also add to the sum.
            var childs = transf.GetComponentsInChildren<RectTransform>();

            return childs.Where(r => r.gameObject.activeSelf && r.GetComponent(typeof(IUIEvent)));
        }

        public void UpdateSize()
        {
            isDirty = false;

            RectTransform transf = GetComponent<RectTransform>();

            var childs = GetItems();
            Vector2 allSizes = Vector2.zero;
            foreach (var item in childs)
            {
                // Widths and heights are both summed item by item.
                allSizes += item.GetSize();
            }

            if (!_resizeHeight)
            {
                // Example: items 40 and 60 high, margin y 5, _resizeHeight on: the height becomes
                // 100 + 10 = 110.
                allSizes.y = transf.GetHeight();
            }
            if (!_resizeWidth)
            {
                allSizes.x = transf.GetWidth();
            }

            // Margins go only on a resized axis; an axis kept at its current size stays as it is.
            if (_resizeWidth) allSizes.x += _margin.x * 2;
            if (_resizeHeight) allSizes.y += _margin.y * 2;

            transf.SetSize(allSizes);
        }
    }


}
