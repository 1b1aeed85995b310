/*
 * The highlighted copy of the selected weapon card that the scroll view shows over the list while
 * it rests; the card copies itself into it.
 */
namespace MH.WeaponPanel
{
	public class WeaponPanelActiveItem : WeaponPanelListItem
	{
		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
