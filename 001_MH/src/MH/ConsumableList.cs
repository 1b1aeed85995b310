/*
 * Shared base for consumable screens that keeps a grid of ConsumableItem entries in step with the
 * player's consumable state. Start hooks the amount and lock events of every existing entry, and
 * ItemChanged catches new ones. Amount changes update matching items in place, while lock changes
 * and new entries rebuild the whole grid. A rebuild destroys all items, lets the subclass refill
 * Items through InstantiateItem in GetConsumablesList, then wires each item's click to
 * ActivateConsumable. Buying passes the spend-resource check before the buy command is sent.
 */
namespace MH {

	public abstract class ConsumableModelBase : GuiController {

        [UnityDI.Dependency]
        protected Evtedor.SharedLogic.ISharedLogic SharedLogic;

		[UnityEngine.SerializeField] private UnityEngine.UI.GridLayoutGroup _list;
		[UnityEngine.SerializeField] private UnityEngine.GameObject _itemTemplate;

		public abstract void ActivateConsumable(ConsumableItem item);

		public abstract void OnClose();

		protected abstract System.Collections.Generic.IEnumerable<ConsumableItem> GetConsumablesList();

		protected System.Collections.Generic.List<ConsumableItem> Items = new System.Collections.Generic.List<ConsumableItem>();

		/// <summary>
		/// The amount handler hooked on each consumable state, so OnDestroy can unhook it.
		/// </summary>
		private System.Collections.Generic.Dictionary<evtedor.slapi.stateTypes.ConsumableState, System.Action<int>> _amountHandlers =
			new System.Collections.Generic.Dictionary<evtedor.slapi.stateTypes.ConsumableState, System.Action<int>>();

		protected virtual void Start() {
			ContainerHolder.Container.BuildUp(this);

			SharedLogic.Data.self.player.consumables.ItemChanged += SetConsumables;
			foreach(var consumable in SharedLogic.Data.self.player.consumables) {
				// Copies the key on each iteration so each lambda reports its own consumable id.
				var nameTmp = consumable.Key;
				HookAmount(consumable.Value, (int amount) => { ConsumableAmountChanged(nameTmp, amount); });
				consumable.Value.isLockedChanged += OnLockChanged;
            }
			
			UpdateConsumables();
		}
			
		private void OnLockChanged(bool isLocked) {
                UpdateConsumables();
            
        }

		private void ConsumableAmountChanged(string id, int amount) {
			UpdateAmount(id, amount);
		}
			
			
		private void OnDestroy () {
			if (SharedLogic != null)
			{
				SharedLogic.Data.self.player.consumables.ItemChanged -= SetConsumables;
				foreach (var consumable in SharedLogic.Data.self.player.consumables)
				{
					consumable.Value.isLockedChanged -= OnLockChanged;
				}
				foreach (var handler in _amountHandlers)
				{
					handler.Key.amountChanged -= handler.Value;
				}
				_amountHandlers.Clear();
			}
		}

		private void HookAmount(evtedor.slapi.stateTypes.ConsumableState consumable, System.Action<int> handler) {
			System.Action<int> old;
			if (_amountHandlers.TryGetValue(consumable, out old)) {
				consumable.amountChanged -= old;
			}
			_amountHandlers[consumable] = handler;
			consumable.amountChanged += handler;
		}

		protected ConsumableItem InstantiateItem()
		{
			// SetParent with false keeps the template's local layout under the grid. Adding to
			// Items is what lets rebuilds and amount updates find the entry.
			var item = UnityEngine.Object.Instantiate (_itemTemplate).GetComponent<ConsumableItem> ();
			item.transform.SetParent (_list.transform, false);
			item.GetComponent<UnityEngine.RectTransform> ().SetDefaultScale ();
			Items.Add (item);
			return item;
		}

		public void OnClickClose() {
			OnClose();
		}

		public bool IsEnoughMoney(ConsumableItem item) {
			var hardCount = MH.SharedLogicUtils.GetPlayerResource(SharedLogic, "hard");
			var price = SharedLogic.Defs.consumables[item.Id].price["hard"];

			// Equal counts as enough: 10 hard against a price of 10 returns true.
			return hardCount >= price;
		}

		public void BuyConsumable(ConsumableItem item) {
			var spendResource = ContainerHolder.Container.Resolve<MH.SpendResourcesTool>();
			var consumableDef = SharedLogic.Defs.consumables[item.Id];
			// The buy command is sent only if the check reports enough, and it uses the resource
			// id that the check passes back.
			spendResource.CheckResource(consumableDef.price, "hard", (b,s) => ProcessBuyConsumable(item.Id, b, s));
		}

		private void ProcessBuyConsumable(string itemId, bool isEnoughResource, string resourceId) {
			if (isEnoughResource) {
				SharedLogic.Commands.BuyConsumable(itemId, resourceId);
			}
		}

		private void SetConsumables(string consumableName, evtedor.slapi.stateTypes.ConsumableState consumable) {
			HookAmount(consumable, (int amount) => {
				ConsumableAmountChanged(consumableName, amount);
			});
			consumable.isLockedChanged -= OnLockChanged;
			consumable.isLockedChanged += OnLockChanged;
			UpdateConsumables();
		}

		private void UpdateAmount(string consumableName, int amount) {
			foreach(var consumableItem in Items) {
				if (consumableItem.Id == consumableName) {
					consumableItem.Amount = amount;
				}
			}
		}

		protected virtual void UpdateConsumables() {
			foreach(var konsumableItem in Items) {
				// DestroyImmediate removes old entries at once rather than at frame end, so the
				// grid never lays out old and new items together.
				UnityEngine.Object.DestroyImmediate(konsumableItem.gameObject);
			}
			Items.Clear();
			// The returned sequence is ignored. Subclasses must add their entries to Items through
			// InstantiateItem for the loop below to wire them.
			GetConsumablesList();

			foreach(var item in Items) {
				item.SetConsumableCallback(ActivateConsumable);
			}
		}

		public override bool OnAndroidBackButton ()
		{
			OnClickClose ();
			return true;
		}

	}


	public class ConsumableList : UnityEngine.MonoBehaviour {
		[UnityEngine.SerializeField] private UnityEngine.GameObject _listItemPrefab;
		
		public System.Collections.Generic.List<ConsumableItem> Items;

		/// <summary>
		/// Defaults to a no-op so it can be invoked without subscribers.
		/// </summary>
		public System.Action<int> SelectionChanged = (index => { });

		private void OnDestroy() {

		}
	}

}
