/*
 * Lists monster models as one toggle per data entry and previews the selected one in a
 * MonsterViewerAchievements instance created under this object. Entries with a true value are
 * unlocked: their toggles are interactable, the first of them starts on, and only their keys go to
 * the viewer's Init. Selecting a toggle shows the model named by that toggle, which carries the
 * entry key, and dragging on the view rotates the model through the viewer. A spinning loading
 * icon stays up until the viewer raises OnLoaded, and Hide tears everything down so the next Show
 * rebuilds it.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.SharedLogic;
using evtedor.slapi.defTypes;
using MH.Achievements;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MH
{
	public class MonsterPreviewScreen : DetailsViewBase
	{
		[SerializeField]
		private MonsterViewerAchievements _viewerPrefab;
		[SerializeField]
		private Toggle _togglePrefab;
		[SerializeField]
		private GameObject _toggleList;
		[SerializeField]
		private GameObject _loadingIcon;
		/// <summary>
		/// Spawned toggle objects, kept so OnDestroy and Hide can remove them.
		/// </summary>
		private List<GameObject> _toggles = new List<GameObject>();
		private MonsterViewerAchievements _modelViever;
		private EventTrigger.Entry _dragEntry;

		private void Start()
		{
			// Loops half a turn around the z axis every 0.8 s.
			var hash = iTween.Hash(
				"amount", Vector3.forward * 0.5f,
				"name", "hourglass",
				"delay", 0f,
				"time", 0.8f,
				"easetype", iTween.EaseType.linear,
				"looptype", iTween.LoopType.loop);
			iTween.RotateBy(_loadingIcon, hash);
			_loadingIcon.SetActive(true);
		}

		public void OnInputDrag(BaseEventData baseData)
		{
			var eventData = (PointerEventData)baseData;
			// Called by the Drag entry that Show registers on the view's EventTrigger, so it runs
			// only after Show has created the viewer.
			_modelViever.OnInputDrag(eventData.delta);
		}

		public void Show(string bundleName)
		{
			_modelViever.Show(bundleName);
		}

		public override void UpdateButton() { UpdateButton("achievements_button_models"); }

		private void OnScrollbarSnapOnOnItemChanged(RectTransform rectTransform)
		{
			Show(rectTransform.name);
		}

		public override void Show(IOrderedEnumerable<KeyValuePair<string, bool>> data = null)
		{
			base.Show(data);

			// The viewer is created once and reused, and OnLoaded is subscribed only at creation.
			if (!_modelViever) {
				_modelViever =
					gameObject.InstantiateAsChild(_viewerPrefab.gameObject).GetComponent<MonsterViewerAchievements>();
				_modelViever.OnLoaded += OnModelsLoaded;
			}

			// An initialised viewer means the toggles already exist, so a repeated Show returns
			// here instead of adding duplicates.
			if (_modelViever.IsInited) {
				return;
			}

			var eventTrigger = _view.gameObject.GetComponent<EventTrigger>();
			if (eventTrigger == null)
			{
				eventTrigger = _view.gameObject.AddComponent<EventTrigger>();
			}

			var toggleSetted = false;
			// data has to be non-null on this path.
			foreach (var kv in data)
			{
				var toggle = _toggleList.gameObject
					.InstantiateAsChild(_togglePrefab.gameObject)
					.GetComponent<RectTransform>();
				toggle.name = kv.Key;
				_toggles.Add(toggle.gameObject);

				var t = toggle.GetComponent<Toggle>();
				t.interactable = kv.Value;
				if (t.interactable && !toggleSetted)
				{
					t.isOn = true;
					toggleSetted = true;
				}
				else
				{
					t.isOn = false;
				}
				// Only the switch to on shows a model, so turning a toggle off does not start a
				// second load.
				t.onValueChanged.AddListener(a=>{ if(a) OnScrollbarSnapOnOnItemChanged(toggle); });
			}
			_dragEntry = AddTrigger(eventTrigger, EventTriggerType.Drag, OnInputDrag);
			_loadingIcon.SetActive(true);
			// Only unlocked keys reach the viewer, in the order of data.
			_modelViever.Init(data.Where(kv=>kv.Value).Select(kv=>kv.Key).ToList());
		}

		private void OnModelsLoaded()
		{
			_loadingIcon.SetActive(false);
		}

		private EventTrigger.Entry AddTrigger(EventTrigger trigger, EventTriggerType beginDrag, UnityEngine.Events.UnityAction<BaseEventData> onInputDrag)
		{
			var entry = new EventTrigger.Entry
			{
				eventID = beginDrag
			};
			entry.callback.AddListener(onInputDrag);

			// A freshly added EventTrigger may not have an entry list yet.
			if (trigger.delegates == null)
			{
				trigger.delegates = new List<EventTrigger.Entry>();
			}
			trigger.delegates.Add(entry);
			return entry;
		}

		private void OnDestroy(){
			foreach (var toggle in _toggles)
			{
				Destroy(toggle);
			}
			_toggles.Clear();

			if (_modelViever)
			{
				_modelViever.OnLoaded -= OnModelsLoaded;
				Destroy(_modelViever.gameObject);
			}

		}
		public override void Hide()
		{
			// Destroys the toggles and the viewer before the base hide, so the next Show starts
			// from scratch.
			var eventTrigger = _view.gameObject.GetComponent<EventTrigger>();
			if (_dragEntry != null && eventTrigger != null && eventTrigger.delegates != null)
			{
				eventTrigger.delegates.Remove(_dragEntry);
			}
			_dragEntry = null;
			OnDestroy();
			base.Hide();
		}
	}
}
