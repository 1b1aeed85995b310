/*
 * Handles a social login button. When the player is signed out it starts login, Game Center logs
 * out at once, and any other platform shows a yes/no dialog and logs out only if the player
 * confirms.
 */
namespace Evtedor.Social
{
	using Elravan.Gui;
	using Elravan.Locale;
	using Elravan.Social;
	using Evtedor.Gui;
	using UnityEngine;

 
	public class LoginButtonHandler
	{
		 
		public static void Process( SocialPlatform platform, GuiManager guiManager )
		{
			if ( !SocialManager.Instance.IsLoggedIn( platform ) )
				SocialManager.Instance.Login( platform );
			else if ( platform == SocialPlatform.GAME_CENTER )
				SocialManager.Instance.Logout( platform );
			else
			{
				var d = guiManager.Show<Gui.Controllers.SimpleDialog>();
				// Any platform other than FB or Game Center is labelled with the Google string.
				var socialStr = platform == SocialPlatform.FB ? Locale.TryGet( "social_facebook" ) :
					( platform == SocialPlatform.GAME_CENTER ? Locale.TryGet( "social_game_center" ) : Locale.TryGet( "social_google" ) );
				d.InitYesNoDialogWithArgs( "logout_title", "logout_message", "yes_button", "no_button", socialStr );
				d.OnYesCallback += delegate
				{
					SocialManager.Instance.Logout( platform );
				};
			}
		}
	}
}
