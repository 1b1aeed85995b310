/*
 * Runs in-app purchases as a queue of payment tasks and confirms each one with the game server. A
 * platform manager fills InAppItems with store prices, creates a Payment per purchase and passes
 * it to AddToQueue, which ties its Complete and Error callbacks to the PurchaseSucceeded and
 * PurchaseFailed events. Each payment buys or reuses a store purchase, posts its receipt in a
 * PaymentRequest, then consumes the product and sends the shared ProcessingQueue batch before it
 * reports success. Create returns the Google Play manager, whose Init must finish its billing and
 * inventory round trip before Purchase is accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elravan.Payments
{
	public abstract class PaymentManager
	{
		protected Elravan.SharedLogic.IServices _services;
		protected Elravan.Server.IAdditionalParamsProvider _additionalParams;

		protected Elravan.Server.ProcessingQueue _processingQueue;
		protected string _sessionId;
		protected Elravan.Auth.AuthData _authData;
		/// <summary>
		/// Set by ValidateUnused; it lets the inventory callback start the queue for purchases
		/// found unconsumed at startup.
		/// </summary>
		protected bool _unusedValidated;

		public event Action InitComplete;
		public event Action<IPayment> PurchaseSucceeded;
		public event Action<IPayment> PurchaseFailed;

		protected List<InAppItem> _inAppItems = new List<InAppItem>();

		public bool Inited { get; protected set; }

		public List<InAppItem> InAppItems
		{
			get
			{
				return _inAppItems;
			}
			protected set
			{
				_inAppItems = value;
			}
		}

		/// <summary>
		/// Payments wait here until Start is called, which happens in ValidateUnused, in Purchase
		/// and in the Android inventory callback.
		/// </summary>
		protected Elravan.Common.TaskQueue<IPayment> _queue = new Elravan.Common.TaskQueue<IPayment>(1, false, Elravan.Common.TaskQueueMode.ParallelTasks);

		protected PaymentManager(Elravan.SharedLogic.IServices services, Elravan.Server.ProcessingQueue processingQueue, string sessionId)
		{
			_services = services;
			_processingQueue = processingQueue;
			_sessionId = sessionId;
		}

		/// <summary>
		/// Always returns the Google Play billing manager, whatever the platform.
		/// </summary>
		public static PaymentManager Create(Elravan.SharedLogic.IServices services, Elravan.Server.ProcessingQueue queue, string sessionId)
		{
			return new AndroidPaymentManager(services, queue, sessionId);
		}

		public void SetAdditionalRequestParamsProvider(Elravan.Server.IAdditionalParamsProvider additionalRequestParams)
		{
			_additionalParams = additionalRequestParams;
		}

		/// <summary>
		/// Allows purchases left unconsumed from earlier sessions to be validated; if the inventory
		/// has not arrived yet, the flag makes the inventory callback start the queue then.
		/// </summary>
		public void ValidateUnused()
		{
			_unusedValidated = true;
			_queue.Start();
		}

		/// <summary>
		/// Rebuilds InAppItems with product ids only; price fields keep their defaults until a
		/// subclass fills them, and a duplicate sku yields two items with the same id.
		/// </summary>
		public virtual void Init(List<string> skus)
		{
			InAppItems = new List<InAppItem>();
			foreach (var sku in skus)
			{
				InAppItems.Add(new InAppItem { ProductId = sku });
			}
		}

		/// <summary>
		/// Drops all subscribers so a later Init starts with no listeners; queued payments are
		/// stopped at once, not drained.
		/// </summary>
		public virtual void Uninit()
		{
			_queue.StopImmediately();
			Inited = false;
			InitComplete = null;
			PurchaseSucceeded = null;
			PurchaseFailed = null;
		}

		public abstract IPayment Purchase(string productId);

		protected void OnInited()
		{
			if (InitComplete != null)
			{
				InitComplete();
			}
		}

		/// <summary>
		/// Runs as the payment's Complete callback, before the payment's own Dispose; the second
		/// Dispose is harmless because it only clears fields and UninitRequest returns early once
		/// the request is gone.
		/// </summary>
		protected void OnSucceded(IPayment payment)
		{
			if (PurchaseSucceeded != null)
			{
				PurchaseSucceeded(payment);
			}
			payment.Dispose();
		}

		protected void OnFailed(IPayment payment)
		{
			if (PurchaseFailed != null)
			{
				PurchaseFailed(payment);
			}
			payment.Dispose();
		}

		/// <summary>
		/// Hooks the payment to the manager before queueing, so its result reaches
		/// PurchaseSucceeded or PurchaseFailed and the payment is disposed either way.
		/// </summary>
		protected void AddToQueue(IPayment payment)
		{
			payment.Complete += OnSucceded;
			payment.Error += OnFailed;

			_queue.Add(payment);
		}

		/// <summary>
		/// One purchase run as a queue task: Start buys or reuses a store purchase, Validate posts
		/// Receipt to the server, and OnSucceeded or OnFailed reports back and then disposes.
		/// </summary>
		protected abstract class Payment : IDisposable, Elravan.Common.ITask<IPayment>, IPayment
		{
			public Action<IPayment> Complete { get; set; }
			public Action<IPayment> Error { get; set; }
			public int Priority { get; private set; }

			public string ProductId { get; protected set; }
			public string Receipt { get; protected set; }
			public string Signature { get; protected set; }

			protected string _sessionId;
			protected Elravan.Server.ProcessingQueue _processingQueue;
			protected Elravan.Server.IAdditionalParamsProvider _additionalParams;
			protected Elravan.Server.PaymentRequest _paymentRequest;

			protected Payment(string productId, string sessionId, Elravan.Server.ProcessingQueue processingQueue, Elravan.Server.IAdditionalParamsProvider additionalParams)
			{
				ProductId = productId;
				_sessionId = sessionId;
				_additionalParams = additionalParams;
				_processingQueue = processingQueue;
			}

			public abstract void Start();

			/// <summary>
			/// Stop disposes without raising Complete or Error, so no manager event fires; Cancel
			/// reports a failure instead.
			/// </summary>
			public virtual void Stop()
			{
				Dispose();
			}

			public void Cancel()
			{
				OnFailed();
			}

			public virtual void Dispose()
			{
				Complete = null;
				Error = null;

				UninitRequest();
			}

			protected abstract void Purchase();
			protected abstract void Consume();

			/// <summary>
			/// Needs Receipt and an additional params provider, which the manager hands over when
			/// it creates the payment, so SetAdditionalRequestParamsProvider must be called before
			/// any payment is created.
			/// </summary>
			protected virtual void Validate()
			{
				_paymentRequest = new Elravan.Server.PaymentRequest(_sessionId, Receipt, _additionalParams.GetParams(ProductId));
				_paymentRequest.Complete += OnRequestComplete;
				_paymentRequest.Error += OnRequestFailed;
				_paymentRequest.Start();
			}

			protected virtual void OnRequestComplete(Elravan.Server.HttpRequest request)
			{
				if (_paymentRequest == null)
				{
					throw new Exception("Payment request is null");
				}

				// Result is read first because UninitRequest clears _paymentRequest.
				var result = _paymentRequest.Result;
				UninitRequest();

				// A null result means the server accepted the receipt: the product is consumed in
				// the store, the pending batch is sent, and success is reported only when that
				// send completes.
				if (result == null)
				{
					Consume();

					var task = _processingQueue.SendBatch(true);
					task.Complete += (t) =>
					{
						OnSucceeded();
					};
					task.Error += (t) =>
					{
						OnFailed();
					};
				}
				else
				{
					// A server error whose message is exactly "db error" is still consumed and
					// reported as success; any other error fails the payment without consuming, so
					// the store purchase stays unconsumed.
					if (result.Error == Elravan.Server.ServerError.Error && result.Message == "db error")
					{
						Consume();
						OnSucceeded();
					}
					else
					{
						OnFailed();
					}
				}
			}

			/// <summary>
			/// A request failure also opens the reload-app dialog with a PaymentError code combined
			/// with the request's own error code, then fails the payment.
			/// </summary>
			protected virtual void OnRequestFailed(Elravan.Server.HttpRequest r)
			{
				UninitRequest();
				var errCode = new global::Evtedor.Utils.ComplexErrorCode(global::Evtedor.Utils.GameErrorCode.PaymentError, r.ErrorCode);
				global::Evtedor.GameStateManager.ReloadAppDialog(errCode);
				OnFailed();
			}

			protected void OnSucceeded()
			{
				if (Complete != null)
				{
					Complete(this);
				}
				Dispose();
			}

			protected void OnFailed()
			{
				if (Error != null)
				{
					Error(this);
				}
				Dispose();
			}

			/// <summary>
			/// Detaches, stops and clears the current request so its later callbacks cannot reach
			/// this payment; does nothing when no request is open.
			/// </summary>
			protected void UninitRequest()
			{
				if (_paymentRequest == null)
				{
					return;
				}
				_paymentRequest.Complete -= OnRequestComplete;
				_paymentRequest.Error -= OnRequestFailed;
				_paymentRequest.Stop();
				_paymentRequest = null;
			}
		}

		/// <summary>
		/// Drives Google Play billing: Init subscribes to the plugin's static events and starts
		/// billing, billing support triggers an inventory query, and the inventory result fills
		/// prices, sets Inited and queues any unconsumed purchases.
		/// </summary>
		private class AndroidPaymentManager : PaymentManager
		{
			public AndroidPaymentManager(Elravan.SharedLogic.IServices services, Elravan.Server.ProcessingQueue processingQueue, string sessionId) : base(services, processingQueue, sessionId)
			{
			}

			/// <summary>
			/// The plugin events are static, so each Init without a matching Uninit adds another
			/// set of handlers.
			/// </summary>
			public override void Init(List<string> skus)
			{
				UnityEngine.Debug.Log("Init IAB, count = " + skus.Count + "\n" + JsonFx.Json.JsonWriter.Serialize(skus));

				_skuIds = skus;
				base.Init(_skuIds);

				GoogleIABManager.billingSupportedEvent += OnBillingSupported;
				GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;
				GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
				GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailed;

				GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
				GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;

				GoogleIAB.init(_licenceKey);
			}

			public override void Uninit()
			{
				base.Uninit();

				GoogleIABManager.billingSupportedEvent -= OnBillingSupported;
				GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupported;
				GoogleIABManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
				GoogleIABManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;

				GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
				GoogleIABManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
			}

			private void OnBillingSupported()
			{
				GoogleIAB.queryInventory(_skuIds.ToArray());
			}

			private void OnBillingNotSupported(string errorMessage)
			{
				Inited = false;
				UnityEngine.Debug.Log("OnBillingNotSupported: " + errorMessage);
			}

			private void OnQueryInventorySucceeded(List<GooglePurchase> googlePurchases, List<GoogleSkuInfo> googleSkuInfos)
			{
				UnityEngine.Debug.Log("OnQueryInventorySucceeded, count = " + googleSkuInfos.Count + "\n" + JsonFx.Json.JsonWriter.Serialize(googleSkuInfos));

				_skuInfos = googleSkuInfos;
				foreach (var skuInfo in _skuInfos)
				{
					// Store entries whose id is not among the requested skus are skipped.
					var item = InAppItems.FirstOrDefault(inAppItem => inAppItem.ProductId == skuInfo.productId);
					if (item == null)
					{
						continue;
					}
					item.Currency = skuInfo.priceCurrencyCode;
					// priceAmountMicros counts millionths of the currency unit, so dividing by
					// 10000 gives hundredths: 1990000 micros becomes 199.
					item.Price = (long)(skuInfo.priceAmountMicros / 10000f);
					item.PriceLabel = skuInfo.price;
				}

				Inited = true;
				OnInited();

				// Purchases the store still holds become payments that skip the purchase step and
				// go straight to validation.
				foreach (var googlePurchase in googlePurchases)
				{
					UnityEngine.Debug.Log("Unconsumed purchase: " + googlePurchase.productId);
					CreatePayment(googlePurchase.productId, googlePurchase);
				}

				// Until ValidateUnused is called, these payments wait in the queue unless a later
				// Purchase starts it.
				if (_unusedValidated)
				{
					_queue.Start();
				}
			}

			private void OnQueryInventoryFailed(string errorMessage)
			{
				Inited = false;
				UnityEngine.Debug.Log("OnQueryInventoryFailed: " + errorMessage);
			}

			private void OnConsumePurchaseSucceeded(GooglePurchase purchase)
			{
				UnityEngine.Debug.Log("consume successfull " + purchase.productId);
			}

			private void OnConsumePurchaseFailed(string errorMessage)
			{
				UnityEngine.Debug.Log("consume fail " + errorMessage);
			}

			public override IPayment Purchase(string productId)
			{
				// Inited turns true only after a successful inventory query, which also sets the
				// _skuInfos that CreatePayment reads; otherwise PurchaseFailed is raised with a
				// null payment, so handlers must accept null.
				if (!Inited)
				{
					UnityEngine.Debug.LogWarning("Google IAB not inited or not supported");
					if (PurchaseFailed != null)
					{
						PurchaseFailed(null);
					}
					return null;
				}

				var payment = (AndroidPayment) CreatePayment(productId, null);
				_queue.Start();

				return payment;
			}

			private IPayment CreatePayment(string productId, GooglePurchase googlePurchase)
			{
				// The sku info is matched by product id and is null for a product the inventory
				// did not return.
				var payment = new AndroidPayment(productId, _sessionId, _processingQueue, _additionalParams, googlePurchase, _skuInfos.FirstOrDefault(sku => sku.productId == productId));
				AddToQueue(payment);

				return payment;
			}

			private const string _licenceKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			private List<string> _skuIds;
			private List<GoogleSkuInfo> _skuInfos;

			/// <summary>
			/// Every live AndroidPayment subscribes to the plugin's static purchase events, so each
			/// one sees every store result and Dispose must unsubscribe them.
			/// </summary>
			private class AndroidPayment : Payment
			{
				private readonly GoogleSkuInfo _googleSkuInfo;
				private GooglePurchase _googlePurchase;

				public AndroidPayment(string productId, string sessionId, Elravan.Server.ProcessingQueue processingQueue, Elravan.Server.IAdditionalParamsProvider additionalParams, GooglePurchase googlePurchase, GoogleSkuInfo googleSkuInfo) :
					base(productId, sessionId, processingQueue, additionalParams)
				{
					_googleSkuInfo = googleSkuInfo;
					// _googleSkuInfo is assigned first because SetGooglePurchase builds the
					// receipt from its price and currency.
					SetGooglePurchase(googlePurchase);

					GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += OnPurchaseCompleteAwaitingVerification;
					GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
					GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
				}

				public override void Dispose()
				{
					GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= OnPurchaseCompleteAwaitingVerification;
					GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
					GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;

					base.Dispose();
				}

				public override void Start()
				{
					// A purchase handed over from inventory is validated at once; otherwise the
					// store purchase flow starts and validation waits for OnPurchaseSucceeded.
					if (_googlePurchase != null)
					{
						Validate();
					}
					else
					{
						Purchase();
					}
				}

				protected override void Purchase()
				{
					GoogleIAB.purchaseProduct(ProductId);
				}

				protected override void Consume()
				{
					UnityEngine.Debug.Log("consume " + ProductId);

					GoogleIAB.consumeProduct(this.ProductId);
				}

				private void SetGooglePurchase(GooglePurchase googlePurchase)
				{
					_googlePurchase = googlePurchase;
					if (_googlePurchase == null)
					{
						return;
					}
					Receipt = GenerateReceipt(_googlePurchase);
					Signature = googlePurchase.signature;
				}

				/// <summary>
				/// The receipt carries the price in whole currency units: 1990000 micros becomes
				/// 1.99.
				/// </summary>
				private string GenerateReceipt(GooglePurchase purchase)
				{
					return JsonFx.Json.JsonWriter.Serialize(new Dictionary<string, object>
					{
						{ "data", purchase.originalJson },
						{ "signature", purchase.signature },
						{ "price", _googleSkuInfo.priceAmountMicros / 1000000f },
						{ "currency", _googleSkuInfo.priceCurrencyCode }
					});
				}

				#region Listeners

				private void OnPurchaseCompleteAwaitingVerification(string s, string s1)
				{
				}

				private void OnPurchaseSucceeded(GooglePurchase purchase)
				{
					// Results for other products belong to other payments listening on the same
					// static event.
					if (purchase.productId != ProductId)
					{
						return;
					}
					SetGooglePurchase(purchase);
					Validate();
				}

				private void OnPurchaseFailed(string errorMessage, int response)
				{
					OnFailed();
				}

				#endregion
			}
		}

		/// <summary>
		/// Simulates a store with no billing plugin: prices are random, and each payment validates
		/// a receipt it builds itself, with no store purchase or consume step.
		/// </summary>
		private class UnityPaymentManager : PaymentManager
		{
			public UnityPaymentManager(Elravan.SharedLogic.IServices services, Elravan.Server.ProcessingQueue processingQueue, string sessionId) : base(services, processingQueue, sessionId)
			{
			}

			public override void Init(List<string> skus)
			{
				base.Init(skus);

				foreach (var inAppItem in InAppItems)
				{
					// Random.Range with int arguments excludes the upper bound, so prices run from
					// 33 to 1199 and are stored in hundredths like the Android prices: 250 becomes
					// 25000.
					var price = UnityEngine.Random.Range(33, 1200);
					inAppItem.PriceLabel = string.Format("{0} {1}", price, Elravan.Locale.Locale.TryGet("currency_identifier_ru"));
					inAppItem.Price = price * 100;
					inAppItem.Currency = "RUB";
				}

				Inited = true;
				OnInited();
			}

			public override IPayment Purchase(string productId)
			{
				// Only one payment may run at a time here; a second request raises PurchaseFailed
				// with null instead of queueing.
				if (_queue.GetRunningTasks().Count != 0)
				{
					UnityEngine.Debug.Log("Payment in progress");
					if (PurchaseFailed != null)
					{
						PurchaseFailed(null);
					}
					return null;
				}

				var payment = CreatePayment(productId);
				_queue.Start();

				return payment;
			}

			private IPayment CreatePayment(string productId)
			{
				var payment = new UnityPayment(productId, _sessionId, _processingQueue, _additionalParams);
				AddToQueue(payment);

				return payment;
			}

			private class UnityPayment : Payment
			{
				public UnityPayment(string productId, string sessionId, Elravan.Server.ProcessingQueue processingQueue, Elravan.Server.IAdditionalParamsProvider additionalParams) :
					base(productId, sessionId, processingQueue, additionalParams)
				{
					// The order id joins the seconds since the Unix epoch, which may carry a
					// fraction, with a random number from 1000 to 9998.
					string orderId = string.Format("{0}{1}", (DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds), UnityEngine.Random.Range(1000, 9999));
					// Doubled braces are literal braces in string.Format, giving
					// {"data":{"productId":...,"orderId":...}}.
					Receipt = string.Format("{{\"data\":{{\"productId\":\"{0}\",\"orderId\":\"{1}\"}}}}", ProductId, orderId);
				}

				public override void Start()
				{
					Validate();
				}

				protected override void Purchase()
				{
				}

				protected override void Consume()
				{
				}
			}
		}
	}

	public class InAppItem
	{
		public InAppItem()
		{
		}

		public string ProductId { get; set; }
		public string PriceLabel { get; set; }
		/// <summary>
		/// Hundredths of the currency unit, as both managers fill it; PriceLabel holds the display
		/// text.
		/// </summary>
		public long Price { get; set; }
		public string Currency { get; set; }		
	}
}
