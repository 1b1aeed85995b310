/*
 * Displays one consumable boost as a list entry. InitFromDef loads its price, order and locale
 * keys from the consumable defs, reads how many the player owns and picks the icon. It then
 * subscribes to the mission's used-consumables event, so the icon turns red while the boost is in
 * use. Clicks go to a callback set by the owning screen, and Select/Deselect swap two images to
 * mark the chosen entry. InitFromDef must run before anything else, since it stores the logic that
 * OnDestroy later unsubscribes from.
 */
using UnityEngine.UI;
using Evtedor.SharedLogic;
using System.Linq;
using elravan.clientapi;
using evtedor.slapi.stateTypes;
using Evtedor.Models;
using System;

namespace MH {

	public class ConsumableItem : UnityEngine.MonoBehaviour {
		public string Id { get; private set; }
		public string SpriteName { get; private set; }
		public string Description { get; private set; }
		public string Name { get; private set; }
		public int Price { get; private set; } // покупка за хард
		public int OrderInUI { get; set; }

		[UnityEngine.SerializeField] private Image _icon;
		[UnityEngine.SerializeField] private Text _textAmount;
		[UnityEngine.SerializeField] private Text _textPrice;
		[UnityEngine.SerializeField] private Image _imageSelected;
		[UnityEngine.SerializeField] private Image _imageDeselected;
		[UnityEngine.SerializeField] private Image _plus;
		[UnityEngine.SerializeField] private bool _showZeroAmount;
		[UnityEngine.SerializeField] public UnityEngine.Sprite[] _sprites;

		private ISharedLogic _logic;
		private int _amount;
		private bool _active;

		/// <summary>
		/// Name and Description hold locale keys, not text: id time_slow gives
		/// consumable_time_slow_name and consumable_time_slow_desc. A player with no entry for the
		/// id gets an amount of 0.
		/// </summary>
		public void InitFromDef(string defId, ISharedLogic logic) {
			_logic = logic;
			evtedor.slapi.defTypes.ConsumableDef consumableDef = logic.Defs.consumables[defId];

			Id = defId;
			SpriteName = Id;
			Name = "consumable_" + Id + "_name";
			Description = "consumable_" + Id + "_desc";
			Price = consumableDef.price["hard"];
			OrderInUI = consumableDef.orderInUI;

			var consumables = _logic.Data.GetPlayer().consumables;
			Amount = consumables.ContainsKey(defId) ? consumables[defId].amount : 0;

			if (_textPrice != null) {
				_textPrice.text = Price.ToString();
			}

			if (_icon != null) {
				// Matches sprites by name against the id. With no match the icon keeps its prefab
				// sprite, and with several matches the last one wins.
				foreach (var sprite in _sprites) {
					if (sprite.name == SpriteName) {
						_icon.sprite = sprite;
						_icon.SetNativeSize ();
					}
				}
			}

			_logic.Data.self.currentMissionState.usedConsumablesChanged += OnUsedConsumablesChanged;
		}

		private void OnDestroy() {
			if (_logic != null) {
				_logic.Data.self.currentMissionState.usedConsumablesChanged -= OnUsedConsumablesChanged;
			}
		}

		private void OnUsedConsumablesChanged(string[] usedConsumables) {
			Active = (usedConsumables != null && usedConsumables.Contains(Id));
		}

		public int Amount {
			get { return _amount; }
			set {
				_amount = value;

				if (_textAmount != null) {
					// With amount 0 and _showZeroAmount off, the number is hidden and only the
					// plus sign shows. Any nonzero amount shows the number and hides the plus.
					_textAmount.enabled = (_amount != 0 || _showZeroAmount);
					_textAmount.text = _amount.ToString();
				}

				if (_plus != null) {
					_plus.enabled = _amount == 0;
				}
			}
		}

		public bool Active {
			get { return _active; }
			set {
				_active = value;
				if (_icon != null) {
					_icon.color = _active ? UnityEngine.Color.red : UnityEngine.Color.white;
				}
			}
		}

		public void OnClick() {
			OnConsumableAction(this);
		}

		/// <summary>
		/// Starts as a no-op, so OnClick does nothing until SetConsumableCallback is called.
		/// </summary>
		private Action<ConsumableItem> OnConsumableAction = (i => { });

		public void SetConsumableCallback(Action<ConsumableItem> callback) {
			OnConsumableAction = callback;
		}

		public void Select() {
			_imageSelected.gameObject.SetActive (true);
			_imageDeselected.gameObject.SetActive (false);
		}

		public void Deselect() {
			_imageSelected.gameObject.SetActive (false);
			_imageDeselected.gameObject.SetActive (true);
		}
	}

}
