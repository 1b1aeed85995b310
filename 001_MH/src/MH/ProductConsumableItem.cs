/*
 * One product of an offer that sells a collection: its icon, name and amount.
 */
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class ProductConsumableItem : MonoBehaviour
    {
        [SerializeField]
        private Text _name;

        [SerializeField]
        private Text _amount;

        [SerializeField]
        private Image _icon;

        public void Init(ProductData data)
        {
            _name.text = data.Title;
            _amount.text = "x" + data.Amount;
            if (!string.IsNullOrEmpty(data.Icon) && ResourceStorage.Instance != null)
            {
                ResourceStorage.Instance.TryGet<Sprite>(data.Icon, sprite => { _icon.sprite = sprite; });
            }
        }
    }
}
