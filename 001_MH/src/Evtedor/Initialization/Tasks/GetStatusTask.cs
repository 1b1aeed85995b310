/*
 * Fetches the server status document, folds its version, params, routes and strings into the
 * shared Config and locale tables, then reports Complete or Error to the loader. Start creates a
 * StatusRequest and subscribes to it. RequestOnComplete does all the parsing, reads the region
 * from the response headers, reapplies the local override file and derives DefsVersion from
 * DefsUrl. Both outcomes detach the handlers from the request before raising the task's own
 * callback, and every failure path goes through RequestOnError.
 */
using System;
using System.Collections.Generic;

using Elravan.Common;
using Elravan.Server;

using Evtedor.Configuration;

using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class GetStatusTask : ITask<ILoadingTask>, ILoadingTask
    {
        /// <summary>
        /// Kept so the completion handler and Stop reach the same request; it is null until Start
        /// runs, which is why Stop checks it.
        /// </summary>
        private StatusRequest _request;

        public GetStatusTask()
        {
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion
        
        public int Priority { get; protected set; }

        public int Weight { get { return 10; } }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "GS"; } }

        /// <summary>
        /// Value of the first response header named x-country in any letter case; it stays null
        /// when the header is absent.
        /// </summary>
        public string Region { get; private set; }

        #region ITask Members

        public void Start()
        {
            Debug.Log("Try to get server status " + Config.Instance.GetUrl(UrlType.Status));
            _request = new StatusRequest();
            _request.Complete += RequestOnComplete;
            _request.Error += RequestOnError;
            _request.Start();
        }

        private void RequestOnError(HttpRequest task)
        {
            task.Complete -= RequestOnComplete;
            task.Error -= RequestOnError;
            if (Error != null)
            {
                Error(this);
            }
        }

        private void RequestOnComplete(HttpRequest task)
        {
            Debug.Log("status recieved : " + _request.ResponseBody);
            Dictionary<string, object> statusObj = null;
            try
            {
                // A body that parses but is not a JSON object yields null through the cast, so the
                // parsing block below is skipped instead of failing.
                statusObj = JsonFx.Json.JsonReader.Deserialize(_request.ResponseBody) as Dictionary<string, object>;
            }
            catch (Exception e)
            {
                ErrorMsg = "manifest has wrong format. " + e.Message;
                RequestOnError(_request);
                return;
            }

            if (statusObj != null)
            {
                // Only a present version reaches the crash-report session info; a missing key sets
                // the config alone to undefined.
                if (statusObj.ContainsKey("version"))
                {
                    Config.Instance.ServerVersion = (string) statusObj["version"];
                    UncaughtExceptionManager.CurrentSessionInfo.ServerVersion = (string) statusObj["version"];
                }
                else
                {
                    Config.Instance.ServerVersion = "undefined";
                }
                
                if (statusObj.ContainsKey("params"))
                {
                    Config.Instance.AppendConfig(statusObj["params"] as Dictionary<string, object>);
                }    

                if (statusObj.ContainsKey("routes"))
                {
                    Config.Instance.AppendConfig(statusObj["routes"] as Dictionary<string, object>);
                }

                if (statusObj.ContainsKey("strings"))
                {
                    var strings = new Dictionary<string, string>();
                    var serverStrings = statusObj["strings"] as Dictionary<string, object>;
                    if (serverStrings != null)
                    {
                        foreach (var pair in serverStrings)
                        {
                            // Non-string values become null through the as cast instead of
                            // throwing.
                            strings.Add(pair.Key, pair.Value as string);
                        }
                    }
                    Elravan.Locale.Locale.AddStrings(strings);
                }
            }

            ParseRegion();

            // Reapplied after the server params and routes, so the local override file is appended
            // last.
            InitConfigTask.LoadOverrideConfig();

            //check for def 
            if (Config.Instance.DefsUrl == null)
            {
                // Without a defs URL this path reports Error instead of Complete.
                RequestOnError(_request);
                return;
            }

            // DefsVersion is the second-to-last dot-separated piece of the URL. For
            // defs/main.4711.json the pieces are defs/main, 4711 and json, giving 4711. A URL with
            // no dot falls back to the fixed literal below.
            var defsPathElems = Config.Instance.DefsUrl.Split(new[] {'.'});
            if (defsPathElems.Length > 1)
            {
                Config.Instance.DefsVersion = defsPathElems[defsPathElems.Length - 2];
            }
            else
            {
                Config.Instance.DefsVersion = "dufe";
            }
            task.Complete -= RequestOnComplete;
            task.Error -= RequestOnError;
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void ParseRegion()
        {
            if(_request.ResponseHeaders == null)
                return;

            foreach (string key in _request.ResponseHeaders.Keys)
            {
                if (key.ToLower() != "x-country")
                    continue;

                Region = _request.ResponseHeaders[key];
                return;
            }
        }

        public void Stop()
        {
            if (_request != null)
            {
                _request.Stop();
            }
        }

        #endregion
    }
}
