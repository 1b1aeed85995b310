/*
 * Turns a drag on a curved scope control into a 0 to 1 zoom value for the HUD weapon model and
 * rotates the handle to match. LateUpdate shows the zoom as text. PointerId holds the dragging
 * pointer and is −1 when there is none.
 */
using MH;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RadialScopeSlider : MonoBehaviour {
  [Dependency] IngameHUD _hud;
  [SerializeField] RectTransform _handle;
  [SerializeField] Text _zoomLabel;

  [System.NonSerialized] public int PointerId = -1;

	void Start () {
	  if (_hud == null) {
	    ContainerHolder.Container.BuildUp(this);
	  }
	}
	
	void Update () {
	  
	}

  public void OnDrag(BaseEventData e) {
    PointerEventData pe = (PointerEventData)e;
    PointerId = pe.pointerId;

    Vector2 result;
    RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), pe.position, null, out result);

    // The angle is mirrored for left and right and clamped to ±45°. −45° maps to 0, 0° to 0.5 and
    // 45° to 1, so a point at (−10, 10) gives 45° and full zoom.
    float angle = Mathf.Clamp(Mathf.Atan(result.y/Mathf.Abs(result.x))*Mathf.Rad2Deg, ANGLE_START, ANGLE_END);

    _handle.rotation = Quaternion.Euler(0,0,angle);
    float normalizedValue = (ANGLE_END + angle) / (ANGLE_END * 2f);

    _hud.WeaponModel.ZoomModifier = normalizedValue;
  }

  const float ANGLE_START = -45;
  const float ANGLE_END = 45;

  public void EndDrag(BaseEventData e) {
    PointerId = -1;
  }

	void LateUpdate () {
    _zoomLabel.text = string.Format("x{0:#.#}", _hud.WeaponModel.ZoomPrettyFormat);
  }
}
