/*
 * Older monster preview that spawns a ModelViewerOld from _viewerPrefab in Start and forwards
 * pointer drag, down and up events, plus next and previous navigation, to it. The input handlers
 * assume Start has already run. Dispose destroys the spawned viewer and then raises OnClosed,
 * which starts as an empty delegate so it can be invoked without a null check.
 */
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;

using Evtedor.Gui;
using Evtedor.Models;
using Evtedor.SharedLogic;
using evtedor.slapi.stateTypes;
using Elravan.Locale;

namespace MH
{
	public class MonsterPreviewScreenOld : GuiController
	{
		[Dependency]
		private GuiManager _guiManagerComponent;

		public event Action OnClosed = ()=>{};

		[SerializeField]
		private GameObject _viewerPrefab;
		private ModelViewerOld _modelViever;

		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			_modelViever = ((GameObject) UnityEngine.Object.Instantiate(_viewerPrefab)).GetComponent<ModelViewerOld>();

		}

		public void OnInputDrag(BaseEventData baseData)
		{
			var eventData = (PointerEventData)baseData;
			_modelViever.OnInputDrag(eventData.delta);
		}
		public void OnInputDown(BaseEventData baseData)
		{
			_modelViever.OnInputDown();
		}

		public void OnInputUp(BaseEventData baseData)
		{
			_modelViever.OnInputUp();
		}

		public void ShowNext()
		{
			_modelViever.ShowNext();
		}

		public void ShowPrev()
		{
			_modelViever.ShowPrev();
		}
		public override void Dispose()
		{
			base.Dispose();
			Destroy(_modelViever.gameObject);
			OnClosed();
		}
	}
}
