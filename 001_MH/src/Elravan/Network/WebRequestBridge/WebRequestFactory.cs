/*
 * Makes the web requests of the game and keeps their settings: the proxy, the request and bundle
 * timeouts (seconds), and the log that each request is written to. Init picks the loader type
 * and starts a new factory. It also keeps the web cache: GET bodies that CreateCachedWebRequest
 * fetched, stored as files under persistentDataPath/WebCache by URL, until ClearCachedItem drops
 * those of a URL (with any query).
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge
{
    public class WebRequestFactory
    {
        /// <summary>
        /// Either built lazily by Instance (no loader type and no log) or replaced by each Init
        /// call.
        /// </summary>
        private static WebRequestFactory _instance;

        private readonly Action<string, string, LogType> _log;
        private readonly string _cacheDir;

        static WebRequestFactory()
        {
            // The defaults are 30 seconds for requests and 120 for bundles. Both can be changed at
            // any time.
            RequestTimeout = 30;
            BundleRequestTimeout = 120;
        }

        private WebRequestFactory(string loaderType, Action<string, string, LogType> log)
        {
            LoaderType = loaderType;
            _log = log;
            // The directory is created only on the first store. Reads and clears before then find
            // nothing.
            _cacheDir = Path.Combine(Application.persistentDataPath, "WebCache");
        }

        public static WebRequestFactory Instance
        {
            // Init replaces this instance later. A reference taken earlier keeps its old loader
            // type and log.
            get { return _instance ?? (_instance = new WebRequestFactory(null, null)); }
        }

        public static string ProxiUrl { get; set; }

        public static bool UseProxy { get; set; }

        public static int RequestTimeout { get; set; }

        public static int BundleRequestTimeout { get; set; }

        public string LoaderType { get; private set; }

        public static void Init(string loaderType, Action<string, string, LogType> log)
        {
            _instance = new WebRequestFactory(loaderType, log);
        }

        public WebRequestBase CreateWebRequest(string url, byte[] postData = null)
        {
            Log((postData != null ? "POST " : "GET ") + url);
            // Timeout is copied from RequestTimeout when the request is made, so later changes
            // affect only later requests.
            return new NativeWebRequest(url, postData) { Timeout = RequestTimeout };
        }

        public WebRequestBase CreateBundleRequest(string url)
        {
            Log("GET bundle " + url);
            return new NativeWebRequest(url, null) { Timeout = BundleRequestTimeout };
        }

        public WebRequestBase CreateCachedWebRequest(string url)
        {
            // Nothing is logged here. A cache miss fetches through CreateWebRequest, which logs,
            // but a cache hit is not logged at all.
            return new CachedWebRequest(this, url) { Timeout = RequestTimeout };
        }

        public void ClearCachedItem(string url)
        {
            if (!Directory.Exists(_cacheDir))
            {
                return;
            }
            // The prefix is the hash of the URL without its query, so every query variant is
            // deleted. For example, "a.json?v=1", "a.json?v=2" and "a.json" all share one prefix.
            string prefix = GetKey(StripQuery(url)) + "_";
            foreach (var file in Directory.GetFiles(_cacheDir, prefix + "*"))
            {
                File.Delete(file);
            }
        }

        public byte[] GetCachedItem(string url)
        {
            string path = GetCachePath(url);
            // Returns null when no file exists for that exact URL, query included.
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public void StoreCachedItem(string url, byte[] data)
        {
            // CreateDirectory does nothing when the directory already exists.
            Directory.CreateDirectory(_cacheDir);
            File.WriteAllBytes(GetCachePath(url), data);
        }

        private string GetCachePath(string url)
        {
            // The file name is hash(URL without query) + "_" + hash(full URL). The first part
            // groups query variants for ClearCachedItem, and the second keeps them apart.
            return Path.Combine(_cacheDir, GetKey(StripQuery(url)) + "_" + GetKey(url));
        }

        private static string StripQuery(string url)
        {
            int query = url.IndexOf('?');
            // The URL is split at the first '?'. A URL without one is used whole, so both hashes
            // in its file name are equal.
            return query < 0 ? url : url.Substring(0, query);
        }

        private static string GetKey(string text)
        {
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                // A 20-byte SHA-1 becomes 40 lowercase hex characters. The dashes of
                // BitConverter's "AB-CD-..." form are removed.
                return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        private void Log(string message)
        {
            if (_log != null)
            {
                // Without a log delegate, for example on the lazily built instance, nothing is
                // written.
                _log("[net] " + message, string.Empty, LogType.Log);
            }
        }
    }
}
