/*
 * The game's general dialog: a title and a message with either one OK button or Yes and No, laid
 * out by its controls block. Title and message are locale keys (looked up, or shown as given when
 * no such key exists). A button raises its own callback (OnOkCallback, OnYesCallback,
 * OnNoCallback) and then closes the dialog; every close, by a button or by the back button,
 * raises OnCloseCallback. A modal dialog ignores the back button. InitCostCheck adds a price to
 * the dialog, and Yes is offered only while the player can pay it.
 */
using System;
using Elravan.Locale;
using Evtedor.Models;
using MH;
using UnityEngine;
using UnityEngine.UI;

namespace Evtedor.Gui.Controllers
{
	public class SimpleDialog : GuiController
	{
		[SerializeField] public Text _title;
		[SerializeField] public SimpleDialogControlsBlock _controls;

		private bool _closed;

		public event Action OnOkCallback;
		public event Action OnYesCallback;
		public event Action OnNoCallback;
		public event Action OnCloseCallback;

		public bool IsModal { get; set; }

		public void InitOkDialog(string title, string message, string okText)
		{
			SetTitle(title);
			if (_controls != null)
			{
				_controls.SetBaseData(Locale.TryGet(message), okText);
				Listen(_controls._okButton, () => Press(OnOkCallback));
			}
		}

		public void InitYesNoDialog(string title, string message, string yesText, string noText)
		{
			SetTitle(title);
			if (_controls != null)
			{
				_controls.SetBaseData(Locale.TryGet(message), yesText, noText);
				Listen(_controls._yesButton, () => Press(OnYesCallback));
				Listen(_controls._noButton, () => Press(OnNoCallback));
			}
		}

		/// <summary>
		/// A yes/no dialog whose yes runs onYes.
		/// </summary>
		public void InitYesNoDialog(string title, string message, string yesText, string noText, Action onYes)
		{
			InitYesNoDialog(title, message, yesText, noText);
			OnYesCallback += onYes;
		}

		public void InitYesNoDialogWithArgs(string titleKey, string messageKey, string yesKey, string noKey, params object[] args)
		{
			InitYesNoDialog(Locale.TryGet(titleKey), Locale.TryGet(messageKey, args), yesKey, noKey);
		}

		public void InitCostCheck(PlayerResources cost)
		{
			if (_controls == null || cost == null || cost.Count() == 0)
			{
				return;
			}
			_controls.SetResData(cost, cost[0].Key);
			var player = ContainerHolder.Container.Resolve<PlayerModel>();
			PlayerResources deficit;
			if (player != null && _controls._yesButton != null)
			{
				_controls._yesButton.interactable = player.IsResourcesEnough(cost, out deficit);
			}
		}

		public override void Close()
		{
			if (_closed)
			{
				return;
			}
			_closed = true;
			base.Close();
			if (OnCloseCallback != null)
			{
				OnCloseCallback();
			}
		}

		public override bool OnAndroidBackButton()
		{
			if (!IsModal)
			{
				Close();
			}
			return true;
		}

		private void SetTitle(string title)
		{
			if (_title != null)
			{
				_title.text = Locale.TryGet(title);
			}
		}

		private void Press(Action callback)
		{
			if (callback != null)
			{
				callback();
			}
			Close();
		}

		private static void Listen(Button button, UnityEngine.Events.UnityAction action)
		{
			if (button != null)
			{
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener(action);
			}
		}
	}
}
