/*
 * Maps a vertical drag on a slider to the HUD weapon zoom modifier and shows the zoom as text.
 * PointerId records the dragging pointer and is −1 when there is none.
 */
using MH;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScopeSliderController : MonoBehaviour {
  [Dependency] IngameHUD _hud;
  [SerializeField] Slider _slider;
  [SerializeField] Text _zoomLabel;

  [System.NonSerialized] public int PointerId = -1;

	void Start () {
	  if (_hud == null) {
	    ContainerHolder.Container.BuildUp(this);
	  }

	  _slider.value = _hud.WeaponModel.ZoomModifier;
	}

  public void OnDrag(BaseEventData e) {
    PointerEventData pe = (PointerEventData)e;
    PointerId = pe.pointerId;

    Vector2 result;
    RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), pe.position, null, out result);
    // With a centred pivot, the top edge gives 0 and the bottom edge 1. The Slider clamps values
    // outside its range before they reach the zoom modifier.
    _slider.value = 0.5f - result.y/GetComponent<RectTransform>().GetHeight();
    _hud.WeaponModel.ZoomModifier = _slider.value;
  }

  public void EndDrag(BaseEventData e) {
    PointerId = -1;
  }

	void LateUpdate () {
    _zoomLabel.text = string.Format("{0:#.#}X", _hud.WeaponModel.ZoomPrettyFormat);
  }
}
