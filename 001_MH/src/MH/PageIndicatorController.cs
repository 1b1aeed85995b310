/*
 * Keeps one page dot per page under this transform, reusing the dots that already exist, and marks
 * at most one as selected by switching on a child named Selected inside it.
 */
using UnityEngine;

namespace MH
{
    public class PageIndicatorController : MonoBehaviour
    {
        [SerializeField]
        private GameObject _indicatorItem;

        private const string SelectionName = "Selected";

        private int _selectedIndex = -1;

        public void Init(int count)
        {
            while (transform.childCount > count)
            {
                // DestroyImmediate lowers childCount at once; a deferred Destroy would leave the
                // count unchanged and this loop would never end.
                DestroyImmediate(transform.GetChild(0).gameObject);
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                SetSelection(transform.GetChild(i), false);
            }

            for (int i = transform.childCount; i < count; i++)
            {
                GameObject go = Instantiate(_indicatorItem) as GameObject;
                go.transform.SetParent(transform, false);
                SetSelection(go.transform, false);
            }

            // Every dot was deselected above, so the old index no longer applies.
            _selectedIndex = -1;

            // A count of zero leaves no dot selected (-1).
            Select(count > 0 ? 0 : -1);
        }

        public void Select(int index)
        {
            // -1 means no dot is selected, so there is nothing to clear.
            if (_selectedIndex != -1)
            {
                SetSelection(transform.GetChild(_selectedIndex), false);
            }

            _selectedIndex = index;
            if (_selectedIndex != -1)
            {
                SetSelection(transform.GetChild(_selectedIndex), true);
            }
        }

        private void SetSelection(Transform indicator, bool isSelected)
        {
             indicator.FindChild(SelectionName).gameObject.SetActive(isSelected);
        }
    }
}
