/*
 * Shows one special offer from the shared-logic definitions and player state, and lets the player
 * buy it for a price, after confirmation, or get it by watching a video ad. Init must be called
 * once after the window is shown. It injects dependencies, picks a weapon or collection layout,
 * fills in prices and discount, subscribes to trigger, counter and ad events, and sends a "shown"
 * analytics event. Update then drives the countdown each frame. Buying, closing and destruction
 * all key off the shared _offerId and _endTime, and OnDestroy undoes the subscriptions made in
 * Init.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Linq;
using JsonFx.Json;
using MH;
using MH.PacksShop;
using MH.Buildings;
using MH.Gui;
using MH.SponsorPay;
using MH.Trigger;
using MH.Ui.ModalWindow;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Resources;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.Models;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using evtedor.slapi.commonTypes;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Mathf = UnityEngine.Mathf;

namespace MH {
public class OfferController : GuiController
{
    [Dependency] private ISharedLogic _sharedLogic = null;
    [Dependency] private TimeProvider _timeProvider = null;
    [Dependency] private GuiManager _guiManager = null;
    [Dependency] private SpendResourcesTool _spendResource = null;
    [Dependency] private TriggerManager _triggerManager = null;
    [Dependency] private MH.PeriodCounters.PeriodCountersManager _periodCounterManager = null;
    [Dependency] private SponsorPayManager _sponsorPayManager = null;
    [Dependency] private PlayerModel _playerModel = null;
    [Dependency] private SpendResourcesTool _spendResourcesTool = null;
    
    [SerializeField] private Text _caption = null;
    [SerializeField] private GameObject _timePanel;
    [SerializeField] private Text _time = null;
    [SerializeField] private GameObject _collectionPanel;
    [SerializeField] private GameObject _collection = null;
    [SerializeField] private Text _collectionCaption = null;
    [SerializeField] private GameObject _oneItemPanel;
    [SerializeField] private Text _itemSaleText = null;
    [SerializeField] private GameObject _itemSale = null;
    [SerializeField] private ProductWeaponItem _weaponItem = null;
    [SerializeField] private Text _price = null;
    [SerializeField] private Text _lastPrice = null;
    [SerializeField] private VerticalGroup _screenContainer = null;
    [SerializeField] private GameObject _item = null;
    [SerializeField] private Button _buyBtn;
    [SerializeField] private Button _buyByVideoAdBtn = null;
    
    /// <summary>
    /// Set in Init from the offer definition; every price, discount and analytics value below reads
    /// from it.
    /// </summary>
    private DefData_OfferDef _offerDef;
    /// <summary>
    /// The offer deadline in the same units as TimeProvider.GetTime, treated as milliseconds by the
    /// analytics code; null means the offer has no deadline.
    /// </summary>
    private long? _endTime;
    private string _offerId;
    private bool _inited;

    /// <summary>
    /// The guard lets repeated calls return early, so handlers are not subscribed twice and the
    /// shown event is not resent.
    /// </summary>
    public void Init(string offerId)
    {
        if (_inited)
        {
            return;
        }
        
        // Fills the [Dependency] fields; everything below relies on them.
        ContainerHolder.Container.BuildUp(this);

        _offerDef = _sharedLogic.Defs.offers[offerId];
        
        var endTime = _sharedLogic.Data.self.player.offers.currentOffers[offerId].endTime;
        _endTime = endTime != null ? (long)endTime.Value : (long?) null;
        _offerId = offerId;
        
        // An offer without a deadline gets a different caption and no countdown panel.
        _caption.text = _endTime != null ? Locale.TryGet("unical_offer") : Locale.TryGet("right_now_offer");
        _timePanel.SetActive(_endTime != null);
        
        bool hasDiscount = _offerDef.profit.Count > 0;

        int price = ResourceUtils.GetSinglePrice(_offerDef.price);
        // lastPrice is the price with the profit added back, so it is the undiscounted price.
        int lastPrice = ResourceUtils.GetSinglePrice(ResourceUtils.AddProfit(_offerDef.price, _offerDef.profit));

        // For example, price 80 and lastPrice 100 give 1 - 0.8 = 0.2, then 20, so the label reads
        // "20%".
        string discount = Math.Floor((1f - (float) price / (float) lastPrice) * 100) + "%";

        // Several products, or a single product that is not a weapon, use the collection layout;
        // only a lone weapon gets the weapon card.
        if (_offerDef.products.Length > 1 || _sharedLogic.Defs.offerProducts[_offerDef.products.First()].type != "Weapon")
        {
            _oneItemPanel.SetActive(false);
            _collectionPanel.SetActive(true);
            
            FillCollection();

            _collectionCaption.text = Locale.TryGet(_offerDef.name);
        }
        else
        {
            _oneItemPanel.SetActive(true);
            _collectionPanel.SetActive(false);
            
            _weaponItem.Init(ProductData.FromProductValue(_sharedLogic, _offerDef.products.First()));
        }

        // With no profit entries the badge and the struck-out old price are hidden, though the
        // discount text is still written.
        _itemSale.SetActive(hasDiscount);
        _itemSaleText.text = discount;
        _price.text = price.ToString(CultureInfo.InvariantCulture);
        _lastPrice.text = lastPrice.ToString(CultureInfo.InvariantCulture);
        _lastPrice.gameObject.SetActive(hasDiscount);

        // Fills the countdown at once instead of waiting for the first Update.
        if (_endTime != null)
        {
            UpdateTime();
        }
        
        UpdateVideoAdState();

        _triggerManager.OnTrigger += OnTrigger;
        _periodCounterManager.OnCounterChanged += OnCounterChanged;
        _sponsorPayManager.OnAdsAvailableChanged += OnAdsAvailableChanged;


        var gameEvent = MellanoStats.CreateEvent<PurchasePackShownEvent>(skipLogicdata: true);
        gameEvent.PackName = _offerDef.name;

        gameEvent.TimeTillEnd = 0;
        if (_endTime != null) {
            var serverTime = _timeProvider.GetTime();
            var timeDelta = _endTime.Value - serverTime;
            // For example, a delta of 9,000,000 ms is 2.5 hours, and the int cast truncates it to
            // 2.
            gameEvent.TimeTillEnd = (int)TimeSpan.FromMilliseconds(timeDelta).TotalHours;
        }
        gameEvent.Cost = _offerDef.price.GetValueOrDefault("hard");

        // The analytics discount uses only the "hard" entries, which an offer may lack (read as
        // 0). Profit 20 and price 80 give 20 / 100 = 0.2, which is rounded to two decimals.
        var discount2 = _offerDef.profit.GetValueOrDefault("hard") / (float)Math.Max(1, _offerDef.profit.GetValueOrDefault("hard") + _offerDef.price.GetValueOrDefault("hard"));
        gameEvent.Discount = Mathf.Round(discount2 * 100) / 100.0f;
        gameEvent.OfferName = _offerId;
        gameEvent.WindowName = _guiManager.GetPrevWindowName();

        MellanoStats.SendEvent(gameEvent);
        _inited = true;
    }

    private void OnAdsAvailableChanged(bool isAdsAvailable)
    {
        UpdateVideoAdState();
    }
    
    private void OnCounterChanged(string counterType, int amount)
    {
        UpdateVideoAdState();
    }

    /// <summary>
    /// Video offers show only the ad button and other offers only the buy button. The ad button is
    /// clickable only when ads are available and the "OfferVideoAd" counter is above zero. Refresh
    /// re-lays out the container after buttons change visibility.
    /// </summary>
    private void UpdateVideoAdState()
    {
        bool isVideoOffer = _offerDef.isVideoOffer;
        var isAdAvailable = _sponsorPayManager.IsAdsAvailable && _periodCounterManager.GetCount("OfferVideoAd") > 0;
        
        _buyByVideoAdBtn.gameObject.SetActive(isVideoOffer);
        _buyBtn.gameObject.SetActive(!isVideoOffer);
        
        _buyByVideoAdBtn.interactable = isAdAvailable;
        
        _screenContainer.Refresh();
    }

    /// <summary>
    /// Sends the exit event and removes the handlers added in Init, so the managers keep no
    /// reference to a destroyed controller.
    /// </summary>
    private void OnDestroy()
    {
        var gameEvent = MellanoStats.CreateEvent<BankExitEvent>(skipLogicdata: true);
        gameEvent.WindowName = _guiManager.GetPrevWindowName();
        gameEvent.OfferName = _offerId;
        MellanoStats.SendEvent(gameEvent);
        
        _triggerManager.OnTrigger -= OnTrigger;
        _periodCounterManager.OnCounterChanged -= OnCounterChanged;
        _sponsorPayManager.OnAdsAvailableChanged -= OnAdsAvailableChanged;
    }
    
    /// <summary>
    /// Hides this window while the premium shop is open and shows it again when that shop closes.
    /// </summary>
    private void OnTrigger(string triggerType)
    {
        if (triggerType == "OpenPremiumShop")
        {
            gameObject.SetActive(false);
        }
        else if (triggerType == "ClosePremiumShop")
        {
            gameObject.SetActive(true);
        }
    }

    private void FillCollection()
    {
        // Clearing first keeps items from a previous fill from piling up.
        _collection.ClearChildren();

        foreach(var productId in _offerDef.products)
        {
            var productObject = Instantiate(_item) as GameObject;
            productObject.transform.SetParent(_collection.transform);
            // Reset after reparenting, because SetParent keeps the world scale by default and can
            // leave an odd local scale.
            productObject.transform.localScale = Vector3.one;
            productObject.GetComponent<ProductConsumableItem>().Init(ProductData.FromProductValue(_sharedLogic, productId));
        }
    }

    private void Update()
    {
        if (_endTime != null)
        {
            UpdateTime();
        }
    }

    private void UpdateTime()
    {
        var currentServerTime = _timeProvider.GetTime();

        // Once the deadline passes, the display is pinned at zero and the buy button is disabled.
        if (_endTime != null && _endTime > currentServerTime)
        {
            _time.text = TimeUtils.FormatRemainingTime(_endTime.Value - currentServerTime);
        }
        else
        {
            _time.text = TimeUtils.FormatRemainingTime(0);
            
            _buyBtn.interactable = false;
        }
    }

    /// <summary>
    /// Offers without a deadline ask first. Only OnNoCallback finishes the offer and closes the
    /// window, so any other answer leaves the window open. An expired offer is finished on close,
    /// and a running one just closes.
    /// </summary>
    public void OnClose()
    {
        if (_endTime == null)
        {
            var dialog = _guiManager.Show<SimpleDialog>();
            dialog.InitYesNoDialog(Locale.TryGet("reject_unique_offer_caption"), Locale.TryGet("reject_unique_offer"), Locale.TryGet("no"), Locale.TryGet("yes"));
            dialog.OnNoCallback += () =>
            {
                _sharedLogic.Commands.FinishOffer(_offerId);
                
                _guiManager.Close(this);
            };
        }
        else
        {
            if (_endTime != null && _endTime <= _timeProvider.GetTime())
            {
                _sharedLogic.Commands.FinishOffer(_offerId);

                _guiManager.Close(this);
            }
            else
            {
                _guiManager.Close(this);
            }
        }
    }

    /// <summary>
    /// The cost is passed to the dialog's cost check. The purchase runs only from the yes callback.
    /// </summary>
    public void OnBuy()
    {
        var cost = PlayerResources.Create(_offerDef.price);
        var dialog = _guiManager.Show<SimpleDialog>();
        dialog.InitYesNoDialog("buy_item_dialog_title", Locale.TryGet("buy_item_dialog_question", Locale.TryGet(_offerDef.name)), Locale.TryGet("yes"), Locale.TryGet("no"));
        dialog.InitCostCheck(cost);
        dialog.OnYesCallback += () =>
        {
            long needProlongCurrentTime = 0;

            {
                var isExpired = false;
                
                // The dialog can be answered after the deadline has passed, so expiry is checked
                // again at that moment and the window closes without buying.
                if (_endTime != null)
                {
                    // The same reading is reused below for TimeTillEnd, so the check and the
                    // analytics event agree on the time.
                    needProlongCurrentTime = _timeProvider.GetTime();
                        
                    if (_endTime != null && _endTime <= needProlongCurrentTime)
                    {
                        _guiManager.Close(this);

                        isExpired = true;
                    }
                }
                
                if (!isExpired)
                {
                    _sharedLogic.Commands.BuyOffer(_offerId);
                
                    var gameEvent = MellanoStats.CreateEvent<PurchasePackBoughtEvent>(skipLogicdata: true);
                    gameEvent.PackName = _offerDef.name;

                    gameEvent.TimeTillEnd = 0;
                    if (_endTime != null) {
                        var timeDelta = _endTime.Value - needProlongCurrentTime;
                        gameEvent.TimeTillEnd = (int)TimeSpan.FromMilliseconds(timeDelta).TotalHours;
                    }
                    gameEvent.Cost = _offerDef.price.GetValueOrDefault("hard");

                    var discount = _offerDef.profit.GetValueOrDefault("hard") / (float)Math.Max(1, _offerDef.profit.GetValueOrDefault("hard") + _offerDef.price.GetValueOrDefault("hard"));
                    gameEvent.Discount = Mathf.Round(discount * 100) / 100.0f;
                    gameEvent.OfferName = _offerId;
                    gameEvent.WindowName = _guiManager.GetPrevWindowName();

                    MellanoStats.SendEvent(gameEvent);

                    // Runs after BuyOffer so the current offers are re-evaluated with this
                    // purchase applied.
                    _sharedLogic.Commands.CheckCurrentOffers();
                
                    _guiManager.Close(this);
                }
            }
        };
    }

    public void ShowVideoAd()
    {
        var cost = PlayerResources.Create(_offerDef.price);
        // The "soft" resource check runs first, and the ad is shown only when the callback reports
        // enough.
        _spendResourcesTool.CheckResource(cost, "soft", (isEnough, resourceId) =>
        {
            if (isEnough)
            {
                // The first callback runs the purchase, analytics and close. The other callback
                // refreshes the ad button state.
                _sponsorPayManager.ShowAd(() =>
                {
                    _sharedLogic.Commands.BuyOffer(_offerId);
                
                    var gameEvent = MellanoStats.CreateEvent<PurchasePackBoughtEvent>(skipLogicdata: true);
                    gameEvent.PackName = _offerDef.name;

                    if (_endTime != null) {
                        var serverTime = _timeProvider.GetTime();
                        var timeDelta = _endTime.Value - serverTime;
                        gameEvent.TimeTillEnd = (int)TimeSpan.FromMilliseconds(timeDelta).TotalHours;
                    }
                    gameEvent.Cost = _offerDef.price.GetValueOrDefault("hard");

                    var discount = _offerDef.profit.GetValueOrDefault("hard") / (float)Math.Max(1, _offerDef.profit.GetValueOrDefault("hard") + _offerDef.price.GetValueOrDefault("hard"));
                    gameEvent.Discount = Mathf.Round(discount * 100) / 100.0f;
                    gameEvent.OfferName = _offerId;
                    gameEvent.WindowName = _guiManager.GetPrevWindowName();

                    MellanoStats.SendEvent(gameEvent);

                    _sharedLogic.Commands.CheckCurrentOffers();
                
                    _guiManager.Close(this);
                }, UpdateVideoAdState);
            }
        });
    }

    public override bool OnAndroidBackButton()
    {
        // The back button goes through the same close flow, including the confirmation dialog.
        OnClose();
        return true;
    }

}

}
