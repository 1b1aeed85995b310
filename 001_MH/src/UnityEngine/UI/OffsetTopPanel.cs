/*
 * Sets this panel's height to the screen height minus a top panel height and a fixed offset,
 * rescaling the top panel height by K on every update the base accepts.
 */
namespace UnityEngine.UI
{
	using MH;
	using UnityEngine;


	public class OffsetTopPanel : AspectDependancy
	{
		[SerializeField]
		float _offset;

		float _currentTopPanelHeight;

        [SerializeField]
        float _topPanelHeight = 105;

		public override bool UpdateSize()
		{
			if (!base.UpdateSize())
			{
				return false;
			}

			if(_currentTopPanelHeight == 0)
			{
				_currentTopPanelHeight = _topPanelHeight;
			}

			// The factor compounds: each accepted update multiplies the stored height again.
			_currentTopPanelHeight *= K;

			_rectTrns.SetHeight(ScreenSize.y - _currentTopPanelHeight - _offset);

			_lastAspect = CurrentAspect;

			return true;
		}
	}
}
