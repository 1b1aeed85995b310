/*
 * Registers its GameObject with the nearest UIFilterController above it. Start finds the
 * controller, OnEnable sets a recheck flag, LateUpdate calls Filter once per flag, and OnDestroy
 * calls RemoveFromFilter.
 */
using MH;
using UnityEngine;

namespace UnityEngine.UI
{
	[UnityEngine.ExecuteInEditMode]
	public class FilteredUI : MonoBehaviour 
	{
		private UIFilterController _filterController;
		private bool _checkFilter = false;
		void Start () 
		{
			// The walk stops at the first parent that has a controller.
			for(var i = transform.parent; i != null && _filterController == null; i = i.parent)
			{
				_filterController = i.GetComponent<UIFilterController>();
			}
			
			if(_filterController == null)
			{
				DestroyImmediate(this);
			}
			_checkFilter = true;
		}

		private void OnEnable()
		{
			_checkFilter = true;
		}

		private void LateUpdate()
		{
			if(_checkFilter)
			{
				_checkFilter = false;
				_filterController.Filter(this.gameObject);
			}
		}

		void OnDestroy()
		{
			if(_filterController != null)
			{
				_filterController.RemoveFromFilter(this.gameObject);
			}
		}
	}
}
