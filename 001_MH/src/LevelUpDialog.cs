/*
 * Shows the level-up dialog. Init fills the level label, a "+reward" line and a description built
 * from the level. It keeps the callback and sends a LevelUpEvent carrying the level and the
 * current mission id. OnOk runs the stored callback, if there is one, and then closes the dialog,
 * so Init must come first for the callback to exist.
 */
using System;
using Elravan.Common.Extensions;
using Elravan.Gui;
using Elravan.Locale;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpDialog : MH.GuiController
{
	[SerializeField]
	private Text _levelLabel;

	[SerializeField]
	private Text _description;

	[SerializeField]
	private Text _reward;

	private Action _okAction;

	[Dependency]
	private ISharedLogic _sharedLogic;

	public void Init(int level, int reward, Action okAction = null)
	{
		MH.ContainerHolder.Container.BuildUp(this);

		_levelLabel.text = level.ToString();
		_reward.text = "+" + reward;
		// The looked-up "levelup_description" text is used as a format string, with the level
		// substituted for {0}.
		_description.text = string.Format(Locale.TryGet("levelup_description"), level);
		_okAction = okAction;

		var levelUpEvent = MellanoStats.CreateEvent<LevelUpEvent>();
		levelUpEvent.LevelCount = level;
		levelUpEvent.MissionName = _sharedLogic.Data.self.currentMissionId;
		MellanoStats.SendEvent(levelUpEvent);
	}

	public void OnOk()
	{
		if (_okAction != null)
		{
			_okAction.Invoke();
		}
		Close();
	}
}
