/*
 * Creates the payment manager for in-app purchases and reports each successful purchase to
 * analytics and attribution. Start builds the manager from the shared logic, the auth task's
 * processing queue and the world session id. It attaches a provider for extra request parameters,
 * hooks the purchase event and initialises the manager with every product id from the game defs.
 * OnPurchaseSucceded then combines the store item, the product defs and the current player data
 * into one purchase event, a first-payment call and a generic payment statistic.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Elravan.Common;
using Elravan.Payments;

using Evtedor.Gui;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.Statistic;

using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class InitPaymentsTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly InitSharedLogicTask _logicTask;
        private readonly InitWorldTask _getWorldTask;
        private readonly GuiManager _guiManager;
        private AuthTask _authTask;
        private PaymentParamsProvider _additionalRequestParams;

        public InitPaymentsTask(InitSharedLogicTask logicTask, AuthTask authTask, InitWorldTask getWorldTask, TimeProvider timeProvider, GuiManager guiManager)
        {
            _authTask = authTask;
            _logicTask = logicTask;
            _getWorldTask = getWorldTask;
            _guiManager = guiManager;
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion

        public int Priority { get; private set; }

        public int Weight { get { return 7; } }

        public float Progress { get { return -1; } }

        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "IPA"; } }

        public PaymentManager PaymentManager { get; private set; }

        #region ITask Members
        public void Start()
        {
            // Needs the shared logic, auth and world tasks to have completed, since their results
            // are read here.
            PaymentManager = PaymentManager.Create(_logicTask.Logic, _authTask.ProcessingQueue, _getWorldTask.SessionId);
            _additionalRequestParams = new PaymentParamsProvider(PaymentManager, _logicTask.Logic);
            PaymentManager.SetAdditionalRequestParamsProvider(_additionalRequestParams);
            PaymentManager.PurchaseSucceeded += OnPurchaseSucceded;
            PaymentManager.Init(_logicTask.Logic.Defs.products.Keys.ToList());

            if (Complete != null)
            {
                Complete(this);
            }
        }
        #endregion

        private void OnPurchaseSucceded(IPayment payment)
        {
            string productId = payment.ProductId;
            string receipt = payment.Receipt;
            string signature = payment.Signature;

            InAppItem item = PaymentManager.InAppItems.FirstOrDefault(i => i.ProductId == productId);
            // A product missing from the store list is reported with currency NONE and price 0.
            // Otherwise the cast drops any fraction, so 4.99 becomes 4.
            string currency = item == null ? "NONE" : item.Currency;
            int price = item == null ? 0 : (int)item.Price;

            var request = MellanoStats.CreateEvent<PurchaseDoneEvent>(false);
            var productValue = _logicTask.Logic.Defs.productValues[_logicTask.Logic.Defs.products[productId]];
            int amt = 0;
            // Products with a fixed amount use it; otherwise the amount depends on the player's
            // current region.
            if (productValue.amount != null)
            {
                amt = productValue.amount.Value;
            }
            else
            {
                amt = productValue.regionsAmount[_logicTask.Logic.Data.self.currentRegionId];
            }
            request.BoughtAmt = amt;
            request.TierName = productId;
            request.TransCurrency = currency;
            string[] separators = {"\\\""};
            // The receipt is split on backslash-quote pairs, so text like {\"orderId\":\"X1\"}
            // gives the pieces {, orderId, :, X1 and }. The id is the piece two after orderId. If
            // orderId is absent or too close to the end, TransId is null.
            List<string> split = receipt.Split(separators, StringSplitOptions.None).ToList();
            int index = split.IndexOf("orderId");
            request.TransId = index >= 0 && index + 2 < split.Count ? split.ElementAt(index + 2) : null;
            request.TransSum = price;
            request.TransSumUsEqv = productValue.usdPrice;
            request.CurrencyName = productValue.id;
            request.WindowName = _guiManager.LastOpenedGui;
            request.OfferName = new PaymentParamsProvider(PaymentManager, _logicTask.Logic).GetOfferId(productId);
            MellanoStats.SendEvent(request);

            if (_logicTask.Logic.Data.self.counterIapPurchased != null)
            {
                // The first-payment attribution call fires only when the purchase counter is
                // exactly 1.
                if (_logicTask.Logic.Data.self.counterIapPurchased.Value == 1)
                {
                    TrackingSystem.Instance.FirstPayment(currency, price);
                }
            }

            StatisticSystem.PaymentEvent(currency, price, "Bucks", productId, "Premium", receipt, signature);
        }

        public void Stop()
        {
        }
    }
}
