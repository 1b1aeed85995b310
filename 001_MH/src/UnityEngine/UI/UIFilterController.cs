/*
 * Hides parts of the UI by tag. SetFilter first re-enables everything hidden before. With normal
 * filtering it then hides branches under this object that fail the filter, keeping the paths down
 * to tagged objects. With inverse filtering it hides every active object in the scene that carries
 * one of the tags. Hidden objects are recorded in _filteredObjects so the next SetFilter can
 * restore them, and RemoveFromFilter drops an object from that record.
 */
namespace UnityEngine.UI
{
    using System;
    using System.Collections.Generic;

    public class UIFilterController : MonoBehaviour
    {
        /// <summary>
        /// Objects this component deactivated and will re-enable on the next SetFilter.
        /// </summary>
        HashSet<GameObject> _filteredObjects;
        [SerializeField]
        List<string> _filters;

        /// <summary>
        /// True while SetFilter re-enables hidden objects; any Filter(GameObject) call made
        /// meanwhile, such as from code reacting to being re-enabled, passes without hiding
        /// anything.
        /// </summary>
        bool _filterInProgress;

        bool _inverse;

        void Start()
        {
            _filteredObjects = new HashSet<GameObject>();
            _filters = new List<string>(); 
        }

        public bool Inverse
        {
            get { return _inverse; }
            set 
            {
                _inverse = value;
                SetFilter(_filters.ToArray(), value);
            }
        }

        public void SetFilter(string[] filters, bool inverse = false)
        {
            _inverse = inverse;
            _filters.Clear();
            _filters.AddRange(filters);

            _filterInProgress = true;

            foreach (var obj in _filteredObjects)
            {
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
            _filteredObjects.Clear();

            _filterInProgress = false;
            Filter(filters);
        }

        /// <summary>
        /// If the object fails PassFilter, hides it, records it and returns false; otherwise
        /// returns true.
        /// </summary>
        public bool Filter(GameObject obj)
        {
            if (!_filterInProgress)
            {
                if (!PassFilter(obj))
                {
                    _filteredObjects.Add(obj);
                    obj.SetActive(false);
                    return false;
                }
            }

            return true;
        }

        public void RemoveFromFilter(GameObject obj)
        {
            _filteredObjects.Remove(obj);
        }

        bool PassFilter(GameObject obj)
        {
            // Example: with filters {"A"}, an object tagged A passes and one tagged B fails;
            // setting _inverse to true flips both results. An empty filter list lets everything
            // pass.
            return _filters.Count == 0 || (_inverse ^ _filters.Contains(obj.tag));
        }

        static void HideChild(GameObject obj, Predicate<GameObject> findInChild, Predicate<GameObject> canHide, HashSet<GameObject> hiddenList)
        {
            if (canHide(obj))
            {
                if (obj.activeSelf)
                {
                    hiddenList.Add(obj);
                    obj.SetActive(false);
                }
            }
            else if (findInChild(obj))
            {
                for (int i = 0; i < obj.transform.childCount; i++)
                {
                    HideChild(obj.transform.GetChild(i).gameObject, findInChild, canHide, hiddenList);
                }
            }
        }

        private void Filter(string[] targetsUI)
        {
            if (targetsUI == null || targetsUI.Length == 0)
            {
                return;
            }

            if (Inverse)
            {
                foreach (var filter in targetsUI)
                {
                    // FindGameObjectsWithTag searches the whole scene for active objects, not just
                    // the ones under this object.
                    var arr = GameObject.FindGameObjectsWithTag(filter);

                    foreach (var item in arr)
                    {
                        _filteredObjects.Add(item);
                        item.SetActive(false);
                    }
                }
            }
            else
            {
                var parentsSet = new HashSet<GameObject>();
                foreach (var filter in targetsUI)
                {
                    var arr = GameObject.FindGameObjectsWithTag(filter);

                    foreach (var item in arr)
                    {
                        FindAllParents(item.transform, transform, parentsSet);
                    }
                }
                // Keeps the walk from hiding this object itself.
                parentsSet.Add(gameObject);

                // During the walk, objects on a path to a tagged object are searched further,
                // other objects that fail the filter are hidden if active and recorded, and any
                // object that passes stops the walk with its subtree left as it is.
                HideChild(gameObject, obj => parentsSet.Contains(obj) && !PassFilter(obj), obj => !parentsSet.Contains(obj) && !PassFilter(obj), _filteredObjects);
            }
        }

        private void FindAllParents(Transform current, Transform lastParent, HashSet<GameObject> set)
        {
            // Stops before lastParent is reached, or at the scene root if lastParent is not an
            // ancestor.
            for (; current != lastParent && current != null; current = current.parent)
            {
                set.Add(current.gameObject);
            }
        }
    }
}
