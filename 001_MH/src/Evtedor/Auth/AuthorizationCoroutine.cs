/*
 * Runs IAuthManager.Auth after a short delay, using a throwaway GameObject. Create spawns the
 * object and adds this component, which starts a coroutine that waits, calls Auth and then
 * destroys its own object.
 */
using System.Collections;
using Elravan.Auth;
using UnityEngine;

namespace Evtedor.Auth
{
    public class AuthorizationCoroutine : MonoBehaviour
    {
        public static void Create( IAuthManager authManager, bool requestAuthLinks = true )
        {
            var go = new GameObject( "AuthorizationCoroutine" );
            var ac = go.AddComponent<AuthorizationCoroutine>();
            ac.StartAuthCoroutine( authManager, requestAuthLinks );
        }

        private void StartAuthCoroutine( IAuthManager authManager, bool requestAuthLinks = true )
        {
            StartCoroutine( Auth( authManager, requestAuthLinks ) );
        }

        private IEnumerator Auth( IAuthManager authManager, bool requestAuthLinks = true )
        {
            // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the Auth call does
            // not run.
            yield return new WaitForSeconds( 0.1f );
            authManager.Auth( requestAuthLinks );
            // Destroy runs after Auth returns, so the helper object outlives the call by at most a
            // frame.
            Destroy( gameObject );
        }
    }
}
