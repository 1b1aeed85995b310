/*
 * One stat row of the weapon panel: the locale key of its name, the shown value text, colours,
 * and the bar values (current, next after an upgrade, scale maximum).
 */
using System.Collections.Generic;
using MH.WeaponSystem;
using UnityEngine;

namespace MH.WeaponPanel.Data
{
	public class WeaponParamsData
	{
		/// <summary>
		/// The weapon parameters that the panels show, in display order.
		/// </summary>
		public static readonly IEnumerable<string> WEAPON_PARAMS_LIST = new[]
		{
			WeaponParam.Damage, WeaponParam.RateOfFire, WeaponParam.ReloadTime, WeaponParam.Stablity, WeaponParam.MaxZoom
		};

		public string Id { get; private set; }
		public string FieldNameText { get; private set; }
		public Color FieldNameColor { get; private set; }
		public string FieldValueText { get; private set; }
		public Color FieldValueColor { get; private set; }
		public float Value { get; set; }
		public float NextValue { get; set; }
		public float MaxValue { get; private set; }

		public WeaponParamsData(string id, string fieldNameText, Color fieldNameColor, string fieldValueText,
			Color fieldValueColor, float value, float nextValue, float maxValue)
		{
			Id = id;
			FieldNameText = fieldNameText;
			FieldNameColor = fieldNameColor;
			FieldValueText = fieldValueText;
			FieldValueColor = fieldValueColor;
			Value = value;
			NextValue = nextValue;
			MaxValue = maxValue;
		}
	}
}
