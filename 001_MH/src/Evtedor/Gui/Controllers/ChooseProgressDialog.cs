/*
 * Shows two progresses side by side, the device's account and the other one a social id is linked
 * to (name, rating, experience, hard currency), and raises Selected with the user id of the one
 * the player picks. It stays open: the caller closes it once the choice is confirmed.
 */
using System;
using Evtedor.Auth;
using MH;
using UnityEngine;
using UnityEngine.UI;

namespace Evtedor.Gui.Controllers
{
	public class ChooseProgressDialog : GuiController
	{
		[SerializeField] private Text _currentName;
		[SerializeField] private Text _currentRating;
		[SerializeField] private Text _currentExperience;
		[SerializeField] private Text _currentHard;
		[SerializeField] private Button _currentButton;
		[SerializeField] private Text _otherName;
		[SerializeField] private Text _otherRating;
		[SerializeField] private Text _otherExperience;
		[SerializeField] private Text _otherHard;
		[SerializeField] private Button _otherButton;

		public event Action<string> Selected;

		public void Init(ConflictResolverPlayerData current, ConflictResolverPlayerData other)
		{
			Fill(current, _currentName, _currentRating, _currentExperience, _currentHard, _currentButton);
			Fill(other, _otherName, _otherRating, _otherExperience, _otherHard, _otherButton);
		}

		private void Fill(ConflictResolverPlayerData data, Text name, Text rating, Text experience, Text hard, Button button)
		{
			var info = data.InfoData;
			SetText(name, info != null ? info.Name : null);
			SetText(rating, info != null ? info.Rating.ToString() : null);
			SetText(experience, info != null ? info.Experience.ToString() : null);
			SetText(hard, info != null ? info.Hard.ToString() : null);
			if (button != null)
			{
				string userId = data.AuthData != null ? data.AuthData.UserId : null;
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener(() =>
				{
					if (Selected != null)
					{
						Selected(userId);
					}
				});
			}
		}

		private static void SetText(Text text, string value)
		{
			if (text != null)
			{
				text.text = value ?? string.Empty;
			}
		}
	}
}
