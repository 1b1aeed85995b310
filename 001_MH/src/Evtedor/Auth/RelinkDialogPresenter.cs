/*
 * Relink resolvers must have each account's private info before the chooser can show it. Prepare
 * starts one PrivateInfoRequest for each non-null auth record. Each completion builds a new player
 * data object and removes its request from the pending list, and ShowDialog runs when the list is
 * empty. If both records are null, there is nothing to fetch and the dialog opens at once. A
 * request error opens the reload-app error dialog instead of the chooser.
 */
using System.Collections.Generic;
using Elravan.Auth;
using Elravan.Server;
using Evtedor.Server;
using Evtedor.Utils;

namespace Evtedor.Auth
{
    public abstract class RelinkDialogPresenter : LinkConflictResolverBase
    {
        protected ConflictResolverPlayerData _currentPlayerData = new ConflictResolverPlayerData();
        protected ConflictResolverPlayerData _otherPlayerData = new ConflictResolverPlayerData();

        private readonly List<PrivateInfoRequest<PrivateInfoResult>> _requests = new List<PrivateInfoRequest<PrivateInfoResult>>();

        protected override void Prepare( AuthData current, AuthData other )
        {
            // Reads the fields that Show set rather than the parameters; they hold the same
            // records.
            if( _current != null )
            {
                var currentRequest = new PrivateInfoRequest<PrivateInfoResult>( _current.UserId, _current.AuthKey );
                // The out argument writes into the field, replacing the empty object created at
                // construction. Any Platform set before this point is therefore lost.
                currentRequest.Complete += request => HandleRequest( request, _current, out _currentPlayerData );
                currentRequest.Error +=
                        request => GameStateManager.ReloadAppDialog( new ComplexErrorCode( GameErrorCode.PrivateInfoError, request.ErrorCode ) );
                _requests.Add( currentRequest );
            }

            if( _other != null )
            {
                var otherRequest = new PrivateInfoRequest<PrivateInfoResult>( _other.UserId, _other.AuthKey );
                otherRequest.Complete += request => HandleRequest( request, _other, out _otherPlayerData );
                otherRequest.Error +=
                        request => GameStateManager.ReloadAppDialog( new ComplexErrorCode( GameErrorCode.PrivateInfoError, request.ErrorCode ) );
                _requests.Add( otherRequest );
            }

            if( _requests.Count == 0 )
            {
                ShowDialog();
                return;
            }

            // All requests are queued before any of them starts. This way the first completion
            // cannot see an empty list and open the dialog while the second request is still
            // pending.
            foreach( var request in _requests )
            {
                request.Start();
            }
        }

        private void HandleRequest( HttpRequest request, AuthData authData, out ConflictResolverPlayerData data )
        {
            var privateInfoRequest = request as PrivateInfoRequest<PrivateInfoResult>;
            data = new ConflictResolverPlayerData {
                AuthData = authData,
                InfoData = privateInfoRequest.PrivateInfo
            };

            // Example: with two records, the first completion leaves one request and shows
            // nothing; the second brings the count to 0 and opens the dialog.
            _requests.Remove( privateInfoRequest );
            if( _requests.Count == 0 )
            {
                ShowDialog();
            }
        }
    }
}
