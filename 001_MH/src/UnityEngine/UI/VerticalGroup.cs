/*
 * Sets this rect's height to the sum of the heights of its listed active children. When
 * _repositionChilds is on, it also stacks those children downward from the top edge with _space
 * between them. The work is deferred to LateUpdate through isDirty, which is set when the
 * component is enabled and by Refresh.
 */
namespace UnityEngine.UI
{
    using Assets.scripts.MH.GUI.UguiExtensions;
    using UnityEngine;
    using MH;
    using UnityEngine.EventSystems;

    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class VerticalGroup : UIBehaviour
    {
        [SerializeField]
        private bool _repositionChilds = false;

        [SerializeField]
        private RectTransform[] _childs;

        [SerializeField]
        private float _space;

        bool isDirty = true;
        
        private void LateUpdate()
        {
            if (isDirty)
            {
                UpdateGroup();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            isDirty = true;
        }

        public void Refresh()
        {
            isDirty = true; 
        }

        private void UpdateGroup()
        {
            isDirty = false;

            var transf = GetComponent<RectTransform>();
            // Half the height before resizing; with a vertically centered pivot, this local y is
            // the top edge.
            var center = transf.GetHeight()/2;
            float allHeight = 0;
            foreach (var child in _childs)
            {
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }

                if (_repositionChilds)
                {
                    Vector3 lastPos = child.localPosition;
                    child.localPosition = new Vector2(lastPos.x, center - (allHeight + (1-child.pivot.y) * child.GetHeight()));
                    // Example: height 200, space 10, children 50 and 30 high with pivot 0.5: the
                    // first is placed at y 75, the second at 100 - (60 + 15) = 25, and the final
                    // height is 100.
                    allHeight += _space;
                }

                allHeight += child.GetHeight();
            }
            transf.SetHeight(allHeight);
        }
    }
}
