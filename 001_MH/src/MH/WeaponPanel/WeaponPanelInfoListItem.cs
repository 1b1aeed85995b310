/*
 * Fills one stat row with the localized field name in its colour and the value text. It also sets
 * two sliders that share one maximum, one showing the current value and the other the next level's
 * value.
 */
using MH.WeaponPanel.Data;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace MH.WeaponPanel
{
	public class WeaponPanelInfoListItem : MonoBehaviour
	{
		[SerializeField]
		private Text _fieldNameText;

		[SerializeField]
		private Text _fieldValueText;

		[SerializeField]
		private Slider _baseStatsSlider;

		[SerializeField]
		private Slider _updateStatsSlider;

		public void UpdateValues(WeaponParamsData data)
		{
			_fieldNameText.text = Locale.TryGet(data.FieldNameText);
			_fieldNameText.color = data.FieldNameColor;

			_fieldValueText.text = data.FieldValueText;

			_baseStatsSlider.maxValue = data.MaxValue;
			_baseStatsSlider.value = data.Value;

			_updateStatsSlider.maxValue = data.MaxValue;
			_updateStatsSlider.value = data.NextValue;
		}
	}
}
