/*
 * Executing only tells the HUD's elf vision model that a consumable was used; the HUD is injected
 * in the constructor.
 */
using UnityDI;

namespace MH.WeaponSystem
{
    public class ConsumableExtraVision : ConsumableBase
    {
        [Dependency]
        private IngameHUD _hud;

        public ConsumableExtraVision(string id) : base(id)
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public override void Execute()
        {
            _hud.ElfVisionModel.ConsumableUsed();
        }
    }
}
