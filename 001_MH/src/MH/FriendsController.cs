/*
 * Builds a scrollable friends screen in one of two modes: swapping gifts and wishes, or asking
 * friends for help on a shared mission queue. Init wires up events and requests the friend list.
 * When the player info manager reports the list loaded, it is sorted and only the first eight rows
 * are instantiated, while avatars download into a cache keyed by URL. Dragging recycles those rows
 * by moving one child to the other end and shifting layout padding. OnDestroy removes the handlers
 * and accepts pending incoming gifts and wishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MH;
using MH.Presents;
using Elravan.Gui;
using Elravan.Social;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using evtedor.slapi.stateTypes;
using Evtedor.SharedLogic;
using Evtedor.Social;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH {
  public class FriendsController : GuiController {
    [Dependency] ISharedLogic _sharedLogic;
    [Dependency] PresentsManager _presentsManager;
    [Dependency] PlayerInfoManager _playerInfoManager;
    [Dependency] GuiManager _guiManager;

    [SerializeField] GameObject _friendPresentItem;
    [SerializeField] Transform _friendsCollection;
    [SerializeField] GameObject _loading;
    [SerializeField] FormatTextLocalize _presentAmount;
    [SerializeField] FormatTextLocalize _requestAmount;
    [SerializeField] GameObject _giftPanel;
    [SerializeField] GameObject _wishPanel;
    [SerializeField] GameObject _helpPanel;

    [SerializeField]
    ScrollRect _scrollRect;

    [SerializeField]
    float _tweenSpeed = 1;

    List<PlayerGameData> friendsList;
    SocialPlatform _platform = SocialPlatform.FACEBOOK;

    FriendsControllerMode _mode;
    private string _missionQueueId;
    DG.Tweening.Tweener _tweener;
    public enum FriendsControllerMode {
      GiftsExchange,
      CollectiveMissions
    }

    const int maxItemCount = 8;
    /// <summary>
    /// Row height in pixels, used both to turn the scroll offset into a row index and to size the
    /// padding for rows outside the visible window.
    /// </summary>
    int oneItemHight = 92;

    /// <summary>
    /// Sprites built by LoadImage, keyed by picture URL, so recycled rows can reuse a downloaded
    /// avatar without fetching it again.
    /// </summary>
    Dictionary<string, Sprite> avatars = new Dictionary<string, Sprite>();
    GameInfoPanel _gameInfoPanel;

    public void Init(FriendsControllerMode mode, string missionQueueId="") {
      // Dependencies must be injected before _playerInfoManager, _presentsManager and _guiManager
      // are used below.
      ContainerHolder.Container.BuildUp(this);
      _mode = mode;
      _missionQueueId = missionQueueId;
      _giftPanel.SetActive(_mode == FriendsControllerMode.GiftsExchange);
      _wishPanel.SetActive(_mode == FriendsControllerMode.GiftsExchange);
      _helpPanel.SetActive(_mode == FriendsControllerMode.CollectiveMissions);

      // Each subscription here is removed in OnDestroy; a friend invitation triggers a full reload
      // of the list.
      SocialManager.Instance.FriendsInvited += OnFriendsInvited;
      _playerInfoManager.FriendsLoaded += OnFriendsLoaded;
      _presentsManager.OnPresentCounterChanged += OnPresentCounterChanged;

      if (!_guiManager.TryGet<GameInfoPanel>()) {
        _gameInfoPanel = _guiManager.Show<GameInfoPanel>(DisplayMode.Children);
        _gameInfoPanel.Init();
      }

      LoadFriends();
      UpdateCommonInfo();
    }

    /// <summary>
    /// Waits for the end of the first frame, then injects dependencies and opens a GameInfoPanel
    /// only if none is already shown.
    /// </summary>
    IEnumerator Start() {
      yield return new WaitForEndOfFrame();
      ContainerHolder.Container.BuildUp(this);

      if (!_guiManager.TryGet<GameInfoPanel>()) {
        _gameInfoPanel = _guiManager.Show<GameInfoPanel>(DisplayMode.Children);
        _gameInfoPanel.Init();
      }
    }

    int ItemCount {
      get { return (friendsList == null) ? 0 : friendsList.Count; }
    }

    int lastItemId = 0;

    /// <summary>
    /// Converts the content offset to a row index: with oneItemHight 92, an offset of 300 gives row
    /// 3. Moving down past lastItemId, while at least maxItemCount rows remain, moves the top
    /// child to the bottom. Moving up moves the bottom child to the top. Either way UpdateItems
    /// rebinds all eight rows.
    /// </summary>
    public void OnDragged(Vector2 v) {
      int itemId = (int)Mathf.Abs(_scrollRect.content.GetComponent<RectTransform>().anchoredPosition.y / oneItemHight);
      if (itemId > lastItemId && itemId <= ItemCount - maxItemCount) {
        lastItemId = itemId;
        Transform dummy = _scrollRect.content.GetChild(0);

        dummy.SetAsLastSibling();

        UpdateItems();
      }

      if (itemId < lastItemId) {
        lastItemId = itemId;
        Transform dummy = _scrollRect.content.GetChild(_scrollRect.content.childCount - 1);

        dummy.SetAsFirstSibling();

        UpdateItems();
      }
    }

    /// <summary>
    /// Downloads an avatar, caches it and sets it on a row showing that friend, if there is one; a
    /// failed download only logs, and the row keeps no picture.
    /// </summary>
    IEnumerator LoadImage(string url) {
      var www = new WWW(url);
      while (!www.isDone)
        yield return null;
      if (!www.isDone || !string.IsNullOrEmpty(www.error)) {
        Debug.LogError("Load Failed");
        yield break;
      }

      avatars[url] = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));

      FriendItemController controller = _scrollRect.content.GetComponentsInChildren<FriendItemController>().FirstOrDefault(c => c._userData.PictureUrl == url);
      if (controller != null) {
        controller.SetIcon(avatars[url]);
      }
    }

    /// <summary>
    /// Pads the content so the scroll range covers the whole list: with 20 friends and lastItemId
    /// 3, top padding is 276 and bottom is 92 × (20 − 8 − 3) = 828. Child i is then bound to
    /// friendsList[lastItemId + i], and its help handler is replaced by one for that friend.
    /// </summary>
    void UpdateItems() {
      _scrollRect.content.GetComponent<VerticalLayoutGroup>().padding.bottom = oneItemHight * (ItemCount - maxItemCount - lastItemId);
      _scrollRect.content.GetComponent<VerticalLayoutGroup>().padding.top = oneItemHight * lastItemId;
      for (int i = 0; i < maxItemCount; i++) {
        FriendItemController item = _scrollRect.content.GetChild(i).GetComponent<FriendItemController>();
        item.Clear();
        int index = lastItemId + i;
        var friend = friendsList[index]; 
        item.Init(friend, _mode);
        if (avatars.ContainsKey(friend.PictureUrl)) {
          item.SetIcon(avatars[friend.PictureUrl]);
        }
        item.OnSendHelp = userId => ReloadItem(item.gameObject, friend, index);
      }
    }

    /// <summary>
    /// Closing the screen accepts all incoming gifts and wishes and stops the scroll tween. It
    /// closes the GameInfoPanel only if this screen opened it.
    /// </summary>
    void OnDestroy() {
      SocialManager.Instance.FriendsInvited -= OnFriendsInvited;
      _playerInfoManager.FriendsLoaded -= OnFriendsLoaded;
      _presentsManager.OnPresentCounterChanged -= OnPresentCounterChanged;
      _sharedLogic.Commands.AcceptIncomings("Gift");
      _sharedLogic.Commands.AcceptIncomings("Wish");

      DG.Tweening.TweenExtensions.Kill(_tweener);

      if (_gameInfoPanel != null) {
        _guiManager.Close(_gameInfoPanel);
      }
    }

    void OnPresentCounterChanged() {
      UpdateCommonInfo();
    }

    void OnFriendsLoaded() {
      _loading.SetActive(false);
      UpdateFriends();
    }

    void OnFriendsInvited(SocialPlatform platform, object friend) {
      LoadFriends();
    }

    /// <summary>
    /// The list arrives asynchronously through FriendsLoaded, which hides the loading indicator
    /// again.
    /// </summary>
    void LoadFriends() {
      _loading.SetActive(true);
      SocialManager.Instance.LoadFriends(_platform);
    }

    void UpdateFriends() {
      _friendsCollection.gameObject.ClearChildren();
      // The rebuilt rows start at the top of the list, so the recycling starts over.
      lastItemId = 0;
      _scrollRect.content.GetComponent<VerticalLayoutGroup>().padding.top = 0;
      var sourceList = _playerInfoManager.GetFriends();
      // Friends with an incoming present come first, then those with an incoming request, then
      // those who can be sent a present. Region and last mission id break the remaining ties, all
      // descending.
      friendsList = sourceList
        .OrderByDescending(kvp => PresentsUtils.HasIncommingPresent(kvp.Value, _sharedLogic))
        .ThenByDescending(kvp => PresentsUtils.HasIncomingRequest(kvp.Value, _sharedLogic))
        .ThenByDescending(kvp => PresentsUtils.CanPresent(kvp.Value, _sharedLogic))
        .ThenByDescending(kvp => PresentsUtils.GetRegion(kvp.Value, _sharedLogic))
        .ThenByDescending(kvp => kvp.Value.LastMissionId)
        .Select(kvp => kvp.Value)
        .ToList();

      // At most eight row objects are created, but avatars are requested for every friend.
      int itemsCountToCreate = Math.Min(maxItemCount, friendsList.Count);
      for (int i = 0; i < itemsCountToCreate; i++) {
        CreateItem(friendsList[i], i);
      }

      foreach (var friend in friendsList) {
        StartCoroutine(LoadImage(friend.PictureUrl));
      }

      UpdateCommonInfo();
      ScrollToFirstItem();
    }

    /// <summary>
    /// Kills any running tween so two never drive the scroll position at once, then animates to 1,
    /// the top of the list, over _tweenSpeed seconds.
    /// </summary>
    void ScrollToFirstItem() {
      if (_tweener != null) {
        DG.Tweening.TweenExtensions.Kill(_tweener);
      }

      _tweener = DG.Tweening.DOTween.To( () => _scrollRect.verticalNormalizedPosition, 
          pos => _scrollRect.verticalNormalizedPosition = pos, 
          1, _tweenSpeed);
    }

    /// <summary>
    /// The index becomes the sibling index, so a row rebuilt by ReloadItem returns to the same
    /// place in the layout.
    /// </summary>
    void CreateItem(PlayerGameData playerGameData, int index) {
      GameObject item = (GameObject)Instantiate(_friendPresentItem);
      item.transform.parent = _friendsCollection;
      item.transform.localScale = Vector3.one;
      item.transform.SetSiblingIndex(index);
      FriendItemController controller = item.GetComponent<FriendItemController>();
      controller.Init(playerGameData, _mode);
      controller.SendHelpRequest += SendHelpRequest;
      controller.OnSendHelp += userId => ReloadItem(item, playerGameData, index);
    }

    void ReloadItem(GameObject item, PlayerGameData playerGameData, int index) {
      DestroyImmediate(item);
      CreateItem(playerGameData, index);
    }

    /// <summary>
    /// Each request carries the mission queue id given to Init.
    /// </summary>
    void SendHelpRequest(string userId) {
      _sharedLogic.Commands.SendHelpRequest(userId, _missionQueueId);
    }

    void UpdateCommonInfo() {
      _presentAmount.SetParams(_sharedLogic.Data.self.giftCount);
      _requestAmount.SetParams(_sharedLogic.Data.self.wishCount);
    }

    /// <summary>
    /// Invitations are sent only for Facebook; FriendsInvited, when raised, reloads the list.
    /// </summary>
    public void InviteFriends() {
      if (_platform != SocialPlatform.FACEBOOK) return;

      SocialManager.Instance.InviteFriends(_platform);
    }

    public void ShowInfo() {
      var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
      dialog.gameObject.AddComponent<AlwaysOnTop>();
      dialog.InitOkDialog("Info", "TODO: presents info here", "Ok");
      dialog.OnCloseCallback += () => {};
    }

    public override bool OnAndroidBackButton() {
      _guiManager.Back();
      return true;
    }
  }
}
