/*
 * Generic message box. Its caption, text and button visibility live in a MessageBoxContext, which
 * Awake installs as the UIRootContext's context. SetData fills that context and stores the
 * callbacks. OnClickOK and OnClickCancel each run their own callback, if set, and then close the
 * box through the GUI manager.
 */
using System;
using Elravan.Common.Extensions;
using Elravan.Gui;
using Elravan.SharedLogic;
using Evtedor.Gui;
using Elravan.Locale;
using UnityDI;
using UnityEngine;

namespace MH
{
	[RequireComponent(typeof(UiData.UIRootContext))]
	public class MessageBoxScreen : GuiController
	{
		private MessageBoxContext _viewModel;

		private Action _okAction;
		private Action _cancelAction;

		[Dependency]
		private GuiManager _guiManager;

		private void Awake()
		{
			// SetData writes straight into this view model, so it has to exist before any caller
			// sets data.
			_viewModel = new MessageBoxContext(this);
			GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
		}

		// Use this for initialization
		private void Start () {
			ContainerHolder.Container.BuildUp(this);
		}

		public void SetData(string caption, string description, string okLabel = "", Action okAction = null, string cancelLabel = "", Action cancelAction = null)
		{
			_viewModel.Caption = caption;
			_viewModel.Description = description;
			_viewModel.OkLabel = okLabel;
			// A button is hidden only when its label is exactly empty. The defaults are empty, so
			// a box given no labels shows neither button, while a null label still counts as
			// visible.
			_viewModel.OkVisible = okLabel != string.Empty;
			_viewModel.CancelLabel = cancelLabel;
			_viewModel.CancelVisible = cancelLabel != string.Empty;

			_okAction = okAction;
			_cancelAction = cancelAction;
		}

		[BindableMethod]
		public void OnClickOK()
		{
			if (_okAction != null)
			{
				_okAction.Invoke();
			}
			_guiManager.Close(this);
		}

		[BindableMethod]
		public void OnClickCancel()
		{
			if (_cancelAction != null)
			{
				_cancelAction.Invoke();
			}
			_guiManager.Close(this);
		}

		public override bool OnAndroidBackButton()
		{
			return true;
		}
	}
}
