/*
 * Unity layer names as string constants, for lookups such as LayerMask.NameToLayer; each value
 * must match a layer defined in the project settings.
 */
namespace MH{
    public static class Layers {
        public const string Ground = "Ground";
        public const string WeaponIngame = "WeaponIngame";
        public const string Characters = "Characters";
        /// <summary>
        /// This is a built-in Unity layer, and the space is part of its name.
        /// </summary>
        public const string IgnoreRaycast = "Ignore Raycast";
        public const string FreeProjectile = "FreeProjectile";
        public const string Birds = "Birds";
        public const string DeadCharacters = "DeadCharacters";
        public const string RagdollCollision = "RagdollCollision";
        public const string UI = "UI";
        public const string FatalityCharacter = "FatalityCharacter";

	}
}
