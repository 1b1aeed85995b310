/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: component lookups up
 * the hierarchy and showing or hiding an object.
 */
namespace UiData
{
	using UnityEngine;

	public static class UIUtils
	{
		/// <summary>
		/// The nearest T on the object's ancestors, the object itself left out.
		/// </summary>
		public static T GetComponentInParentsExcluding<T>(GameObject gameObject) where T : Component
		{
			var parent = gameObject.transform.parent;
			return parent == null ? null : GetComponentInParents<T>(parent.gameObject);
		}

		/// <summary>
		/// The nearest T on the object or its ancestors, active or not.
		/// </summary>
		public static T GetComponentInParents<T>(GameObject gameObject) where T : Component
		{
			for (var t = gameObject.transform; t != null; t = t.parent)
			{
				var component = t.GetComponent<T>();
				if (component != null)
				{
					return component;
				}
			}
			return null;
		}

		public static void SetVisible(GameObject gameObject, bool visible)
		{
			gameObject.SetActive(visible);
		}
	}
}
