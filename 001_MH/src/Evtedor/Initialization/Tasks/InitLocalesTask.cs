/*
 * Chooses the UI language and loads its bundled strings. The supported list comes from a bundled
 * JSON resource. The current language comes from the saved preference or the build default. The
 * choice is written back to PlayerPrefs and Config.Lang before that language's string file is
 * merged into the locale tables.
 */
using System;

using Elravan.Common;
using Elravan.Locale;
using Elravan.Utils;

using Evtedor.Configuration;

using UnityEngine;

using ILocale = Elravan.Utils.ILocale;

namespace Evtedor.Initialization.Tasks
{
    public class InitLocalesTask : ITask<ILoadingTask>, ILoadingTask
    {   
        public InitLocalesTask()
        {
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        #endregion

        public int Priority { get; private set; }
        
        public int Weight { get { return 10; } }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "ILT"; } }

        #region ITask Members

        public void Start()
        {
            // Passing null as the default yields null when no locale has been saved.
            string savedLang = PlayerPrefs.GetString("locale", null);
            TextAsset availableLangsTA = Resources.Load<TextAsset>("Locales/languages");
            // The languages resource must exist; a null asset makes the .text access throw.
            Elravan.Locale.Locale.SetSupported(JsonLanguageInfoParser.Parse(availableLangsTA.text));
            Resources.UnloadAsset(availableLangsTA);
            Elravan.Locale.Locale.SetCurrent(savedLang, Config.Instance.Build.DefaultLocale);

            // Saves only when the chosen language differs from the stored one, including the first
            // run, when nothing was stored.
            if (savedLang != Elravan.Locale.Locale.Current.Shortcut)
            {
                PlayerPrefs.SetString("locale", Elravan.Locale.Locale.Current.Shortcut);
                PlayerPrefs.Save();
            }

            Config.Instance.Lang = Elravan.Locale.Locale.Current.Shortcut;
            
            TextAsset localeTA = Resources.Load<TextAsset>("Locales/" + Elravan.Locale.Locale.Current.Shortcut);
            // A language without a bundled string file keeps only the strings already added.
            if (localeTA != null)
            {
                var serverPrefix = JsonLocaleParser.ParseStrings(localeTA.text, new JsonSerializer());
                Elravan.Locale.Locale.AddStrings(serverPrefix);
            }
            Resources.UnloadAsset(localeTA);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }
        #endregion
    }
}
