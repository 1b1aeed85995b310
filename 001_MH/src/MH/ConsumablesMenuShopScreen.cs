/*
 * Main-menu shop that lists every consumable def, owned or not, locked or not. Clicking an entry
 * selects it and shows its localized name and description. BuySelectedConsumable buys the current
 * selection through the base purchase flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evtedor.Gui;
using UnityEngine.UI;
using elravan.clientapi;
using evtedor.slapi.stateTypes;
using Elravan.Locale;

namespace MH {

	public class ConsumablesMenuShopScreen : ConsumableModelBase {

		[UnityEngine.SerializeField] private Text _textName;
		[UnityEngine.SerializeField] private Text _textDescription;

		private ConsumableItem _activeConsumable;

		public override void ActivateConsumable(ConsumableItem item) {
			SelectItem(item);
		}

		public override void OnClose() {
		}

		protected override void UpdateConsumables() {
			base.UpdateConsumables();

			// After every rebuild the first entry by OrderInUI is selected, so at least one
			// consumable def must exist.
			SelectItem(Items[0]);
		}

		protected override IEnumerable<ConsumableItem> GetConsumablesList() {
			foreach(var consumableItem in SharedLogic.Defs.consumables) {

				var item = InstantiateItem();
				item.InitFromDef(consumableItem.Key, SharedLogic);
			}
			Items = Items.OrderBy(ctx=>ctx.OrderInUI).ToList();
			return Items;
		}

		public void BuySelectedConsumable() {
			BuyConsumable(_activeConsumable);
		}

		private void SelectItem(ConsumableItem selectedItem) {
			// Only one entry ends up selected; all the others switch to their deselected image.
			_activeConsumable = selectedItem;
			_textName.text = Locale.TryGet(selectedItem.Name);
            _textDescription.text = Locale.TryGet(selectedItem.Description);
			foreach(var item in Items) {
				if (item == selectedItem) {
					item.Select();
				} else {
					item.Deselect();
				}
			}
		}

	}

}
