/*
 * Base for link conflict resolvers. Show stores both auth records and the callback, then calls
 * Prepare, which by default opens the dialog at once. ShowDialog hides the tutorial UI, and
 * CallResolved turns it back on before passing the chosen record to the callback.
 */
using System;
using MH.Tutorial;
using Elravan.Auth;

namespace Evtedor.Auth
{
    public abstract class LinkConflictResolverBase : ILinkConflictResolver
    {
        private Action<AuthData> _onResolved;
        protected AuthData _current;
        protected AuthData _other;

        public virtual void Show( AuthData current, AuthData other, Action<AuthData> onResolved )
        {
            _current = current;
            _other = other;
            _onResolved = onResolved;

            Prepare( current, other );
        }

        protected virtual void Prepare( AuthData current, AuthData other )
        {
            ShowDialog();
        }

        /// <summary>
        /// Overrides call this first, so the tutorial UI is off while their dialog is up.
        /// </summary>
        protected virtual void ShowDialog()
        {
            TutorialUIUtils.DisableTutorialUI();
        }

        /// <summary>
        /// The tutorial UI is re-enabled even when no callback was given.
        /// </summary>
        protected void CallResolved( AuthData selected )
        {
            TutorialUIUtils.EnableTutorialUI();
            if( _onResolved != null )
            {
                _onResolved( selected );
            }
        }
    }
}
