/*
 * Holds client settings read from JSON through ConfigBase and derives from them the endpoint URL
 * table, the manifest version and the Build object. JsonName properties map config keys and have
 * private setters. JsonIgnore members are set at runtime or derived. ApplyData must run after the
 * JSON fields are filled, because GetUrl, Platform and ManifestVersion all depend on it. Instance
 * lazily creates a singleton, and Create replaces it with a fresh, empty one.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Configuration;
using Elravan.Log;
using Elravan.Evtedor.Resources;
using Elravan.Server;

namespace Evtedor.Configuration
{
    public class Config : ConfigBase<Config>, IHttpRequestHelper
    {
        /// <summary>
        /// Singleton backing field. Instance fills it on first use, but every Create call puts a
        /// new object here, so data held by the previous instance is no longer reachable through
        /// Instance.
        /// </summary>
        private static Config _instance;

        /// <summary>
        /// Backing field, so the Version setter can log each assignment.
        /// </summary>
        [JsonIgnore]
        private string _version;

        [JsonIgnore]
        private string _defsVersion;

        [JsonIgnore]
        private readonly Dictionary<UrlType, string> _urls = new Dictionary<UrlType, string>();

        protected Config() {}

        /// <summary>
        /// On first access this builds an empty Config; its settings stay at their defaults until
        /// data is applied.
        /// </summary>
        public static Config Instance { get { return _instance ?? Create(); } }

        public static Config Create()
        {
            _instance = new Config();
            return _instance;
        }

        [JsonIgnore]
        public string ServerVersion { get; set; }

        [JsonName( "version" )]
        public string Version
        {
            get { return _version; }
            // Every assignment logs the version as a highlighted line.
            private set
            {
                _version = value;
                Logger.Instance.Highlight( "Build version : " + _version );
            }
        }

        [JsonIgnore]
        public string DefsVersion
        {
            get { return _defsVersion; }
            // Set at runtime rather than from the config file; each change is logged.
            set
            {
                _defsVersion = value;
                Logger.Instance.Highlight( "Defs version : " + _defsVersion );
            }
        }

        [JsonIgnore]
        public int LocaleVersion { get; set; }

        /// <summary>
        /// Derived in ApplyData from ManifestUrl; it is 0 when no version number can be read there.
        /// </summary>
        [JsonIgnore]
        public int ManifestVersion { get; private set; }

        /// <summary>
        /// Raw enum from JSON; the Build property is created from it in ApplyData.
        /// </summary>
        [JsonName( "buildType" )]
        public Build.BuildType BuildType { get; private set; }

        /// <summary>
        /// Null until ApplyData runs, so reading Platform before then throws
        /// NullReferenceException.
        /// </summary>
        [JsonIgnore]
        public Build Build { get; private set; }

        [JsonName( "mission" )]
        public string Mission { get; private set; }

        [JsonName( "contractMission" )]
        public string ContractMission { get; private set; }

        [JsonName( "isLoadMenu" )]
        public bool IsLoadMenu { get; private set; }

        [JsonName( "enableTutorial" )]
        public bool EnableTutorial { get; private set; }

        [JsonName( "useLocalShaders" )]
        public bool UseLocalShaders { get; private set; }

        [JsonName( "resourceLoaderType" )]
        public ResourceLoaderType ResourceLoaderType { get; private set; }

        [JsonName( "netStatId" )]
        public string NetStatId { get; private set; }

        [JsonName( "networkLoaderType" )]
        public string NetworkLoaderType { get; private set; }

        [JsonName( "requestTimeout" )]
        public int RequestTimeout { get; private set; }

        [JsonName( "batchSize" )]
        public int BatchSize { get; private set; }

        [JsonName( "linkUsersIdCount" )]
        public int LinkUsersIdCount { get; private set; }

        [JsonName( "batchDelay" )]
        public int BatchDelay { get; private set; }

        [JsonName( "showDebugInfo" )]
        public bool ShowDebugInfo { get; private set; }

        [JsonName( "showFPS" )]
        public bool ShowFPS { get; private set; }

        [JsonName( "enableNetStat" )]
        public bool EnableNetStat { get; private set; }

        /// <summary>
        /// Delays for request retries: MaxRetries is the length of this list, and GetRetryDelay(i)
        /// returns element i.
        /// </summary>
        [JsonName( "requestAttemptsTime" )]
        public List<float> RequestAttemptsTime { get; private set; }

        [JsonName( "bundleAttemptsTime" )]
        public List<float> BundleAttemptsTime { get; private set; }

        [JsonName( "bundleThreadsCount" )]
        public List<int> BundleThreadsCount { get; private set; }

        [JsonName( "sendBatchTimerInterval" )]
        public float SendBatchTimerInterval { get; private set; }

        [JsonName( "reloadSleepTime" )]
        public int ReloadSleepTime { get; private set; }

        [JsonName( "proxyUrl" )]
        public string ProxyUrl { get; private set; }

        [JsonName( "bundleRequestTimeout" )]
        public int BundleRequestTimeout { get; private set; }

        [JsonName( "mellanoDisabled" )]
        public bool MellanoDisabled { get; private set; }

        [JsonName( "isTester" )]
        public bool IsTester { get; private set; }

        [JsonName( "mellanoApiUrl" )]
        public string MellanoUrl { get; private set; }

        [JsonName( "crashReportUrl" )]
        public string CrashReportUrl { get; private set; }

        [JsonName( "cdnUrl" )]
        public string CdnUrl { get; private set; }

        [JsonName( "updateUrl" )]
        public string UpdateUrl { get; private set; }

        [JsonName( "manifestPath" )]
        public string ManifestUrl { get; private set; }

        [JsonName( "assetsManifestPath" )]
        public string AssetsManifestUrl { get; private set; }

        [JsonName( "defsPath" )]
        public string DefsUrl { get; private set; }

        [JsonName( "localePath" )]
        public string LocaleUrl { get; private set; }

        [JsonName( "statusUrl" )]
        public string StatusUrl { get; private set; }

        [JsonName( "register" )]
        public string RegisterUrl { get; private set; }

        [JsonName( "checkLink" )]
        public string CheckLinkUrl { get; private set; }

        [JsonName( "createLink" )]
        public string CreateLinkUrl { get; private set; }

        [JsonName( "getLinks" )]
        public string GetLinksUrl { get; private set; }

        [JsonName( "getReplay" )]
        public string GetReplayUrl { get; private set; }

        [JsonName( "linkUsers" )]
        public string LinkUsersUrl { get; private set; }

        [JsonName( "playerInfo" )]
        public string PlayerInfoUrl { get; private set; }

        [JsonName( "privateInfo" )]
        public string PrivateInfoUrl { get; private set; }

        [JsonName( "rating" )]
        public string RatingUrl { get; private set; }

        [JsonName( "payments" )]
        public string PaymentsUrl { get; private set; }

        [JsonName( "init" )]
        public string InitUrl { get; private set; }

        [JsonName( "switch" )]
        public string SwitchUrl { get; private set; }

        [JsonName( "batch" )]
        public string BatchUrl { get; private set; }

        /// <summary>
        /// Prefix for server endpoints. ApplyData joins it to each path by plain concatenation, so
        /// any separating slash must come from the config values.
        /// </summary>
        [JsonName( "baseUrl" )]
        public string BaseUrl { get; private set; }

        [JsonName( "forceCrash" )]
        public CrashType ForceCrash { get; private set; }

        [JsonName( "logMaxFiles" )]
        public int LogMaxFiles { get; private set; }

        [JsonName( "logMaxFileSizeKb" )]
        public int LogMaxFileSize { get; private set; }

        /// <summary>
        /// Rebuilds every derived value from the freshly read fields.
        /// </summary>
        protected override void ApplyData()
        {
            // Clearing first matters because Dictionary.Add throws on a duplicate key, so a second
            // apply would fail without it.
            _urls.Clear();
            // Server endpoints are BaseUrl plus a path, content files are CdnUrl plus a path, and
            // Cdn and Update are used as given. A null path joins as an empty string: with no
            // "batch" value, BatchDev1 equals BaseUrl.
            _urls.Add( UrlType.BatchDev1, BaseUrl + BatchUrl );
            _urls.Add( UrlType.Cdn, CdnUrl );
            _urls.Add( UrlType.Init, BaseUrl + InitUrl );
            _urls.Add( UrlType.Register, BaseUrl + RegisterUrl );
            _urls.Add( UrlType.CreateLink, BaseUrl + CreateLinkUrl );
            _urls.Add( UrlType.CheckLink, BaseUrl + CheckLinkUrl );
            _urls.Add( UrlType.GetLinks, BaseUrl + GetLinksUrl );
            _urls.Add( UrlType.PlayerInfo, BaseUrl + PlayerInfoUrl );
            _urls.Add( UrlType.PrivateInfo, BaseUrl + PrivateInfoUrl );
            _urls.Add( UrlType.Rating, BaseUrl + RatingUrl );
            _urls.Add( UrlType.Manifest, CdnUrl + ManifestUrl );
            _urls.Add( UrlType.Assets, CdnUrl + AssetsManifestUrl );
            _urls.Add( UrlType.Defs, CdnUrl + DefsUrl );
            _urls.Add( UrlType.Locale, CdnUrl + LocaleUrl );
            _urls.Add( UrlType.Status, BaseUrl + StatusUrl );
            _urls.Add( UrlType.Switch, BaseUrl + SwitchUrl );
            _urls.Add( UrlType.Update, UpdateUrl );
            _urls.Add( UrlType.Payments, BaseUrl + PaymentsUrl );
            _urls.Add( UrlType.LinkUsers, BaseUrl + LinkUsersUrl );
            _urls.Add( UrlType.GetReplay, BaseUrl + GetReplayUrl );

            // Reset first, so a manifest URL with no version gives 0 rather than a value left from
            // an earlier apply.
            ManifestVersion = 0;
            if( !string.IsNullOrEmpty( ManifestUrl ) )
            {
                // The version is the segment before the last dot. "manifest.12.json" splits into
                // manifest, 12 and json, which gives 12. "manifest.json" picks "manifest", which
                // fails to parse and leaves 0. A URL with no dot gives a single segment and also
                // leaves 0.
                var manifestSplit = ManifestUrl.Split( '.' );
                int currentManifestVersion;
                if( manifestSplit.Length >= 2 && int.TryParse( manifestSplit[manifestSplit.Length - 2], out currentManifestVersion ) )
                {
                    ManifestVersion = currentManifestVersion;
                }
            }

            // Created last. For an unknown BuildType this throws after the URL table has already
            // been rebuilt, leaving Build unchanged.
            Build = Build.Create( BuildType );
        }

        public string GetUrl( UrlType urlType )
        {
            // Throws KeyNotFoundException if ApplyData has not run. Values can be null or bare
            // paths when config fields were missing.
            return _urls[urlType];
        }

        /// <summary>
        /// Lowercased platform name; for example PlatformType.Android gives "android". This needs
        /// Build to be set.
        /// </summary>
        public string Platform { get { return Build.PlatformType.ToString().ToLowerInvariant(); } }
        public string Lang { get; set; }

        /// <summary>
        /// Throws NullReferenceException if requestAttemptsTime was absent from the config.
        /// </summary>
        public int MaxRetries { get { return RequestAttemptsTime.Count; } }

        public float GetRetryDelay( int retry )
        {
            // No bounds check, so retry must be in 0..MaxRetries-1. With delays 1, 2 and 4,
            // GetRetryDelay(2) returns 4, and GetRetryDelay(3) throws ArgumentOutOfRangeException.
            return RequestAttemptsTime[retry];
        }

        /// <summary>
        /// Type of the forceCrash field. Disabled is the enum's zero value, so a Config whose
        /// forceCrash was never set reports Disabled.
        /// </summary>
        public enum CrashType
        {
            Disabled,
            BeforeInit,
            AfterInit
        }
    }
}
