/*
 * Sets anchoredPosition to Offset plus Direct scaled by the bound number.
 */
using UiData;
using UnityEngine;

/// <summary>
/// binding for position on x,y
/// </summary>
public class UIPositionBinding : UiNumericBinding
{
  public Vector2 Offset;
  public Vector2 Direct;

  private RectTransform _rect;

  public override void Awake()
  {
    base.Awake();
    _rect = gameObject.GetComponent<RectTransform>();
  }

  protected override void ApplyNewValue(double val)
  {
    // Offset (10,0), Direct (0,5) and value 3 give (10,15).
    _rect.anchoredPosition = Offset + Direct*(float) val;
  }
}
