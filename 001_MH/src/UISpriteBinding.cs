/*
 * Shows on the sibling Image the sprite from _sprites whose name equals the bound string. It
 * subscribes to the property in Bind and unsubscribes in Unbind.
 */
using UiData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// binding for sprite by string name identification path
/// </summary>
[RequireComponent(typeof (Image))]
[AddComponentMenu("NData/Sprite Binding")]
[System.Serializable]
public class UISpriteBinding : UIBinding
{
  [SerializeField] private Sprite[] _sprites;

  private Image _image;

  private Property<string> _spriteNameProperty;

  protected override void Bind()
  {
    base.Bind();

    _image = GetComponent<Image>();

    var dataContext = GetContext(Path);
    if (dataContext != null)
    {
      _spriteNameProperty = dataContext.FindProperty<string>(Path, this);
      if (_spriteNameProperty != null)
      {
        _spriteNameProperty.OnChange += OnChange;
        // Called once at once, so the image shows the current value before any change.
        OnChange();
      }
    }
  }

  protected override void Unbind()
  {
    base.Unbind();

    if (_spriteNameProperty != null)
    {
      _spriteNameProperty.OnChange -= OnChange;
      // Clearing the field makes any later OnChange return early.
      _spriteNameProperty = null;
    }
  }

  protected override void OnChange()
  {
    base.OnChange();

    if (_spriteNameProperty == null)
    {
      return;
    }

    // The first sprite whose name matches wins; with no match, the image keeps its current sprite.
    for (int i = 0; i < _sprites.Length; ++i)
    {
      if (_sprites[i].name == _spriteNameProperty.GetValue())
      {
        _image.sprite = _sprites[i];
        break;
      }
    }
  }
}
