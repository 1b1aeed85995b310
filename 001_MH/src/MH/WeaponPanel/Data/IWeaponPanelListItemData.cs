/*
 * Read-only title and info text for one weapon panel list entry.
 */
namespace MH.WeaponPanel.Data
{
    public interface IWeaponPanelListItemData
    {
        string TitleText { get; }
        string InfoText { get; }
    }
}
