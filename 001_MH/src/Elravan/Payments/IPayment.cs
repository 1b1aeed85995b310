/*
 * One purchase as a disposable, cancellable task carrying the product id, receipt and signature.
 */
using System;

using Elravan.Common;

namespace Elravan.Payments 
{
    public interface IPayment : IDisposable, ITask<IPayment>
    {
        string ProductId { get; }
        string Receipt { get; }
        string Signature { get; } // Android
        void Cancel();
    }
}
