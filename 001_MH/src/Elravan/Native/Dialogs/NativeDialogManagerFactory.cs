/*
 * Shows native Android OK, yes/no and rate-us dialogs and hands the user's choice back to a C#
 * callback. Create makes a new game object carrying the Android manager, whose Awake builds the
 * Java DialogManager and passes it that object's name. Each Show call stores its callback in the
 * field for its dialog kind and then asks Java to show the dialog. The result comes back as a
 * string through the matching On...Clicked method, which clears the stored callback and then
 * calls it once.
 */
using Elravan.Native.Dialogs;
using UnityEngine;
using System;

namespace Elravan.Native.Dialogs
{
    public static class NativeDialogManagerFactory
    {
        public static INativeDialogManager Create()
        {
            // Each call creates a new game object, and AddComponent runs Awake at once, so the
            // Java dialog object exists before the manager is returned.
            GameObject newAndroidDialogManager = new GameObject("AndroidDialogManager");
            return newAndroidDialogManager.AddComponent<AndroidDialogManager>();
            
        }

        class AndroidDialogManager : MonoBehaviour, IDisposable, INativeDialogManager
        {
            AndroidJavaObject _dialogs;

            /// <summary>
            /// There is one callback slot per dialog kind, so a second dialog of the same kind
            /// shown before the first is answered overwrites the slot, and only the newest callback
            /// is called.
            /// </summary>
            Action _okCallback;
            Action<bool> _yesNoCallback;
            Action<RateUsResult> _rateUsCallback;

            void Awake()
            {
                _dialogs = new AndroidJavaObject("com.elravan.dialogs.DialogManager", gameObject.name);
            }

            public void ShowOk(string title, string message, string buttonCaption, Action callback)
            {
                _okCallback = callback;
                _dialogs.Call("ShowOk", title, message, buttonCaption);
            }

            public void ShowYesNo(string title, string message, string yesCaption, string noCaption, Action<bool> callback)
            {
                _yesNoCallback = callback;
                _dialogs.Call("ShowYesNo", title, message, yesCaption, noCaption);
            }

            public void ShowRateUs(string title, string message, string nowCaption, string laterCaption, string neverCaption, Action<RateUsResult> callback)
            {
                _rateUsCallback = callback;
                _dialogs.Call("ShowRateUs", title, message, nowCaption, laterCaption, neverCaption);
            }

            /// <summary>
            /// Because the callbacks are cleared, any result that arrives later is dropped;
            /// afterwards _dialogs is null, so any Show call throws NullReferenceException.
            /// </summary>
            public void Dispose()
            {
                _okCallback = null;
                _yesNoCallback = null;
                _rateUsCallback = null;

                _dialogs.Dispose();
                _dialogs = null;

                Destroy(gameObject);
            }
            
            void OnOkClicked()
            {
                Action callback = _okCallback;
                _okCallback = null;

                if (callback != null)
                {
                    callback();
                }
            }

            void OnYesNoClicked(string result)
            {
                bool r;
                // Any text other than "true" or "false" (case-insensitive) leaves r false, so an
                // unreadable result counts as no.
                bool.TryParse(result, out r);

                Action<bool> callback = _yesNoCallback;
                _yesNoCallback = null;

                if (callback != null)
                {
                    callback(r);
                }
            }

            void OnRateUsClicked(string result)
            {
                int r;
                // A non-numeric result leaves r at zero, which is cast to RateUsResult like any
                // other number, with no range check.
                int.TryParse(result, out r);

                if (_rateUsCallback != null)
                {
                    _rateUsCallback((RateUsResult)r);
                }

                _rateUsCallback = null;
            }
        }

        class UnityDialogManager : MonoBehaviour, IDisposable, INativeDialogManager
        {
            public void ShowOk(string title, string message, string buttonCaption, Action callback)
            {
            }

            public void ShowYesNo(string title, string message, string yesCaption, string noCaption, Action<bool> callback)
            {
            }

            public void ShowRateUs(string title, string message, string nowCaption, string laterCaption, string neverCaption, Action<RateUsResult> callback)
            {
            }

            public void Dispose()
            {
            }
        }
    }
}
