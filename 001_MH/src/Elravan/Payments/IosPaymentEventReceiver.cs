/*
 * Forwards each string result from its four private methods to the IPaymentEventHandlerIos given
 * in Setup; Setup must run before any of them, since each one calls the stored handler directly.
 */
using UnityEngine;

namespace Elravan.Payments
{
    public class IosPaymentEventReceiver : MonoBehaviour
    {
	    public IosPaymentEventReceiver()
	    {
	    }

        public void Setup(IPaymentEventHandlerIos handler)
        {
            _handler = handler;
        }

        void Success(string receipt)
        {
            _handler.Success(receipt);
        }

        void Failed(string error)
        {
            _handler.Failed(error);
        }

        void Canceled(string error)
        {
            _handler.Canceled(error);
        }

        void OnIapInfo(string data)
        {
            _handler.OnIapInfo(data);
        }

        private IPaymentEventHandlerIos _handler;
    }
}
