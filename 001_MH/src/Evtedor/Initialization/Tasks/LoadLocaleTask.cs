/*
 * Loads the localised UI strings and adds them to the global Locale table. With the Local loader,
 * the JSON comes from a bundled asset named after the current locale. Otherwise it is fetched from
 * the language endpoint with the configured locale version. Both paths end in OnLoaded, which
 * parses the strings and chooses between Complete and Error.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Network.WebRequestBridge;
using Elravan.Server;
using Elravan.Utils;
using Evtedor.Configuration;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class LoadLocaleTask : ITask<ILoadingTask>, ILoadingTask
    {
	    /// <summary>
	    /// Holds the request only while it is in flight; both callbacks clear it, so Stop leaves a
	    /// finished request alone.
	    /// </summary>
	    private HttpRequest _request;

        public int Weight
        {
	        get { return 10; }
        }

        public float Progress
        {
            get { return -1f; }
        }

        public string LoadingText
        {
            get { return null; }
        }

        public string ErrorMsg
        {
            get; 
            private set;
        }

        public string ErrorCode
        {
            get { return "LLT"; }
        }

        public Action<ILoadingTask> Complete
        {
            get;
            set;
        }

        public Action<ILoadingTask> Error
        {
            get; 
            set;
        }

        public int Priority { get; private set;}

        public void Start()
        {
        	if (Config.Instance.ResourceLoaderType == Elravan.Evtedor.Resources.ResourceLoaderType.Local)
			{
				// GetUrl is called only in this Local branch, so here it always returns an
				// Assets/Locales path.
				TextAsset localeTextAsset = Resources.LoadAssetAtPath<TextAsset>(GetUrl());
				OnLoaded(localeTextAsset.text);
			}
			else
			{
				_request = new HttpRequest(UrlType.Lang, "locales", "GET", Config.Instance.LocaleVersion);
				_request.Complete += LoaderOnComplete;
				_request.Error += LoaderOnError;
				_request.Start();
			}
        }
	    
        private void LoaderOnError(HttpRequest requestLoader)
	    {
		    requestLoader.Complete -= LoaderOnComplete;
		    requestLoader.Error -= LoaderOnError;

            _request = null;

		    if (Error != null)
		    {
		        Error(this);
		    }
	    }

	    private void LoaderOnComplete(HttpRequest requestLoader)
        {
            requestLoader.Complete -= LoaderOnComplete;
            requestLoader.Error -= LoaderOnError;
            // OnLoaded runs before _request is cleared, so Complete or Error fires while the field
            // still points at this request.
            OnLoaded(requestLoader.ResponseBody);
			_request = null;
        }


        public void Stop()
        {
            if (_request != null)
            {
                _request.Stop();
            }
        }

        private void OnLoaded(string text)
        {
	        bool error = false;

            try
            {
                Dictionary<string, string> strings = JsonLocaleParser.ParseStrings(text, new JsonSerializer());
                Locale.AddStrings(strings);
            }
            catch (Exception e)
            {
                
                // In remote mode, a parse failure clears the cached response for the language URL
                // and reports Error. In Local mode the exception is dropped and the task still
                // completes without adding strings.
                if (Config.Instance.ResourceLoaderType != Elravan.Evtedor.Resources.ResourceLoaderType.Local)
                {
                    WebRequestFactory.Instance.ClearCachedItem(Config.Instance.GetUrl(UrlType.Lang));
	                Debug.LogError(e.Message + e.StackTrace);
		            error = true;
                }
            }

	        
	        if (error)
	        {
		        if (Error != null)
		        {
		        	Error(this);
		       	}
	        }
	        else
	        {
				if (Complete != null)
				{
					Complete(this);
				}
	        }
        }

        private string GetUrl()
        {
            switch (Config.Instance.ResourceLoaderType)
            {
                case Elravan.Evtedor.Resources.ResourceLoaderType.Local:
                    // With a current locale shortcut of en, this gives Assets/Locales/en.json.
                    return string.Format("Assets/Locales/{0}.json", Locale.Current.Shortcut);
                case Elravan.Evtedor.Resources.ResourceLoaderType.Cdn:
                case Elravan.Evtedor.Resources.ResourceLoaderType.Remote:
                    return string.Format("{0}{1}", Config.Instance.CdnUrl, Config.Instance.LocaleUrl);
            }

            // Reached only for a loader type not listed above.
            return null;
        }
    }
}
