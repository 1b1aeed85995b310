/*
 * Scrolls a page strip horizontally to the page given by the bound number. A new value only sets a
 * dirty flag, and Update applies it, so several changes in one frame collapse to the last.
 */
using DG.Tweening;
using UiData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// binding for dynamic page tween
/// </summary>
public class UIPageBinding : UiNumericBinding
{
  //dont forget reference grid layout group for page tweening
  [SerializeField] private GridLayoutGroup _gridLayoutGroup;
  private Tweener _tweener;
  private bool _inited;
  private bool _dirty;

  private int _pageIndex;
  [SerializeField] private float _duration = 0.2f;

  protected override void ApplyNewValue(double val)
  {
    _pageIndex = (int)val;
    _dirty = true;
  }

  public void Update()
  {
    if (_dirty)
    {
      _dirty = false;
      if (!_inited)
      {
        // The first value jumps straight to its page, with no tween.
        transform.localPosition = GetPositionByPage(_pageIndex);
        _inited = true;
      }
      else
      {
        // The running tween is killed first, so two tweens never fight over localPosition.
        CleanUpTweener();
        _tweener =
          DOTween.To(() => transform.localPosition, (pos) => transform.localPosition = pos, GetPositionByPage(_pageIndex), _duration)
            .SetEase(Ease.Linear);
      }
    }
  }

  private Vector3 GetPositionByPage(int pageIndex)
  {
    // Page 2 with a cell width of 300 gives x = -600; y and z stay unchanged.
    return new Vector3(-pageIndex * _gridLayoutGroup.cellSize.x, transform.localPosition.y, transform.localPosition.z);
  }

  private void CleanUpTweener()
  {
    if (_tweener != null)
    {
      _tweener.Kill();
      _tweener = null;
    }
  }
  

  void OnDestroy()
  {
    CleanUpTweener();
  }
}
