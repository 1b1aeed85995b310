/*
 * iOS store callbacks delivered as strings: success carries a receipt, failure and cancel carry
 * the store error, and OnIapInfo carries product information.
 */
using UnityEngine;

namespace Elravan.Payments
{
    public interface IPaymentEventHandlerIos
    {
        // On Success callback
        // @param receipt - product transaction receipt
        void Success(string receipt);

        // On Failed callback
        // @param error - error from Store
        void Failed(string error);

        // On Cancel callback
        // @param error - error from Store
        void Canceled(string error);

        // On success callback
        // @param data - IAP products information data
        void OnIapInfo(string data);
    }
}
