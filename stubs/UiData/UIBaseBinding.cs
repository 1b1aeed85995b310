/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: the base of every
 * binding component. It binds on Start; when a variable context on its path is given a new value it
 * unbinds, binds again and refreshes. Its context is the nearest UIDataContext on its object or
 * above it.
 */
namespace UiData
{
	using System.Collections.Generic;

	using UnityEngine;

	public abstract class UIBaseBinding : MonoBehaviour, IBinding
	{
		private bool _isBound;

		public abstract IList<string> ReferencedPaths { get; }

		protected bool IsBound
		{
			get { return _isBound; }
		}

		public virtual void Awake()
		{
		}

		public virtual void Start()
		{
			if (!_isBound)
			{
				_isBound = true;
				Bind();
			}
		}

		public void OnContextChange()
		{
			Unbind();
			Bind();
			OnChange();
		}

		protected virtual void Bind()
		{
		}

		protected virtual void Unbind()
		{
		}

		protected virtual void OnChange()
		{
		}

		protected UIDataContext GetContext(string path)
		{
			return UIUtils.GetComponentInParents<UIDataContext>(gameObject);
		}
	}
}
