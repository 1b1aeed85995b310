/*
 * On each update the base accepts, multiplies this rect's height, width, x scale and y scale by K,
 * each only where its flag is set, then records the current aspect as the last one applied.
 * Repeated accepted updates compound the factor.
 */
namespace UnityEngine.UI
{
	using MH;
	using UnityEngine;

	public class ResizableByAspect : AspectDependancy
	{
		[SerializeField]
		bool _changeHeight;

		[SerializeField]
		bool _changeWidth;

		[SerializeField]
		bool _changeScaleX;

		[SerializeField]
		bool _changeScaleY;

		public override bool UpdateSize()
		{
			if (!base.UpdateSize())
			{
				return false;
			}

			if (_changeHeight)
			{
				_rectTrns.SetHeight(_rectTrns.GetHeight() * K);
			}

			if (_changeWidth)
			{
				_rectTrns.SetWidth(_rectTrns.GetWidth() * K);
			}

			var scale = _rectTrns.localScale;

			if (_changeScaleX)
			{
				scale.x *= K;
			}

			if (_changeScaleY)
			{
				scale.y *= K;
			}

			_rectTrns.localScale = scale;

			_lastAspect = CurrentAspect;

			return true;
		}
	}
}
