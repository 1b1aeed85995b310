/*
 * Builds the auth conflict resolvers and the loading presenter, and hands each one the GuiManager
 * given to the constructor. Each Create call returns a new presenter, so stored auth data and
 * player data are never shared between two conflicts. The primary presenters use Facebook texts
 * and the secondary ones use Google texts.
 */
using Elravan.Auth;
using Evtedor.Gui;

namespace Evtedor.Auth
{
    public class AuthUiFactory : ILinkConflictResolverFactory
    {
        private readonly GuiManager _guiManager;

        public AuthUiFactory( GuiManager guiManager )
        {
            _guiManager = guiManager;
        }

        public ILinkConflictResolver CreatePrimarySelector()
        {
            return new PrimarySelectorDialogPresenter( _guiManager );
        }

        public ILinkConflictResolver CreatePrimaryRelink()
        {
            return new PrimaryRelinkDialogPresenter( _guiManager );
        }

        public ILinkConflictResolver CreateSecondarySelector()
        {
            return new SecondarySelectorDialogPresenter( _guiManager );
        }

        public ILinkConflictResolver CreateSecondaryRelink()
        {
            return new SecondaryRelinkDialogPresenter( _guiManager );
        }

        public ILoadingUiPresenter CreateLoadingUi()
        {
            return new LoadingDialogPresenter( _guiManager );
        }
    }
}
