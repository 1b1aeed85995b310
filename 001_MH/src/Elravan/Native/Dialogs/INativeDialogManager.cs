/*
 * Shows native OK, yes/no and rate-us dialogs and reports the choice through a callback; since it
 * is IDisposable, callers release it with Dispose.
 */
using System;

namespace Elravan.Native.Dialogs
{
    public interface INativeDialogManager : IDisposable
    {
        void ShowOk(string title, string message, string buttonCaption, Action callback);
        void ShowYesNo(string title, string message, string yesCaption, string noCaption, Action<bool> callback);
        void ShowRateUs(string title, string message, string nowCaption, string laterCaption, string neverCaption, Action<RateUsResult> callback );
    }
}
