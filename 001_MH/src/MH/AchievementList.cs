/*
 * The scrolling list of achievement levels on the achievements screen, with the cover for locked
 * groups. ScrollToFirstItem brings the first item that matches into view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class AchievementList : MonoBehaviour
    {
        [SerializeField]
        private ScrollRect _scrollRect;

        [SerializeField]
        private AchievementItem _itemTemplate;

        [SerializeField]
        private AchievementLockedOverlay _lockedOverlay;

        private readonly List<AchievementItem> _items = new List<AchievementItem>();

        public AchievementLockedOverlay LockedOverlay
        {
            get { return _lockedOverlay; }
        }

        public AchievementItem AddItem()
        {
            var item = (AchievementItem)Instantiate(_itemTemplate);
            item.transform.SetParent(_scrollRect.content, false);
            _items.Add(item);
            return item;
        }

        /// <summary>
        /// Scrolls so that the first matching item is at the top; the list's position runs from 1
        /// (top) to 0 (bottom). Nothing matching leaves the list where it is.
        /// </summary>
        public void ScrollToFirstItem(Func<AchievementItem, bool> predicate)
        {
            int index = _items.FindIndex(i => predicate(i));
            if (index < 0)
            {
                return;
            }
            _scrollRect.verticalNormalizedPosition = _items.Count <= 1 ? 1f : 1f - (float)index / (_items.Count - 1);
        }
    }
}
