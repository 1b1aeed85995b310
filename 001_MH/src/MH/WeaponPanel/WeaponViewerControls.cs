/*
 * Lets the player turn a weapon model by dragging and switch a full view with a short tap. The tap
 * slides the info panel left, the action panel right and the items panel down, or moves them back.
 * Initialize must run first, because it creates the viewer that the pointer handlers use. It also
 * records each panel's start and end positions, which the tweens reuse. OnInputDown stores the
 * press point, and OnInputUp measures against it to tell a tap from a drag.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace MH.WeaponPanel
{
	public class WeaponViewerControls : MonoBehaviour
	{
		/// <summary>
		/// This threshold is in inches, not pixels, because OnInputUp converts the pointer travel
		/// with PixelsToinch before comparing.
		/// </summary>
		[SerializeField] float _tapDistanceThreshold = 0.1f;
		[SerializeField] float _panelMoveTime = 0.5f;
		[SerializeField] GameObject _viewerPrefab;
		[SerializeField] RectTransform _infoPanel;
		[SerializeField] RectTransform _actionPanel;
		[SerializeField] RectTransform _itemsPanel;

		Vector3 _leftPanelStart;
		Vector3 _rightPanelStart;
		Vector3 _leftPanelEnd;
		Vector3 _rightPanelEnd;
		Vector3 _bottomPanelStart;
		Vector3 _bottomPanelEnd;

		Tweener _leftPanelTweener;
		Tweener _rightPanelTweener;
		Tweener _bottomPanelTweener;

		WeaponViewer _modelViewer;

		Vector2 _anchorPosition;

		bool _canTap = true;
		bool _isFullView;

		/// <summary>
		/// Screen.dpi is 0 when Unity cannot read it, so the divisor never drops below 96. For
		/// example, 48 pixels at 0 dpi gives 0.5 inch, and at 480 dpi gives 0.1 inch.
		/// </summary>
		static float PixelsToinch(float pixels)
		{
			return pixels / System.Math.Max(96f, Screen.dpi);
		}

		public void Initialize(bool interactive)
		{
			// Only one viewer is kept: an existing instance is destroyed at once, before the new
			// one is created.
			if (WeaponViewer.Inst != null)
				DestroyImmediate(WeaponViewer.Inst.gameObject);
			_modelViewer = ((GameObject)Instantiate(_viewerPrefab)).GetComponent<WeaponViewer>();
			_modelViewer.useCameraView = !interactive;

			_leftPanelStart = _infoPanel.transform.localPosition;
			_rightPanelStart = _actionPanel.transform.localPosition;
			_leftPanelEnd = _leftPanelStart + Vector3.left * _infoPanel.GetWidth();
			// The right panel travels twice its width, while the left and bottom panels each
			// travel one panel size.
			_rightPanelEnd = _rightPanelStart + Vector3.right * _actionPanel.GetWidth() * 2f;
			_bottomPanelStart = _itemsPanel.transform.localPosition;
			_bottomPanelEnd = _bottomPanelStart - Vector3.up * _itemsPanel.GetHeight();
		}

		public void OnInputDrag(BaseEventData data)
		{
			if (_modelViewer.interactable)
				_modelViewer.OnInputDrag(((PointerEventData)data).delta);
		}

		public void OnInputDown(BaseEventData data)
		{
			_anchorPosition = ((PointerEventData)data).position;
			_modelViewer.OnInputDown();
		}

		public void OnInputUp(BaseEventData data)
		{
			if (!_modelViewer.interactable)
				return;

			_modelViewer.OnInputUp();
			// With the default 0.1 threshold at 320 dpi, a release within 32 pixels of the press
			// counts as a tap.
			if (_canTap && PixelsToinch(Vector2.Distance(((PointerEventData)data).position, _anchorPosition)) <= _tapDistanceThreshold)
			{
				_isFullView = !_isFullView;
				// Killing the running slides first lets a tap in mid-slide reverse from the
				// current position, so two tweens never move one panel.
				KillTweeners();
				if (_isFullView)
				{
					// SetUpdate(isIndependentUpdate: true) keeps the slides running even while
					// Time.timeScale is zero.
					_leftPanelTweener = _infoPanel.transform.DOLocalMove(_leftPanelEnd, _panelMoveTime).SetEase(Ease.InCubic).SetUpdate(isIndependentUpdate: true);
					_rightPanelTweener = _actionPanel.transform.DOLocalMove(_rightPanelEnd, _panelMoveTime).SetEase(Ease.InCubic).SetUpdate(isIndependentUpdate: true);
					_bottomPanelTweener = _itemsPanel.transform.DOLocalMove(_bottomPanelEnd, _panelMoveTime).SetEase(Ease.InCubic).SetUpdate(isIndependentUpdate: true);
					_modelViewer.ShowFullView();
				}
				else
				{
					_leftPanelTweener = _infoPanel.transform.DOLocalMove(_leftPanelStart, _panelMoveTime).SetEase(Ease.InCubic).SetUpdate(isIndependentUpdate: true);
					_rightPanelTweener = _actionPanel.transform.DOLocalMove(_rightPanelStart, _panelMoveTime).SetEase(Ease.InCubic).SetUpdate(isIndependentUpdate: true);
					_bottomPanelTweener = _itemsPanel.transform.DOLocalMove(_bottomPanelStart, _panelMoveTime).SetEase(Ease.InCubic).SetUpdate(isIndependentUpdate: true);
					_modelViewer.ShowStartView();
				}
			}
		}

		public void ToggleTap(bool isEnable)
		{
			_canTap = isEnable;
		}

		private void KillTweeners()
		{
			if (_leftPanelTweener != null)
			{
				_leftPanelTweener.Kill();
				_leftPanelTweener = null;
			}
			if (_rightPanelTweener != null)
			{
				_rightPanelTweener.Kill();
				_rightPanelTweener = null;
			}
			if (_bottomPanelTweener != null)
			{
				_bottomPanelTweener.Kill();
				_bottomPanelTweener = null;
			}
		}

		private void OnDestroy()
		{
			KillTweeners();
			if (_modelViewer != null)
				Destroy(_modelViewer.gameObject);
		}
	}
}
