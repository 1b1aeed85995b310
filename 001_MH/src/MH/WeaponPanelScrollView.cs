/*
 * Snaps the horizontal weapon strip to a card after a drag or a selection. It tweens the content
 * with DOTween, then mirrors the centred card into the highlighted card. Snap position is -(index
 * * step + cellSize / 2); with step 189 and cellSize 185, index 2 sits at -470.5. GetSnapIndex
 * reverses this with rounding: -470.5 gives (470.5 - 92.5) / 189 = 2.
 */
using System;
using DG.Tweening;
using MH.WeaponPanel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MH
{
  public class WeaponPanelScrollView : MonoBehaviour, IEndDragHandler, IBeginDragHandler
  {
    [SerializeField]
    private ScrollRect _scrollRect;

    [SerializeField]
    private Transform _content;

    [SerializeField]
    private WeaponPanelList _panelList;
    
    [SerializeField]
    private WeaponPanelActiveItem _activeItem;
    
    [SerializeField]
    private float _step = 189;
    
    [SerializeField]
    private float _cellSize = 185;
    
    [SerializeField]
    private float _time = 1f;

    private int _index;

    private int _itemsCount = 5;

    public event Action<int> OnSnapingFinish; 

    private Tweener _tweener;

    private void Start()
    {
      _panelList.SelectionChanged += OnPanelListSelectionChanged;
      _panelList.ItemUpdated += ItemUpdated;
      UpdateTween(_panelList.SelectedIndex);
    }

    public void Init(int startIndex, int itemsCount)
    {
      if (startIndex >= 0)
      {
        _index = startIndex;
      }
      else
      {
       // With no start index, the card near the middle of the view is chosen. A width of 1134
       // gives round(1134 / 189 / 2) - 1 = 2, which is then clamped to the item range.
       _index = Mathf.Clamp(Mathf.RoundToInt(GetComponent<RectTransform>().GetWidth() / _step / 2) - 1, 0, itemsCount - 1);
      }

      _itemsCount = itemsCount;

      var pos = _content.transform.localPosition;
      pos.x = GetSnapPosition();
      _content.transform.localPosition = pos;

      // Selects the starting card and fills the highlighted copy without a tween.
      OnEndSnaping();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
      // A running snap is stopped so it does not fight the drag, and the highlighted card stays
      // hidden until the next snap ends.
      if (_tweener != null)
      {
        _tweener.Kill();
      }
      
      _activeItem.Hide();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
      GetSnapIndex();
      _tweener = _content.transform.DOLocalMoveX(GetSnapPosition(), _time).SetEase(Ease.OutQuad).OnComplete(OnEndSnaping);
    }

    private void OnPanelListSelectionChanged(int index)
    {
      UpdateTween(index);
    }
    
    private void UpdateTween(int index)
    {
      // Skipping the current index prevents a second tween when OnEndSnaping reports its own
      // selection back through SelectionChanged.
      if (index == _index)
      {
        return;
      }

      if (_tweener != null)
      {
        _tweener.Kill();
      }
      
      _activeItem.Hide();

      _index = index; 

      _tweener = _content.transform.DOLocalMoveX(GetSnapPosition(), _time).SetEase(Ease.OutQuad).OnComplete(OnEndSnaping);
    }

    private void ItemUpdated(int index)
    {
      if (index == _index)
      {
        _panelList.GetItem(_index).CopyTo(_activeItem);
      }
    }

    private void OnEndSnaping()
    {
      _panelList.OnItemSelected(_index);
      _panelList.GetItem(_index).CopyTo(_activeItem);
      _activeItem.Show();

      if (OnSnapingFinish != null)
      {
        OnSnapingFinish(_index);
      }
    }
    
    private void GetSnapIndex()
    {
      _index = Mathf.Clamp(Mathf.RoundToInt((-_content.localPosition.x - _cellSize / 2) / _step), 0, _itemsCount - 1);
    }

    private float GetSnapPosition()
    {
      return -(_index * _step + _cellSize / 2);
    }
  }
}
