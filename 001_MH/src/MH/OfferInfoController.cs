/*
 * A small on-screen widget shows the offer that OffersManager reports as next, with its name, icon
 * and countdown. It re-reads the offer whenever OffersManager raises OnOfferChanged. Update
 * redraws the countdown every frame. Clicking opens the full offer window for that id, unless one
 * is already open. Init must be called before use, and OnDestroy removes its subscription.
 */
using Elravan.Deffered;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Common;
using Elravan.Resources;
using Elravan.SharedLogic;
using Evtedor.Gui;
using Evtedor.SharedLogic;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using MH.Ui.ModalWindow;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using TimeUtils = MH.TimeUtils;

namespace MH {

public class OfferInfoController : GuiController
{
    [Dependency] private TimeProvider _timeProvider = null;
    [Dependency] private Offers.OffersManager _offersManager = null;
    [Dependency] private ISharedLogic _sharedLogic = null;
    [Dependency] private GuiManager _guiManager = null;

    [SerializeField] private Image _icon = null;
    [SerializeField] private Text _caption = null;
    [SerializeField] private Text _time = null;
    [SerializeField] private GameObject _offerInfo = null;

    /// <summary>
    /// Zero stands for no next offer or an offer without a deadline; either one hides the widget.
    /// </summary>
    private long _endTime;

    public void Init()
    {
        ContainerHolder.Container.BuildUp(this);

        _offersManager.OnOfferChanged += OnOfferChanged;

        UpdateOffer();
        UpdateTime();
    }

    private void OnDestroy()
    {
        _offersManager.OnOfferChanged -= OnOfferChanged;
    }

    private void Update()
    {
        UpdateTime();
    }

    private void UpdateTime()
    {
        // The widget is visible only for a positive end time; an expired deadline stays visible at
        // zero.
        _offerInfo.SetActive(_endTime > 0);

        if (_endTime < 0)
        {
            return;
        }

        var time = _timeProvider.GetTime();
        if (_endTime > time)
        {
            _time.text = TimeUtils.FormatRemainingTime(_endTime - time);
        }
        else
        {
            _time.text = TimeUtils.FormatRemainingTime(0);
        }
    }

    private void UpdateOffer()
    {
        var offerId = _offersManager.NextOfferId;
        if (string.IsNullOrEmpty(offerId))
        {
            _endTime = 0;
        }
        else
        {
            var offer = _sharedLogic.Data.self.player.offers.currentOffers[offerId];
            var offerDef = _sharedLogic.Defs.offers[offer.defId];

            _caption.text = Locale.TryGet(offerDef.name);
            // The sprite is set in a callback, so the icon can change after this method returns.
            ResourceStorage.Instance.TryGet<Sprite>(offerDef.hudIcon, (sprite) => { _icon.sprite = sprite; });

            var endTime = offer.endTime;
            _endTime = endTime != null ? (long)endTime.Value : 0;

            UpdateTime();
        }
    }

    private void OnOfferChanged(string offerId, bool isAdded)
    {
        UpdateOffer();
    }

    public void OnOfferClick()
    {
        string offerId = _offersManager.NextOfferId;
        // The TryGet check stops a second offer window from stacking over one that is already
        // open.
        if (!string.IsNullOrEmpty(offerId) && _guiManager.TryGet<OfferController>() == null)
        {
            _guiManager.Show<OfferController>().Init(offerId);
        }
    }

}

}
