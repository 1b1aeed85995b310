/*
 * Unity tag names as string constants for calls such as CompareTag and FindWithTag; each value
 * must match a registered tag exactly, including case and spelling.
 */
namespace MH{
    public static class Tags {
        /// <summary>
        /// Respawn, Finish, EditorOnly, MainCamera, Player, GameController and Untagged are Unity's
        /// built-in tags; the rest must be added in the tag manager.
        /// </summary>
        public const string Respawn = "Respawn";
        public const string Finish = "Finish";
        public const string EditorOnly = "EditorOnly";
        public const string MainCamera = "MainCamera";
		public const string Player = "Player";
		public const string PlayerController = "PlayerController";
		public const string GameController = "GameController";
		public const string ApproachWaypoint = "ApproachWaypoint";
        /// <summary>
        /// The value keeps this spelling and must equal the tag set on scene objects.
        /// </summary>
        public const string PatroolWaypoint = "PatroolWaypoint";
		public const string EscapeWaypoint = "EscapeWaypoint";
        public const string HudWorldElements = "HudWorldElements";
		public const string HUD = "HUD";
        public const string BoidWaypoints = "BoidWaypoints";
		public const string IntroCamera = "IntroCamera";
		public const string EndCamera = "EndCamera";
        public const string Untagged = "Untagged";
        public const string Hostage = "Hostage";
        public const string SpawnPoint = "SpawnPoint";
        public const string Canvas = "Canvas";
        public const string ModalCanvas = "ModalCanvas";
        public const string IntroSetup = "IntroSetup";
        public const string SceneSetup = "SceneSetup";

	}
}
