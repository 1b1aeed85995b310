/*
 * Offers buying and using the restart consumable in one step, on top of the restart screen.
 * PurchaseAndUse asks for confirmation with a cost check. Yes buys with hard currency and restarts
 * the mission through Execute, while no or closing reopens the restart screen and closes this one.
 */
using UnityEngine;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.Models;
using Elravan.Locale;
namespace MH
{
	public class ConsumableRestartHuntContext : UiData.MonoBehaviourContext, UiData.IModelReference
    {
		public System.Object Model { get; set; }
        public readonly UiData.VariableContext<ConsumableItem> ConsumableEzVariableContext = new UiData.VariableContext<ConsumableItem>(null);
        /// <summary>
        /// Reads and writes through ConsumableEzVariableContext, so the item lives in that context
        /// rather than in a field of its own.
        /// </summary>
        public ConsumableItem Consumable { get { return ConsumableEzVariableContext.Value; } set { ConsumableEzVariableContext.Value = value; } }
    }

    public class ConsumableRestartHuntOfferScreen : ConsumableRestartHuntScreen
    {
        [BindableMethod]
        public void PurchaseAndUse() 
        {
            var cost = PlayerResources.Create(ActiveDef.price);
            var dialog = GuiManager.Show<SimpleDialog>();
            dialog.InitYesNoDialog("buy_item_dialog_title", 
                Locale.TryGet("buy_item_dialog_question", Locale.TryGet(ConsumableId)), 
                Locale.TryGet("yes"), 
                Locale.TryGet("no"));
            dialog.InitCostCheck(cost);
            dialog.OnYesCallback += () => 
                {
                    SharedLogic.Commands.BuyConsumable(ConsumableId, "hard");
                    this.Execute();
                };
            dialog.OnNoCallback += OnDisagree;
            dialog.OnCloseCallback += OnDisagree;
        }

        private void OnDisagree()
        {
            GuiManager.TryGet<ConsumableRestartHuntScreen>().gameObject.SetActive(true);                   
            GuiManager.Close(this);
        }

        /// <summary>
        /// Overrides the base close, so leaving the offer returns to the restart screen instead of
        /// declaring defeat.
        /// </summary>
        protected override void CloseSelfWindow() 
        {
            GuiManager.Show<ConsumableRestartHuntScreen>();
            GuiManager.Close(this);
        }
    }
}
