/*
 * Lets a component receive a weapon upgrade definition.
 */
namespace MH.WeaponSystem
{
    public interface IUpgradeable
    {
        void SetUpgrade(evtedor.slapi.defTypes.WeaponUpgrade upgrade);
    }
}
