/*
 * Fills a boss card with caption and description, then spins a looping hourglass while the boss
 * texture loads. The image stays hidden until ResourceStorage delivers the texture through the
 * GetAsset callback, which builds a sprite, shows the image and hides the hourglass; if no
 * resource exists for the name, the image shows at once and the hourglass hides.
 */
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BossItem : MonoBehaviour
{
    [SerializeField]
    public Text _caption;

    [SerializeField]
    public Image _bossImage;

    [SerializeField]
    public Text _description;

    [SerializeField]
    public GameObject _hourglass;

    public void Init(string caption, string description, string bossSprite)
    {
        _caption.text = caption;
        _description.text = description;
        _hourglass.transform.rotation = Quaternion.identity;
        iTween.RotateBy(_hourglass, iTween.Hash("amount", Vector3.forward*0.5f, "name", "hourglass", "delay", 0.0f, "time", 0.8f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));

        _bossImage.enabled = false;
        // A null sprite name becomes an empty string before lookup.
        IResource<Texture2D> resource = ResourceStorage.Instance.Get<Texture2D>(bossSprite ?? string.Empty);

        if (resource != null)
        {
            resource.GetAsset(
                texture =>
                {
                    _bossImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                    _bossImage.enabled = true;
                    _hourglass.SetActive(false);

                });
        }
        else
        {
            _bossImage.enabled = true;
            _hourglass.SetActive(false);
        }
    }
}
