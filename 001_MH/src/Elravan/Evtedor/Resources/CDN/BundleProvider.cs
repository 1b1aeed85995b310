/*
 * Bundles on the CDN, listed by the manifest: {"bundles": {"<name>": {"file": "<path under the
 * content URL>", "size": <bytes>, "preload": <bool>, "assets": ["<resource name>", ...]}}}. A
 * bundle's file is downloaded from the content URL and kept under persistentDataPath/Bundles, so it
 * is read from there next time while its size still matches the manifest. At most the first
 * threads count of downloads run at once; a failed download is tried again after each of the
 * attempt delays (seconds) in turn before the bundle fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Elravan.Common;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using Elravan.Resources;
using JsonFx.Json;
using UnityEngine;

namespace Elravan.Evtedor.Resources.CDN
{
    /// <summary>
    /// Init turns the manifest into Bundle entries. LoadBundle then either reports a kept copy
    /// through the scheduler or queues a download. Next starts queued downloads while the running
    /// count is below the thread limit. Download retries on the attempt delays; each download that
    /// ends, loaded or failed, frees its slot and calls Next. _running and _waiting are the state
    /// these steps share.
    /// </summary>
    public class BundleProvider : Elravan.Resources.BundleProvider
    {
        private readonly string _contentUrl;
        private readonly string _manifest;
        private readonly int _threads;
        private readonly List<float> _attempts;
        private readonly Queue<Action> _waiting = new Queue<Action>();
        private int _running;

        public BundleProvider(string contentUrl, StringBuilder manifest, List<int> threadsCount, List<float> attemptsTime)
        {
            _contentUrl = contentUrl ?? string.Empty;
            _manifest = manifest != null ? manifest.ToString() : string.Empty;
            // Only the first element counts. [4, 2] gives 4, while null, an empty list or [0]
            // gives 1.
            _threads = threadsCount != null && threadsCount.Count > 0 && threadsCount[0] > 0 ? threadsCount[0] : 1;
            // Each entry allows one more try, so an empty list means a single try with no retry.
            _attempts = attemptsTime ?? new List<float>();
        }

        /// <summary>
        /// When false, as in the Remote subclass, a kept file is neither read nor written.
        /// </summary>
        protected virtual bool KeepsCopies
        {
            get { return true; }
        }

        public override void Init()
        {
            Bundles.Clear();
            var manifest = JsonReader.Deserialize(_manifest) as Dictionary<string, object>;
            // A manifest that is not a JSON object, or has no "bundles" key, throws.
            if (manifest == null || !(manifest.ContainsKey("bundles")))
            {
                throw new FormatException("Manifest has no bundles");
            }
            foreach (var entry in (Dictionary<string, object>)manifest["bundles"])
            {
                var info = (Dictionary<string, object>)entry.Value;
                var assets = new List<string>();
                if (info.ContainsKey("assets"))
                {
                    foreach (var asset in (System.Collections.IEnumerable)info["assets"])
                    {
                        assets.Add((string)asset);
                    }
                }
                // A missing "file" falls back to the bundle's name, a missing "size" to 0 and a
                // missing "preload" to false.
                Bundles[entry.Key] = new Bundle(
                    entry.Key,
                    info.ContainsKey("file") ? (string)info["file"] : entry.Key,
                    info.ContainsKey("size") ? Convert.ToInt64(info["size"]) : 0,
                    info.ContainsKey("preload") && Convert.ToBoolean(info["preload"]),
                    assets);
            }
        }

        public override void LoadBundle(Bundle bundle, Action<Bundle> onLoaded, Action<Bundle> onError, Action<Bundle, float> onProgress)
        {
            string copy = GetCopyPath(bundle);
            // A size of 0 or less skips the length check, so any existing copy counts. A kept copy
            // takes no download slot, and onLoaded goes through the scheduler with delay 0 instead
            // of being called here.
            if (KeepsCopies && File.Exists(copy) && (bundle.Size <= 0 || new FileInfo(copy).Length == bundle.Size))
            {
                UpdateProvider.Instance.Schedule(0, () => onLoaded(bundle));
                return;
            }
            _waiting.Enqueue(() => Download(bundle, 0, onLoaded, onError, onProgress));
            Next();
        }

        private void Next()
        {
            // Each dequeued action starts its download at once. With 2 threads and 3 queued, two
            // start here and the third waits until one ends and calls Next.
            while (_running < _threads && _waiting.Count > 0)
            {
                _running++;
                _waiting.Dequeue()();
            }
        }

        private void Download(Bundle bundle, int attempt, Action<Bundle> onLoaded, Action<Bundle> onError, Action<Bundle, float> onProgress)
        {
            onProgress(bundle, 0);
            var loader = new RawLoader();
            loader.Complete += l =>
            {
                if (KeepsCopies)
                {
                    string copy = GetCopyPath(bundle);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.WriteAllBytes(copy, l.Bytes);
                }
                // The slot is freed and the next queued download started before the caller hears
                // of this one.
                _running--;
                Next();
                onLoaded(bundle);
            };
            loader.Error += l =>
            {
                // A retry keeps its slot. With delays [1, 5], a first failure waits 1s, a second
                // waits 5s, and a third reaches onError, since 2 is not below the count of 2.
                if (attempt < _attempts.Count)
                {
                    UpdateProvider.Instance.Schedule(_attempts[attempt], () => Download(bundle, attempt + 1, onLoaded, onError, onProgress));
                    return;
                }
                bundle.ErrorCode = l.ErrorCode;
                _running--;
                Next();
                onError(bundle);
            };
            // The file path is appended to the content URL as is, with no separator added.
            loader.Load(WebRequestFactory.Instance.CreateBundleRequest(_contentUrl + bundle.File));
        }

        private static string GetCopyPath(Bundle bundle)
        {
            // The copy path falls back to the bundle's name when it has no file.
            return Path.Combine(Application.persistentDataPath, "Bundles", bundle.File ?? bundle.Name);
        }
    }
}
