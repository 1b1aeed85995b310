/*
 * The main menu's events window: it lists the special offers running now, each with its name and
 * time left, and opens the offer's own window when one is picked. Close shuts it.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Evtedor.SharedLogic;
using MH;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EventsDialog : GuiController
{
    [Dependency]
    private ISharedLogic _sharedLogic;

    [Dependency]
    private TimeProvider _timeProvider;

    [SerializeField]
    private Transform _list;

    [SerializeField]
    private Button _itemTemplate;

    [SerializeField]
    private GameObject _noEventsText;

    private readonly List<string> _offerIds = new List<string>();

    private void Start()
    {
        ContainerHolder.Container.BuildUp(this);
        foreach (var offer in _sharedLogic.Data.self.player.offers.currentOffers)
        {
            var offerId = offer.Key;
            var item = (Button)Instantiate(_itemTemplate);
            item.transform.SetParent(_list, false);
            var text = Locale.TryGet(_sharedLogic.Defs.offers[offer.Value.defId].name);
            if (offer.Value.endTime != null)
            {
                text += " " + TimeUtils.FormatRemainingTime(System.Math.Max(0, (long)offer.Value.endTime.Value - _timeProvider.GetTime()));
            }
            item.GetComponentInChildren<Text>().text = text;
            item.onClick.AddListener(() => OnEventClick(offerId));
            _offerIds.Add(offerId);
        }
        _noEventsText.SetActive(_offerIds.Count == 0);
    }

    public void OnEventClick(string offerId)
    {
        _GuiManager.Show<OfferController>(DisplayMode.Dialog).Init(offerId);
        Close();
    }

    public void OnCloseClick()
    {
        Close();
    }

    public override bool OnAndroidBackButton()
    {
        Close();
        return true;
    }
}
